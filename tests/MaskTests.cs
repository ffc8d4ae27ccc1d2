/*
 * Checks how a spectral graph draws its mask by painting it to bitmaps before and after one
 * setting changes, then counting or comparing pixels in regions placed through the graph's
 * coordinate map. Most tests start from one shared mask: an upper line rising to -10 at 1.5 GHz
 * and a lower line near -100. They keep the same order: paint, change the setting, paint again.
 * The last two tests lay the graph out first, so that a pixel hit on an editor marker selects a
 * mask point, which a drag or an update then moves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G6: the spectral mask, its fills, its editor markers and dragging a mask point.</summary>
    public class MaskTests
    {
        /// <summary>
        /// Builds a graph whose first line runs -30, -10, -30 and whose second line runs -100, -95,
        /// -100, both at 1.2, 1.5 and 1.8 GHz. The first line is the one later read back through
        /// UpperFreqValues and UpperAmplValues.
        /// </summary>
        private static SpectralGraph WithMask()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SpectralMask.UpdateMaskData(new[] { 1.2e9, 1.5e9, 1.8e9 }, new[] { -30.0, -10, -30 },
                                              new[] { 1.2e9, 1.5e9, 1.8e9 }, new[] { -100.0, -95, -100 });
            return graph;
        }

        /// <summary>
        /// Each row names which side gets filled: fail fills above the upper line, pass fills below
        /// the lower line, and off fills both. At 1.6 GHz the upper line sits at -10 +
        /// (0.1/0.3)(-20) = -16.67 and the lower line at -96.67. So the -5 to -10 band lies above
        /// one line and the -100 to -110 band lies below the other.
        /// </summary>
        [Theory]
        [InlineData(FmtTriggerMask.FmtTriggerMaskFail, true, false)]
        [InlineData(FmtTriggerMask.FmtTriggerMaskPass, false, true)]
        [InlineData(FmtTriggerMask.FmtTriggerMaskOff, true, true)]
        public void TheTriggerMaskFillsItsPassOrFailSide(FmtTriggerMask trigger, bool failFilled, bool passFilled)
        {
            SpectralGraph graph = WithMask();
            CoordMap map = graph.Coordinate;
            using (Bitmap before = GraphHost.Paint(graph))
            {
                // The trigger is chosen while MaskTrigger is still off, so the before picture has
                // no fill and any change comes from turning MaskTrigger on.
                graph.SpectralMask.TriggerMask = trigger;
                graph.SpectralMask.MaskTrigger = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    int x = map.XTransform(1.6e9);
                    // A higher level maps to a smaller y, so YTransform(-5) is the top and
                    // YTransform(-10) the bottom of a band 20 pixels wide.
                    Rectangle aboveUpper = Rectangle.FromLTRB(x, map.YTransform(-5), x + 20, map.YTransform(-10));
                    Rectangle belowLower = Rectangle.FromLTRB(x, map.YTransform(-100), x + 20, map.YTransform(-110));
                    // More than 50 changed pixels in a band counts as filled; 50 or fewer counts
                    // as not filled.
                    Assert.Equal(failFilled, GraphHost.ChangedPixels(before, after, aboveUpper) > 50);
                    Assert.Equal(passFilled, GraphHost.ChangedPixels(before, after, belowLower) > 50);
                }
            }
        }

        /// <summary>
        /// With no fail points at all and the trigger off, the pass fill below the lower line must
        /// still appear.
        /// </summary>
        [Fact]
        public void WithBothMasksShownThePassMaskIsDrawnWhenTheFailMaskIsEmpty()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SpectralMask.UpdateMaskData(new double[0], new double[0],
                                              new[] { 1.2e9, 1.5e9, 1.8e9 }, new[] { -100.0, -95, -100 });
            CoordMap map = graph.Coordinate;
            using (Bitmap before = GraphHost.Paint(graph))
            {
                graph.SpectralMask.TriggerMask = FmtTriggerMask.FmtTriggerMaskOff;
                graph.SpectralMask.MaskTrigger = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    int x = map.XTransform(1.6e9);
                    Rectangle belowLower = Rectangle.FromLTRB(x, map.YTransform(-100), x + 20, map.YTransform(-110));
                    Assert.True(GraphHost.ChangedPixels(before, after, belowLower) > 50);
                }
            }
        }

        /// <summary>The lowest row of a column where the two pictures differ: the edge of a fail fill.</summary>
        private static int FillEdge(Bitmap before, Bitmap after, int x, Rectangle grid)
        {
            // Scans upward from the grid's bottom row and stops before its top row. A fail fill
            // lies above the upper line, so the lowest changed row is the line itself. Returns -1
            // when nothing in the column changed.
            for (int y = grid.Bottom - 1; y > grid.Top; y--)
            {
                if (before.GetPixel(x, y) != after.GetPixel(x, y)) return y;
            }
            return -1;
        }

        /// <summary>
        /// Each span cuts the mask between its points, so no segment end is on screen and the edge
        /// must be interpolated. For 1.25 to 1.45 GHz the line is -30 + (0.05/0.3)(20) = -26.67 at
        /// the left edge and -30 + (0.25/0.3)(20) = -13.33 at the right edge.
        /// </summary>
        [Theory]
        [InlineData(1.25e9, 1.45e9, -26.67, -13.33)]
        [InlineData(1.3e9, 1.6e9, -23.33, -16.67)]
        [InlineData(1.6e9, 1.75e9, -16.67, -26.67)]
        public void TheFillEdgeFollowsTheMaskLineBetweenPointsOffScreen(double start, double stop, double leftLevel, double rightLevel)
        {
            SpectralGraph graph = WithMask();
            graph.StartFreq = start;
            graph.StopFreq = stop;
            graph.SpectralMask.TriggerMask = FmtTriggerMask.FmtTriggerMaskFail;
            using (Bitmap before = GraphHost.Paint(graph))
            {
                graph.SpectralMask.MaskTrigger = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    Rectangle grid = graph.Graticule.DrawArea;
                    // Columns just inside each side keep off the grid border. The edge found must
                    // lie within 3 pixels of the row the expected level maps to.
                    Assert.InRange(FillEdge(before, after, grid.Left + 2, grid) - graph.Coordinate.YTransform(leftLevel), -3, 3);
                    Assert.InRange(FillEdge(before, after, grid.Right - 3, grid) - graph.Coordinate.YTransform(rightLevel), -3, 3);
                }
            }
        }

        /// <summary>
        /// Smallest implementation of the interface the mask reads its theme from; Value carries
        /// the Themes member.
        /// </summary>
        private class ThemeSetting : Keysight.SA.Data.IEnumParameter
        {
            public object Value { get; set; }
        }

        [Theory]
        [InlineData(Themes.Dark)]
        [InlineData(Themes.Light)]
        public void TheEditorOpacityLeavesTheNormalFillAlone(Themes theme)
        {
            SpectralGraph graph = WithMask();
            Mask mask = graph.SpectralMask;
            mask.Themes = new ThemeSetting { Value = theme };
            mask.TriggerMask = FmtTriggerMask.FmtTriggerMaskFail;
            mask.MaskTrigger = true;
            // At 1.5 GHz the upper line peaks at -10, so -5 lies inside the fail fill.
            Point inside = graph.Coordinate.Transform(new PointDStr(1.5e9, -5));

            // Pairs each graph control with setters for its normal and its editor opacity, so both
            // controls run the same steps. The steps are: normal opacity 20, paint, editor opacity
            // 80, paint; the fill pixel must not change.
            var rings = new (FmtGraphicalControl, Action<double>, Action<double>)[]
            {
                (FmtGraphicalControl.FmtSpectral, o => mask.MaskSpectralOpacity = o, o => mask.MaskSpectralEditorOpacity = o),
                (FmtGraphicalControl.FmtDensity, o => mask.MaskDensityOpacity = o, o => mask.MaskDensityEditorOpacity = o),
            };
            foreach (var (control, setOpacity, setEditorOpacity) in rings)
            {
                mask.FmtGraphControl = control;
                setOpacity(20);
                using (Bitmap before = GraphHost.Paint(graph))
                {
                    setEditorOpacity(80);
                    using (Bitmap after = GraphHost.Paint(graph))
                    {
                        Assert.Equal(before.GetPixel(inside.X, inside.Y), after.GetPixel(inside.X, inside.Y));
                    }
                }
            }
        }

        [Fact]
        public void TheGreyRingsShareTheirLevelsAndAHueTakesTheNearestEntry()
        {
            MonoColorRing grey = new MonoColorRing();
            MonoDColorRing reversed = new MonoDColorRing();
            // Hue of the ring's final entry; with 4 entries it would be 270 degrees. The reversed
            // grey ring gives at hue 0 what the grey ring gives at this hue, and the other way
            // round.
            double last = 360.0 * (grey.HueColorRingSize - 1) / grey.HueColorRingSize;
            Assert.Equal(grey.GetColorAtHueInDegrees(last), reversed.GetColorAtHueInDegrees(0));
            Assert.Equal(grey.GetColorAtHueInDegrees(0), reversed.GetColorAtHueInDegrees(last));

            double step = 360.0 / grey.HueColorRingSize;
            // 0.7 of a step is nearer entry 1 than entry 0, so it takes entry 1's colour rather
            // than being truncated down to entry 0.
            Assert.Equal(grey.GetColorAtHueInDegrees(step), grey.GetColorAtHueInDegrees(0.7 * step));
            ThreeDHueColorRing hues = new ThreeDHueColorRing();
            step = 360.0 / hues.HueColorRingSize;
            // 382.3 steps is nearest entry 382, the same entry that 382 steps gives.
            Assert.Equal(hues.GetColorAtHueInDegrees(382 * step), hues.GetColorAtHueInDegrees(382.3 * step));
        }

        /// <summary>
        /// Turns the fail mask's editor on and counts light pixels (HSL brightness above 0.7) in a
        /// 13 by 13 window round the first upper point. More than 10 shows that a marker stands out
        /// from the dark plot.
        /// </summary>
        [Fact]
        public void EditorMarkersShowOnTheDarkPlot()
        {
            SpectralGraph graph = WithMask();
            graph.SpectralMask.MaskType = FmtMaskType.FmtTypeFail;
            graph.SpectralMask.MaskState = true;
            Point point = graph.Coordinate.Transform(new PointDStr(1.2e9, -30));

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                int light = 0;
                for (int x = point.X - 6; x <= point.X + 6; x++)
                    for (int y = point.Y - 6; y <= point.Y + 6; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() > 0.7) light++;
                Assert.True(light > 10);
            }
        }

        [Fact]
        public void DraggingAnEditorMarkerMovesThatMaskPoint()
        {
            SpectralGraph graph = WithMask();
            Mask mask = graph.SpectralMask;
            mask.MaskType = FmtMaskType.FmtTypeFail;
            mask.MaskState = true;
            bool told = false;
            mask.MaskValuesUpdated += (s, e) => told = true;
            // Lays the graph out so the coordinate map holds the sizes used to place markers
            // before any pixel is hit-tested.
            GraphHost.Layout(graph);

            Point point = graph.Coordinate.Transform(new PointDStr(1.5e9, -10));
            // The hit on the middle upper point selects it, as index 1.
            Assert.True(mask.WithinMarker(point));
            Assert.Equal(1, mask.SelectedMarker);

            // Dragging straight down to -40 must change only that point's level: its frequency
            // stays near 1.5 GHz, and MaskValuesUpdated fires.
            GraphHost.DragOver(graph, new Point(point.X, graph.Coordinate.YTransform(-40)));

            Assert.True(told);
            Assert.InRange(mask.UpperAmplValues[1], -42, -38);
            Assert.InRange(mask.UpperFreqValues[1], 1.49e9, 1.51e9);
            // A miss 200 pixels to the right returns false and clears the selection to -1.
            Assert.False(mask.WithinMarker(new Point(point.X + 200, point.Y)));
            Assert.Equal(-1, mask.SelectedMarker);
        }

        [Fact]
        public void AMaskPointIsKeptBetweenItsNeighbours()
        {
            SpectralGraph graph = WithMask();
            Mask mask = graph.SpectralMask;
            mask.MaskType = FmtMaskType.FmtTypeFail;
            mask.MaskState = true;
            GraphHost.Layout(graph);
            // Selects point 1 by hitting it; UpdateMaskValues then moves the selected point.
            mask.WithinMarker(graph.Coordinate.Transform(new PointDStr(1.5e9, -10)));

            // Asks for 1.9 GHz, past the next point at 1.8 GHz. The point is held at exactly its
            // neighbour's frequency.
            mask.UpdateMaskValues(graph.Coordinate, new Point(graph.Coordinate.XTransform(1.9e9), graph.Coordinate.YTransform(-10)));

            Assert.Equal(1.8e9, mask.UpperFreqValues[1]);
        }
    }
}
