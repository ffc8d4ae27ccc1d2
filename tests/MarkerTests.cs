/*
 * Checks marker placement, readout text, selection by click, dragging, marker-count changes,
 * band-function units and N dB pairs on a GraphHost spectrum. Its trace runs from 1 GHz in 1 MHz
 * steps over 1001 points, peaking at -20 dBm at index 400 and falling to about -90 dBm away from
 * it. Expected values are worked from that trace: index i lies at 1e9 + i × 1e6 Hz. Most tests lay
 * out or paint the graph before reading readouts or label positions, since the library places text
 * while painting. Pixel checks count colours around points taken from the coordinate map.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G4: markers, their readout, selection by click, dragging, N dB pairs.</summary>
    public class MarkerTests
    {
        /// <summary>
        /// Binds one marker per given trace index to trace 0 in Normal mode; the markers fill slots
        /// 0, 1 and onward in order.
        /// </summary>
        private static SpectralGraph WithMarkers(params int[] indexes)
        {
            SpectralGraph graph = GraphHost.Spectrum();
            for (int i = 0; i < indexes.Length; i++)
            {
                graph.Markers[i].TraceData = graph.Traces[0];
                graph.Markers[i].Mode = MarkerMode.Normal;
                graph.Markers[i].XIndex = indexes[i];
            }
            return graph;
        }

        [Fact]
        public void AMarkerOnThePeakReadsThePeaksFrequencyAndAmplitude()
        {
            SpectralGraph graph = WithMarkers(400);

            // The readout text is filled during layout.
            GraphHost.Layout(graph);

            // Index 400 is 1e9 + 400 × 1e6 = 1.4 GHz, where the trace peaks at -20 dBm.
            Assert.Equal(1.4e9, graph.Markers[0].X);
            Assert.Equal(-20, graph.Markers[0].Y, 3);
            // Trimming and collapsing double spaces keeps the check independent of column padding
            // in the readout.
            Assert.Equal("Mkr1 1.4 GHz", graph.MarkerReadOut.FirstLineText.FormatedString.Trim().Replace("  ", " "));
            Assert.Equal("-20 dBm", graph.MarkerReadOut.SecondLineText.FormatedString.Trim());
        }

        [Fact]
        public void BackIn2DTheReadoutsSecondLineLosesItsXCaption()
        {
            TimeDomainGraph graph = GraphHost.OnForm(new TimeDomainGraph());
            // A time-domain trace starting at 0 in 1 µs steps, peaking at index 400.
            graph.Traces[0].Update(0, 1e-6, GraphHost.Peak(1000, 400), 1000, 1000);
            graph.Markers[0].TraceData = graph.Traces[0];
            graph.Markers[0].Mode = MarkerMode.Normal;
            graph.Markers[0].XIndex = 400;
            // The readout is shown in 3D and then back in 2D; after the second layout its second
            // line must hold the level alone.
            graph.MarkerReadOut.Is3D = true;
            GraphHost.Layout(graph);
            graph.MarkerReadOut.Is3D = false;
            GraphHost.Layout(graph);

            Assert.Equal("-20 dBm", graph.MarkerReadOut.SecondLineText.FormatedString.Trim());
        }

        [Fact]
        public void AFixedMarkerIsCentredOnItsPointAndANormalOneStandsAboveIt()
        {
            SpectralGraph graph = WithMarkers(400);
            Color select = graph.Themes.SelectColor;
            Point at = graph.Markers[0].DataLocation(graph.Coordinate);
            // A 5 by 3 box starting two rows below the marker's data point, centred on its column.
            Rectangle below = new Rectangle(at.X - 2, at.Y + 2, 5, 3);

            graph.Markers[0].Mode = MarkerMode.Fixed;
            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                // A fixed marker is drawn centred on its point, so all 15 pixels of the box take
                // the select colour; a normal marker stands above the point and leaves the box
                // clear.
                Assert.Equal(15, GraphHost.CountPixels(bitmap, below, select));
            }
            graph.Markers[0].Mode = MarkerMode.Normal;
            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Assert.Equal(0, GraphHost.CountPixels(bitmap, below, select));
            }
        }

        [Fact]
        public void TheWingDotIsCentredOnTheWingLine()
        {
            SpectralGraph graph = WithMarkers(400);
            DynamicMarker marker = graph.Markers[0];
            marker.WidthVisible = true;
            // A width of 200 MHz puts wing lines beside the marker.
            marker.Width = 2e8;
            GraphHost.Layout(graph);
            Point at = marker.DataLocation(graph.Coordinate);
            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                // Finds the lowest row above the marker where the column 20 pixels to its left
                // shows the wing colour, taken as the wing line's row.
                int wing = Enumerable.Range(0, at.Y).Last(y => bitmap.GetPixel(at.X - 20, y).ToArgb() == marker.WingColor.ToArgb());
                // Three dot-coloured pixels directly above that row and three directly below it,
                // in the marker's column, show that the dot is centred on the wing line.
                Assert.Equal(3, GraphHost.CountPixels(bitmap, new Rectangle(at.X, wing - 3, 1, 3), marker.DotColor));
                Assert.Equal(3, GraphHost.CountPixels(bitmap, new Rectangle(at.X, wing + 1, 1, 3), marker.DotColor));
            }
        }

        [Fact]
        public void AMarkersFloatLocationKeepsItsFractionOfAPixel()
        {
            SpectralGraph graph = WithMarkers(400);
            GraphHost.Layout(graph);
            CoordMap map = graph.Coordinate;
            DynamicMarker onTrace = graph.Markers[0];
            DynamicMarker alone = graph.Markers[1];
            // The same location is given to a marker bound to a trace and to one that is not.
            alone.Location = onTrace.Location = new PointDStr(1.2345e9, -33.37);

            foreach (DynamicMarker marker in new[] { onTrace, alone })
            {
                // Both markers must keep the exact float pixel position from XTransformFloat and
                // YTransformFloat, not a rounded one.
                Assert.Equal(new PointF(map.XTransformFloat(1.2345e9), map.YTransformFloat(-33.37)), marker.DataLocationFloat(map));
            }
        }

        [Fact]
        public void ADeltaMarkerReadsTheDifferencesToItsReference()
        {
            SpectralGraph graph = WithMarkers(400, 600);
            // Marker 1 becomes a delta marker; by the RefNumber pattern checked below its
            // reference is marker 2, at index 600.
            graph.Markers[0].Mode = MarkerMode.Delta;
            // SelectedMarker counts from 1, so 1 selects Markers[0].
            graph.SelectedMarker = 1;

            GraphHost.Layout(graph);

            // The readout shows differences to the reference: 1.4 GHz - 1.6 GHz = -200 MHz, and
            // -20 dBm - (-90 dBm) = 70 dB, since at index 600 the peak term is 70 × exp(-100) and
            // the level is -90.
            Assert.Equal("ΔMkr1 -200 MHz", graph.MarkerReadOut.FirstLineText.FormatedString.Trim().Replace("  ", " "));
            Assert.Equal("70 dB", graph.MarkerReadOut.SecondLineText.FormatedString.Trim());
        }

        [Fact]
        public void AClickOnAnotherMarkerSelectsIt()
        {
            SpectralGraph graph = WithMarkers(400, 600);
            graph.SelectedMarker = 1;
            GraphHost.Layout(graph);
            bool told = false;
            graph.SelectMarkerNumChanged += (s, e) => told = true;

            Point at = graph.Markers[1].GetLocation(graph.Coordinate);
            // A left-button press two pixels right of and below marker 2's location, delivered the
            // way the window system would.
            GraphHost.Raise(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X + 2, at.Y + 2, 0));

            // The click selects marker 2 and raises SelectMarkerNumChanged.
            Assert.Equal(2, graph.SelectedMarker);
            Assert.True(told);
        }

        [Fact]
        public void ADragOverTheGraphMovesTheSelectedMarkerAlongTheTrace()
        {
            SpectralGraph graph = WithMarkers(400);
            GraphHost.Layout(graph);
            Rectangle grid = graph.Graticule.DrawArea;

            // A drag point seven tenths across the grid; 7/10 of the 1000 intervals is index 700,
            // with ±5 allowed for pixel rounding.
            GraphHost.DragOver(graph, new Point(grid.Left + grid.Width * 7 / 10, grid.Top + 10));

            DynamicMarker marker = graph.Markers[0];
            Assert.InRange(marker.XIndex, 695, 705);
            // The marker takes the trace's level at its new index and shows its vertical line.
            Assert.Equal(graph.Traces[0].RawData[marker.XIndex].Y, marker.Y, 3);
            Assert.True(marker.DrawVLine);
        }

        [Fact]
        public void MarkerLabelsGoWithTheAnnotation()
        {
            SpectralGraph graph = WithMarkers(400, 600);
            Color color = graph.Traces[0].CurrentColor;
            foreach (bool annotationOn in new[] { true, false })
            {
                // Marker labels are drawn in the trace colour in a box above the marker only while
                // annotation is on.
                graph.AnnotationOn = annotationOn;
                GraphHost.Layout(graph);
                Point at = graph.Markers[1].DataLocation(graph.Coordinate);
                using (Bitmap bitmap = GraphHost.Paint(graph))
                {
                    Assert.Equal(annotationOn, GraphHost.CountPixels(bitmap, new Rectangle(at.X - 5, at.Y - 45, 30, 40), color) > 5);
                }
            }
        }

        [Fact]
        public void SettingAMarkersXMovesItOntoThatTracePoint()
        {
            SpectralGraph graph = WithMarkers(400);
            DynamicMarker marker = graph.Markers[0];

            // X = 1.5 GHz is index (1.5e9 - 1e9) / 1e6 = 500, where the peak term is 70 ×
            // exp(-25), so the readout shows -90 dBm.
            marker.X = 1.5e9;
            GraphHost.Layout(graph);

            Assert.Equal(500, marker.XIndex);
            Assert.Equal(graph.Traces[0].RawData[500].Y, marker.Y, 3);
            Assert.Equal("-90 dBm", graph.MarkerReadOut.SecondLineText.FormatedString.Trim());
            // A further Update keeps X at 1.5 GHz.
            marker.Update();
            Assert.Equal(1.5e9, marker.X);
        }

        [Fact]
        public void ARawDataDragToTheRightEdgeTakesTheLastPoint()
        {
            SpectralGraph graph = WithMarkers(400);
            // In RawData drag mode, dragging to the plot's last pixel must take the final point,
            // index 1000.
            graph.DragMode = MkrDragMode.RawData;
            GraphHost.Layout(graph);
            Rectangle grid = graph.Graticule.DrawArea;

            GraphHost.DragOver(graph, new Point(graph.Coordinate.HorzIntRange.RangeEnd, grid.Top + 10));

            Assert.Equal(1000, graph.Markers[0].XIndex);
        }

        [Fact]
        public void MarkerReferencesAndTheSelectionFollowTheMarkerCount()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.NumOfMarkers = 4;
            // With four markers each one refers to the next and the last wraps to the first: 1→2,
            // 2→3, 3→4, 4→1.
            Assert.Equal(new[] { 2, 3, 4, 1 }, Array.ConvertAll(graph.Markers.Items, m => m.RefNumber));
            graph.Markers[2].TraceData = graph.Traces[0];
            graph.Markers[2].Mode = MarkerMode.Delta;
            // Marker 3 is selected as a delta marker; then the count grows to 12 with marker 12
            // selected.
            graph.SelectedMarker = 3;
            GraphHost.Layout(graph);

            graph.NumOfMarkers = 12;
            graph.SelectedMarker = 12;
            graph.Markers[11].TraceData = graph.Traces[0];
            graph.Markers[11].Mode = MarkerMode.Normal;
            // Shrinking to 6 removes the selected marker 12, so after layout the selection must
            // fall within 1 to 6.
            graph.NumOfMarkers = 6;
            GraphHost.Layout(graph);
            Assert.InRange(graph.SelectedMarker, 1, 6);
        }

        [Fact]
        public void BandFunctionsReadInDensityUnits()
        {
            ResultDisplay result = new ResultDisplay { YUnitConvert = new UnitConversion() };
            // In density mode a dBm readout becomes dBm/Hz and a volt readout V/√Hz, while
            // SetYUnit(false) gives the plain unit.
            result.SelectMarkerText.BFMode = BandFunctionType.Density;
            result.SetYUnit(true);
            Assert.Equal("dBm/Hz", result.Result.Unit);

            result.YUnitConvert.CurrentUnit = YUnitType.volt;
            result.SelectMarkerText.UnitType = YUnitType.volt;
            result.SetYUnit(true);
            Assert.Equal("V/√Hz", result.Result.Unit);

            result.SetYUnit(false);
            Assert.Equal("V", result.Result.Unit);
        }

        [Fact]
        public void AnNdBPairIsDrawnAtItsTwoPoints()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            PairMarker pair = graph.NdBPts.Items[0];
            // Both points sit at -23 dBm, 3 dB below the -20 dBm peak and 50 MHz either side of
            // 1.4 GHz.
            pair.Left = new PointDStr(1.35e9, -23);
            pair.Right = new PointDStr(1.45e9, -23);
            pair.Valid = true;
            pair.Visible = true;
            pair.Label1.FormatedString = "NdB";

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Point left = graph.Coordinate.Transform(new PointDStr(1.35e9, -23));
                Point right = graph.Coordinate.Transform(new PointDStr(1.45e9, -23));
                // Each point must show more than 5 white pixels in a 16 by 16 box centred on it.
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(left.X - 8, left.Y - 8, 16, 16), Color.White) > 5);
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(right.X - 8, right.Y - 8, 16, 16), Color.White) > 5);
            }
        }
    
        [Fact]
        public void NdBLabelsStandRightOfThePairUnlessNearTheRightEdge()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            PairMarker pair = graph.NdBPts.Items[0];
            pair.Valid = true;
            pair.Visible = true;

            // For a pair low in the span the label stands right of the pair's right point.
            pair.Left = new PointDStr(1.1e9, -50);
            pair.Right = new PointDStr(1.2e9, -50);
            GraphHost.Layout(graph);
            Assert.True(pair.Label1.X > graph.Coordinate.XTransform(1.2e9));

            // For a pair ending at 1.95 GHz, 50 MHz from the 2 GHz stop, the label moves left of
            // the right point.
            pair.Left = new PointDStr(1.9e9, -50);
            pair.Right = new PointDStr(1.95e9, -50);
            GraphHost.Layout(graph);
            Assert.True(pair.Label1.X < graph.Coordinate.XTransform(1.95e9));
        }
    }
}
