/*
 * Drives SpectralGraph and TimeDomainGraph through GraphHost and checks what they would show:
 * annotation text, Y labels in several units, X labels in time, trace pixels painted into a bitmap
 * and the sweep indicator's position. Most tests start from GraphHost.Spectrum(), whose expected
 * labels imply a default view centered at 1.5 GHz with a 1 GHz span. Tests call GraphHost.Layout
 * or GraphHost.Paint before reading computed labels, positions or pixels. Pixel checks count
 * pixels of one color inside a rectangle derived from Graticule.DrawArea.
 */
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G1 graph control, G9 Y units, G10 time-axis labels, G11 sweep progress.</summary>
    public class SpectralGraphTests
    {
        [Fact]
        public void TheSpectrumGraphPaintsItsCurveAndWritesItsSettings()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            // Each setting made here is expected to reappear as trimmed annotation text. The Ref,
            // Center and Span labels come from the default graph.
            graph.Rbw = 1e6;
            graph.Vbw = 3e5;
            graph.SweepTime = 0.01;
            graph.NumPoints = 1001;
            graph.Attenuation = 10;
            graph.RefOffset.Value = 2;
            graph.DbFs = -3;
            graph.DbFsVisible = true;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                Color traceColor = graph.Traces[0].CurrentColor;
                // More than 100 pixels in the first trace's current color inside the grid shows
                // that the curve was painted.
                Assert.True(GraphHost.CountPixels(bitmap, grid, traceColor) > 100);
            }
            Assert.Equal("Ref 0 dBm", graph.YRef.FormatedString.Trim());
            Assert.Equal("Center 1.5 GHz", graph.XLeftText.FormatedString.Trim());
            Assert.Equal("Span 1 GHz", graph.XRightText.FormatedString.Trim());
            Assert.Equal("Res BW 1 MHz", graph.Annotation.XAxis.Rbw.FormatedString.Trim());
            Assert.Equal("VBW 300 kHz", graph.Annotation.XAxis.Vbw.FormatedString.Trim());
            Assert.Equal("Sweep 10 ms", graph.Annotation.XAxis.SweepTime.FormatedString.Trim());
            Assert.Equal("(1001 pts)", graph.Annotation.XAxis.FormatPts);
            Assert.Equal("Atten 10 dB", graph.YCenter.FormatedString.Trim());
            Assert.Equal("Ref Offset 2 dB", graph.RefOffset.FormatedString.Trim());
            Assert.Equal(-3, graph.DbFs);
            // The second Y label reads -12 because the default scale is 12 dB per division, which
            // the next test's 1 mW to 1 fW over ten divisions also shows.
            Assert.Equal("-12", graph.Graticule.YSideAnnotation[1].FormatedString.Trim());
        }

        [Fact]
        public void StartAndStopAreWrittenWhenCenterAndSpanAreOff()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            // UpdateConfig runs after the change and before the labels are read, which then show
            // the default 1 GHz and 2 GHz edges.
            graph.Annotation.UseCF = false;
            graph.UpdateConfig();

            Assert.Equal("Start 1 GHz", graph.XLeftText.FormatedString.Trim());
            Assert.Equal("Stop 2 GHz", graph.XRightText.FormatedString.Trim());
        }

        [Fact]
        public void AZeroSpanGraphRunsItsXAxisInTime()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SweepTime = 0.002;
            // Setting stop equal to start makes a zero span, and the X axis is then expected to
            // run from 0 across the 2 ms sweep time.
            graph.StopFreq = graph.StartFreq;

            Assert.Equal(0, graph.XMin);
            Assert.Equal(0.002, graph.XRange, 9);

            graph.MarkerResults.XUnit = XUnitType.Time;
            // The 1001 points at 2 µs spacing cover 2 ms. With markers reading in time, a marker
            // at 1 ms is expected to report its position in ms.
            graph.Traces[0].Update(0, 2e-6, GraphHost.Peak(1001, 400), 1001, 1001);
            graph.Markers[0].TraceData = graph.Traces[0];
            graph.Markers[0].Mode = MarkerMode.Normal;
            graph.Markers[0].X = 0.001;
            GraphHost.Layout(graph);
            Assert.Contains("ms", graph.MarkerResults.FirstLine.FormatedString);
        }

        [Fact]
        public void YLabelsFollowTheChosenUnit()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.Graticule.AutoYAxisUnitConversion = true;

            // In watts the top label is 1.00 mW (0 dBm) and label 10 is 1.00 fW, 120 dB lower, so
            // each of the ten divisions covers 12 dB.
            graph.YUnitConversion.CurrentUnit = YUnitType.Watt;
            GraphHost.Layout(graph);
            Assert.Equal("1.00 mW", graph.Graticule.YSideAnnotation[0].FormatedString);
            Assert.Equal("1.00 fW", graph.Graticule.YSideAnnotation[10].FormatedString);

            // 224 mV is the voltage of 1 mW across 50 Ω, so the top line is still 0 dBm.
            graph.YUnitConversion.CurrentUnit = YUnitType.volt;
            GraphHost.Layout(graph);
            Assert.Equal("224 mV", graph.Graticule.YSideAnnotation[0].FormatedString);

            // Back in dBm with automatic conversion on, the labels carry one decimal, giving
            // -12.0.
            graph.YUnitConversion.CurrentUnit = YUnitType.dBm;
            GraphHost.Layout(graph);
            Assert.Equal("-12.0", graph.Graticule.YSideAnnotation[1].FormatedString);
        }

        [Fact]
        public void ANewYDivisionCountKeepsTheGraticulesOwnSettings()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.Graticule.AutoYAxisUnitConversion = true;
            graph.YUnitConversion.CurrentUnit = YUnitType.Watt;
            // With five divisions the same 120 dB is split 24 dB apiece, so label 1 is -24 dBm,
            // shown as 3.98 µW.
            graph.Graticule.YDivision = 5;
            GraphHost.Layout(graph);
            Assert.Equal("3.98 µW", graph.Graticule.YSideAnnotation[1].FormatedString);

            graph = GraphHost.Spectrum();
            // A graticule with its own eleven values, format and hidden state is laid out once
            // before the division change. Afterwards the values are cut to the first six, the
            // format stays F1, the grid gets no Y ticks and every label stays hidden.
            graph.Graticule.YAnnotValues = new double[] { 0, -5, -10, -15, -20, -25, -30, -35, -40, -45, -50 };
            graph.Graticule.YSideAnnotationFormatType = "F1";
            graph.Graticule.Visible = false;
            GraphHost.Layout(graph);
            graph.Graticule.YDivision = 5;
            GraphHost.Layout(graph);
            Assert.Equal(new double[] { 0, -5, -10, -15, -20, -25 }, graph.Graticule.YAnnotValues);
            Assert.Equal("F1", graph.Graticule.YSideAnnotationFormatType);
            Assert.Equal(0, graph.CGrid.YTicks);
            Assert.All(graph.Graticule.YSideAnnotation, label => Assert.False(label.Visible));
        }

        [Fact]
        public void YLabelsOnALinearScaleAreTakenInVolts()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            // On a linear 0–1 scale in volts the top label is 1.00 V and each of ten divisions
            // drops 0.1 V, so label 1 reads 900 mV.
            graph.YScale = ScaleType.Lin;
            graph.Coordinate.YMinLin = 0;
            graph.Coordinate.YMaxLin = 1;
            graph.Graticule.AutoYAxisUnitConversion = true;
            graph.YUnitConversion.CurrentUnit = YUnitType.volt;

            GraphHost.Layout(graph);

            Assert.Equal("1.00 V", graph.Graticule.YSideAnnotation[0].FormatedString);
            Assert.Equal("900 mV", graph.Graticule.YSideAnnotation[1].FormatedString);
        }

        [Fact]
        public void TheVerticalMapPositionLeavesTheChartsYLimitsAndLinLogAutoPutsZeroAtTheBottom()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            CoordMap map = graph.Coordinate;
            graph.YScale = ScaleType.Lin;
            map.YMinLin = 0;
            map.YMaxLin = 1;
            // With UseVerticalMapPosition on, Y limits later set on the map are expected to leave
            // the chart scale at the 0–1 range it already had.
            map.UseVerticalMapPosition = true;
            map.YMinLin = 0.2;
            map.YMaxLin = 0.8;
            Assert.Equal(0, graph.CScale.YMin);
            Assert.Equal(1, graph.CScale.YMax);

            map.UseVerticalMapPosition = false;
            // Lin/log auto on a log scale from 10 to 1000 with a 10% bottom clip. Zero has no
            // logarithm, yet it is expected to map to a larger pixel Y than 10, which is lower on
            // screen.
            map.IsLinLogAuto = true;
            graph.YScale = ScaleType.Log;
            map.YMinLin = 10;
            map.YMaxLin = 1000;
            map.BottomClipPercent = 10;
            Assert.True(map.YTransformFloat(0) > map.YTransformFloat(10));
        }

        [Fact]
        public void ATraceAboveTheReferenceLevelStaysInsideTheGrid()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            float[] loud = GraphHost.Peak(1001, 400);
            // Raising every sample by 60 dB pushes the curve above the reference level. The strip
            // from the top of the bitmap to just above the grid must hold no trace-colored pixels.
            for (int i = 0; i < loud.Length; i++) loud[i] += 60;
            graph.Traces[0].Update(1e9, 1e6, loud, 1001, 1001);

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                Rectangle above = new Rectangle(0, 0, bitmap.Width, grid.Top - 1);
                Assert.Equal(0, GraphHost.CountPixels(bitmap, above, graph.Traces[0].CurrentColor));
            }
        }

        [Fact]
        public void TheSweepTimeReadoutEndsInsideTheControl()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SweepTime = 0.01;
            graph.NumPoints = 1001;

            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Rectangle grid = graph.Graticule.DrawArea;
                // A three-pixel strip at the right edge, from just below the grid to the bottom,
                // must hold no pixels in the sweep-time text color, so the readout stops short of
                // the control's edge.
                Rectangle edge = new Rectangle(bitmap.Width - 3, grid.Bottom + 2, 3, bitmap.Height - grid.Bottom - 2);
                Assert.Equal(0, GraphHost.CountPixels(bitmap, edge, graph.Annotation.XAxis.SweepTime.TextColor));
            }
        }

        [Fact]
        public void UnitSpellingsAndKindsAgree()
        {
            UnitConversion units = new UnitConversion();

            // dBm and Dbm are the same enumeration value. Round trips through the antenna
            // amplitude unit keep dBuV and dBpT, but Tesla comes back as dBm.
            Assert.Equal(YUnitType.dBm, YUnitType.Dbm);
            Assert.True(units.IsLinUnit(YUnitType.W));
            Assert.True(units.IsLogUnit(YUnitType.DbuVm));
            Assert.True(units.IsPowerUnit(YUnitType.DbmV));
            Assert.False(units.IsPowerUnit(YUnitType.dBW));
            Assert.Equal(YUnitType.dBuV, units.ConvertToYUnitType(units.ConvertToAntennaAmplitudeUnit(YUnitType.dBuV)));
            Assert.Equal(YUnitType.dBpT, units.ConvertToYUnitType(units.ConvertToAntennaAmplitudeUnit(YUnitType.dBpT)));
            Assert.Equal(YUnitType.dBm, units.ConvertToYUnitType(units.ConvertToAntennaAmplitudeUnit(YUnitType.Tesla)));
        }

        [Fact]
        public void ATimeDomainGraphLabelsItsXAxisInTime()
        {
            TimeDomainGraph graph = GraphHost.OnForm(new TimeDomainGraph());
            // Each end of the axis picks its own SI prefix. Here 0 reads as 0 s and 4.2 ms as 4.2
            // with unit ms, while -2.5 µs to 3 ns gives µs on the left and ns on the right.
            graph.SetUpXRange(0, 0.0042);

            Assert.Equal("0 s", (graph.XLeftText.Value + " " + graph.XLeftText.Unit));
            Assert.Equal(4.2, graph.XRightText.Value, 9);
            Assert.Equal("ms", graph.XRightText.Unit);

            graph.SetUpXRange(-2.5e-6, 3e-9);
            Assert.Equal("µs", graph.XLeftText.Unit);
            Assert.Equal(-2.5, graph.XLeftText.Value, 9);
            Assert.Equal("ns", graph.XRightText.Unit);
        }

        [Fact]
        public void TheSweepIndicatorStandsAtTheSweptFractionOfASlowSweep()
        {
            SpectralGraph graph = GraphHost.OnForm(new SpectralGraph());
            graph.StartFreq = 1e9;
            graph.StopFreq = 2e9;
            graph.SweepTime = 1;
            // With a 1 s sweep, a trace filled 250 of 1000 points puts the indicator a quarter of
            // the grid width from the left, on the grid's bottom edge.
            graph.Traces[0].Update(1e9, 1e6, GraphHost.Peak(1000, 400), 1000, 250);

            GraphHost.Layout(graph);

            Rectangle grid = graph.Graticule.DrawArea;
            Assert.Equal(grid.Left + grid.Width / 4, graph.Indicator.XPosition);
            Assert.Equal(grid.Bottom, graph.Indicator.YPosition);

            // Once the first trace is complete, a partly filled trace in view mode is expected not
            // to move the indicator, so the hand-placed -1 survives layout.
            graph.Traces[0].Update(1e9, 1e6, GraphHost.Peak(1000, 400), 1000, 1000);
            BasicTrace viewed = graph.Traces[graph.Traces.Count - 1];
            viewed.Update(1e9, 1e6, GraphHost.Peak(1000, 400), 1000, 250);
            viewed.ViewMode = true;
            graph.Indicator.XPosition = -1;
            GraphHost.Layout(graph);
            Assert.Equal(-1, graph.Indicator.XPosition);

            // At a 0.5 s sweep time the indicator is expected to be hidden.
            graph.SweepTime = 0.5;
            GraphHost.Layout(graph);
            Assert.False(graph.Indicator.Visible);
        }

        [Fact]
        public void OnALogXAxisTheSweepIndicatorStandsAtTheLastSweptFrequency()
        {
            SpectralGraph graph = GraphHost.OnForm(new SpectralGraph());
            graph.StartFreq = 1e9;
            graph.StopFreq = 1e10;
            graph.XScale = ScaleType.Log;
            graph.SweepTime = 1;
            double[] x = new double[1000];
            for (int i = 0; i < x.Length; i++) x[i] = 1e9 * System.Math.Pow(10, i / 999.0);
            float[] y = GraphHost.Peak(1000, 400);
            BasicTrace trace = graph.Traces[0];
            trace.StartFreq = 1e9;
            trace.StopFreq = 1e10;

            // Points step 9 MHz from 1 GHz, so after 500 points the last swept frequency is 1 GHz
            // + 499 × 9 MHz = 5.491 GHz. On a one-decade log axis from 1 to 10 GHz, that sits
            // log10(5.491) of the way across.
            trace.Update(1e9, 9e6, y, 1000, 500);
            GraphHost.Layout(graph);
            Rectangle grid = graph.Graticule.DrawArea;
            Assert.Equal(grid.Left + (int)System.Math.Round(System.Math.Log10(5.491) * grid.Width), graph.Indicator.XPosition);

            // With explicit X values spaced evenly in log frequency, point 499 lies 499/999 of the
            // way across, so the indicator tracks the index directly.
            trace.Update(x, System.Array.ConvertAll(y, v => (double)v), 1000, 500);
            GraphHost.Layout(graph);
            Assert.Equal(grid.Left + (int)System.Math.Round(499 / 999.0 * grid.Width), graph.Indicator.XPosition);
        }
    }
}
