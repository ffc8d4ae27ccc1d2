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
        private static SpectralGraph WithMask()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SpectralMask.UpdateMaskData(new[] { 1.2e9, 1.5e9, 1.8e9 }, new[] { -30.0, -10, -30 },
                                              new[] { 1.2e9, 1.5e9, 1.8e9 }, new[] { -100.0, -95, -100 });
            return graph;
        }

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
                graph.SpectralMask.TriggerMask = trigger;
                graph.SpectralMask.MaskTrigger = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    int x = map.XTransform(1.6e9);
                    Rectangle aboveUpper = Rectangle.FromLTRB(x, map.YTransform(-5), x + 20, map.YTransform(-10));
                    Rectangle belowLower = Rectangle.FromLTRB(x, map.YTransform(-100), x + 20, map.YTransform(-110));
                    Assert.Equal(failFilled, GraphHost.ChangedPixels(before, after, aboveUpper) > 50);
                    Assert.Equal(passFilled, GraphHost.ChangedPixels(before, after, belowLower) > 50);
                }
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
            GraphHost.Layout(graph);

            Point point = graph.Coordinate.Transform(new PointDStr(1.5e9, -10));
            Assert.True(mask.WithinMarker(point));
            Assert.Equal(1, mask.SelectedMarker);

            GraphHost.DragOver(graph, new Point(point.X, graph.Coordinate.YTransform(-40)));

            Assert.True(told);
            Assert.InRange(mask.UpperAmplValues[1], -42, -38);
            Assert.InRange(mask.UpperFreqValues[1], 1.49e9, 1.51e9);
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
            mask.MaskValuesUpdated += (s, e) => { };
            GraphHost.Layout(graph);
            mask.WithinMarker(graph.Coordinate.Transform(new PointDStr(1.5e9, -10)));

            mask.UpdateMaskValues(graph.Coordinate, new Point(graph.Coordinate.XTransform(1.9e9), graph.Coordinate.YTransform(-10)));

            Assert.Equal(1.8e9, mask.UpperFreqValues[1]);
        }
    }
}
