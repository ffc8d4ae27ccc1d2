/*
 * Checks that display lines, trigger and threshold lines, the peak excursion band,
 * reference-position arrows and off-screen arrows are painted where the graph's coordinate map
 * puts their values. Each test sets up a 1 to 2 GHz GraphHost spectrum, paints it and counts
 * pixels of a distinctive colour. The counts are taken in single rows, single columns or small
 * boxes placed by CoordMap.XTransform and YTransform, so the checks follow the scale rather than
 * fixed pixels. Label checks lay the graph out first, because text is placed while painting.
 */
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G5: display lines, trigger and threshold lines, peak excursion, reference and off-screen arrows.</summary>
    public class DisplayLineTests
    {
        /// <summary>
        /// Counts pixels of the colour along one pixel row across the grid's full width; a line
        /// counts as drawn when more than half of that row matches.
        /// </summary>
        private static int Row(Bitmap bitmap, Rectangle grid, int y, Color color)
        {
            return GraphHost.CountPixels(bitmap, new Rectangle(grid.Left, y, grid.Width, 1), color);
        }

        /// <summary>
        /// The vertical counterpart: one pixel column spanning the grid's full height.
        /// </summary>
        private static int Column(Bitmap bitmap, Rectangle grid, int x, Color color)
        {
            return GraphHost.CountPixels(bitmap, new Rectangle(x, grid.Top, 1, grid.Height), color);
        }

        [Fact]
        public void DisplayLinesAreDrawnWhereTheirValuesFall()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.HDisplayLines[0].Value = -40;
            graph.HDisplayLines[0].LineColor = Color.Orange;
            graph.HDisplayLines[0].Visible = true;
            graph.ExtraHDisplayLines[0].Value = -60;
            graph.ExtraHDisplayLines[0].LineColor = Color.Magenta;
            graph.ExtraHDisplayLines[0].Visible = true;
            // An extra line is switched on through both its own Visible flag and the matching
            // entry of its states list.
            graph.ExtraHDisplayLinesStates[0] = true;
            graph.ExtraVDisplayLines[0].Value = 1.75e9;
            graph.ExtraVDisplayLines[0].LineColor = Color.Cyan;
            graph.ExtraVDisplayLines[0].Visible = true;
            graph.ExtraVDisplayLinesStates[0] = true;
            // This second vertical line is Visible, but its states entry is left unset, so no cyan
            // may appear in its column.
            graph.ExtraVDisplayLines[1].Value = 1.25e9;
            graph.ExtraVDisplayLines[1].LineColor = Color.Cyan;
            graph.ExtraVDisplayLines[1].Visible = true;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                CoordMap map = graph.Coordinate;
                Assert.True(Row(bitmap, grid, map.YTransform(-40), Color.Orange) > grid.Width / 2);
                Assert.True(Row(bitmap, grid, map.YTransform(-60), Color.Magenta) > grid.Width / 2);
                Assert.True(Column(bitmap, grid, map.XTransform(1.75e9), Color.Cyan) > grid.Height / 2);
                Assert.Equal(0, Column(bitmap, grid, map.XTransform(1.25e9), Color.Cyan));
            }
        }

        [Fact]
        public void TriggerAndThresholdLinesAndThePeakExcursionAreDrawn()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.TrigLevelLine.Value = -30;
            graph.TrigLevelLine.LineColor = Color.Orange;
            graph.TrigLevelLine.Visible = true;
            graph.PkThreshLine.Value = -70;
            graph.PkThreshLine.Visible = true;
            graph.PeakExcDisplay.Visible = true;
            graph.PeakExcDisplay.TopY = -20;
            // The excursion band runs from -20 down to -26 dBm, starting at the trace peak of -20
            // dBm.
            graph.PeakExcDisplay.BottomwY = -26;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                CoordMap map = graph.Coordinate;
                // Full-intensity green; the threshold line and the excursion marks are checked in
                // this colour although the test never sets it.
                Color green = Color.FromArgb(255, 0, 255, 0);
                Assert.True(Row(bitmap, grid, map.YTransform(-30), Color.Orange) > grid.Width / 2);
                Assert.True(Row(bitmap, grid, map.YTransform(-70), green) > grid.Width / 2);
                // A box 30 pixels wide at the grid's left edge, from the row of -20 dBm to that of
                // -26 dBm; its height is positive because lower levels map lower on screen.
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(grid.X, map.YTransform(-20), 30, map.YTransform(-26) - map.YTransform(-20)), green) > 3);
            }
            // The graph sets the trigger line's label text itself; the test only reads it.
            Assert.Equal("TRIG LVL", graph.TrigLevelLine.Label.FormatedString);
        }

        [Fact]
        public void ReferencePositionArrowsPointAtTheReferenceDivision()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.RefPosSymbols.On = true;
            graph.RefPosSymbols.SymColor = Color.Orange;
            // Reference division 5 is expected at -60 dBm on this graph's scale, and that row is
            // where both arrows are looked for.
            graph.RefPosSymbols.RefPosition = 5;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                CoordMap map = graph.Coordinate;
                int y = map.YTransform(-60);
                int left = map.XTransform(map.HorzDoubleRange.RangeBegin);
                int right = map.XTransform(map.HorzDoubleRange.RangeEnd);
                // A 7 by 13 box at each end of the horizontal range, centred on that row, must
                // hold at least 40 orange pixels to count as an arrow.
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(left, y - 6, 7, 13), Color.Orange) >= 40);
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(right - 6, y - 6, 7, 13), Color.Orange) >= 40);
            }
        }

        [Fact]
        public void AnOffScreenTriggerTimeLineBecomesAnArrowAtTheNearEdge()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.TrigTimeLine.LineColor = Color.Orange;
            graph.TrigTimeLine.Visible = true;
            // 3 GHz lies beyond the 2 GHz stop, so the line falls off the right side of the plot.
            graph.TrigTimeLine.Value = 3e9;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                // The arrow must land in the rightmost 20 pixels of the grid, with no orange
                // anywhere to their left.
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(grid.Right - 20, grid.Top, 20, grid.Height), Color.Orange) > 5);
                Assert.Equal(0, GraphHost.CountPixels(bitmap, new Rectangle(grid.Left, grid.Top, grid.Width - 20, grid.Height), Color.Orange));
            }
        }
    
        [Fact]
        public void AHorizontalLineLabelIsRightAlignedAtTheLinesEnd()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.TrigLevelLine.Value = -30;
            graph.TrigLevelLine.Visible = true;

            // Layout paints once, which places the label.
            GraphHost.Layout(graph);

            // The label's Width is expected to equal the plot's right-end pixel, the point the
            // label aligns to.
            Assert.Equal(graph.Coordinate.HorzIntRange.RangeEnd, graph.TrigLevelLine.Label.Width);
        }

        [Fact]
        public void AnOffScreenVerticalLinesArrowHangsBelowTheTopOfThePlot()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            // A wide left margin; the off-screen arrow must still be placed relative to the plot's
            // own range.
            graph.Graticule.XMarginLeft = 250;
            graph.TrigTimeLine.LineColor = Color.Orange;
            graph.TrigTimeLine.Visible = true;
            // 0.5 GHz is below the 1 GHz start, so the arrow belongs at the plot's left edge.
            graph.TrigTimeLine.Value = 0.5e9;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                // The arrow is looked for 60 pixels below the top of the plot's vertical pixel
                // range, in a 20 by 11 box starting at its left edge.
                int y = graph.Coordinate.VertIntRange.RangeBegin + 60;
                int x = graph.Coordinate.HorzIntRange.RangeBegin;
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(x, y - 5, 20, 11), Color.Orange) > 10);
            }
        }
    }
}
