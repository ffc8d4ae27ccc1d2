using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G12 bar graph, G13 metrics panel and read-only grid, G14 EMI readout, G15 GraphUtils.</summary>
    public class WidgetTests
    {
        /// <summary>
        /// Records the last control passed to each callback, so tests can check which control was
        /// reported instead of the one that raised the event.
        /// </summary>
        private class ContainerForm : IContainerForm, IFormsPresentation
        {
            public Control Clicked, DoubleClicked;
            public void ControlClicked(Control control, EventArgs e) { Clicked = control; }
            public void ControlDoubleClicked(Control control, EventArgs e) { DoubleClicked = control; }
        }

        /// <summary>
        /// One object serves as both a boolean and an amplitude array. Each indexer casts the
        /// stored item to the requested interface, so an item of the wrong kind throws
        /// InvalidCastException when it is read.
        /// </summary>
        private class Meters : IBooleanParameterArray, IAmplitudeParameterArray
        {
            private readonly object[] m_items;
            public Meters(params object[] items) { m_items = items; }
            IBooleanParameter IBooleanParameterArray.this[int index] { get { return (IBooleanParameter)m_items[index]; } }
            IAmplitudeParameter IAmplitudeParameterArray.this[int index] { get { return (IAmplitudeParameter)m_items[index]; } }
        }

        private class MeterOn : IBooleanParameter
        {
            public bool Value { get; set; }
        }

        /// <summary>
        /// Sets both the internal unit and the display unit to volts, so values such as 0.0032
        /// reach the EMI helpers as volts without any conversion.
        /// </summary>
        private static IAmplitudeParameter Volts(double value)
        {
            AmplitudeParameter parameter = new AmplitudeParameter { InternalUnit = AntennaAmplitudeUnit.Volt, Value = value };
            parameter.AmplitudeUnit.Value = AntennaAmplitudeUnit.Volt;
            ((Keysight.SA.Data.IDataObject)parameter).FormatString = "{0:A3} V";
            return parameter;
        }

        [Fact]
        public void TheBarGraphFillsFromItsLevelDownBetweenItsEdges()
        {
            // The bar spans BarMiddleX ± BarWidth/2, from 1.4e9 to 1.6e9, and is filled downward
            // from its -60 dBm level. A pixel 30 columns right of the centre at -80 should be
            // orange, -40 is above the level, and 1.75e9 lies past the right edge.
            SpectralGraph graph = GraphHost.Spectrum();
            GraphHost.Layout(graph);
            CommonBarGraph bar = new CommonBarGraph { Visible = true, BarVisible = true, BarFillVisible = true, BarMiddleX = 1.5e9, BarWidth = 2e8, BarPower = -60 };
            bar.BarColor = Color.Orange;
            CoordMap map = graph.Coordinate;

            using (Bitmap bitmap = new Bitmap(GraphHost.Width, GraphHost.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                bar.Draw(g, map);
                int x = map.XTransform(1.5e9);
                Assert.Equal(Color.Orange.ToArgb(), bitmap.GetPixel(x + 30, map.YTransform(-80)).ToArgb());
                Assert.NotEqual(Color.Orange.ToArgb(), bitmap.GetPixel(x + 30, map.YTransform(-40)).ToArgb());
                Assert.NotEqual(Color.Orange.ToArgb(), bitmap.GetPixel(map.XTransform(1.75e9), map.YTransform(-80)).ToArgb());
            }
            Assert.Equal("-60 dBm", bar.ValueText.FormatedString.Trim());

            // Drawing again with a red label shows that the value text is drawn along with the
            // bar; more than 10 red pixels anywhere counts as drawn.
            bar.ValueText.TextColor = Color.Red;
            using (Bitmap bitmap = new Bitmap(GraphHost.Width, GraphHost.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                bar.Draw(g, map);
                Assert.True(GraphHost.CountPixels(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), Color.Red) > 10);
            }
        }

        [Fact]
        public void TheMetricsPanelForwardsClicksToTheContainerFormAndFollowsItsTheme()
        {
            ContainerForm container = new ContainerForm();
            InstrumentServiceProvider.AddService(typeof(IContainerForm), container);
            try
            {
                Form form = new Form();
                MetricsDisplayBase panel = new MetricsDisplayBase();
                form.Controls.Add(panel);
                bool told = false;
                panel.OnThemeChanged += (s, e) => told = true;

                // The container should be told about the panel's parent form, not the panel
                // itself, which is why both asserts compare against form.
                GraphHost.Raise(panel, "OnClick", EventArgs.Empty);
                GraphHost.Raise(panel, "OnDoubleClick", EventArgs.Empty);
                panel.Theme = Themes.ThreeDM;

                Assert.Same(form, container.Clicked);
                Assert.Same(form, container.DoubleClicked);
                Assert.True(told);
                Assert.Equal(Color.FromArgb(0xdd, 0xdd, 0xdd), panel.MetricsSelectColor);
                panel.Theme = Themes.Flat;
                // Under the Flat theme each dim trace color is the trace color scaled by 165/255,
                // so a green channel of 255 gives 165.
                Assert.Equal((int)Math.Round(panel.MetricsTraceColors[0].G * 165 / 255.0), panel.MetricsTraceDimColors[0].G);
                panel.Theme = Themes.FlatMono;
                Assert.Equal(Color.Black, panel.MetricsSelectColor);
            }
            finally
            {
                InstrumentServiceProvider.RemoveService(typeof(IContainerForm));
            }
        }

        [Fact]
        public void ALeftClickOnTheGraphIsToldToTheContainerForm()
        {
            ContainerForm container = new ContainerForm();
            SpectralGraph graph = GraphHost.Spectrum();
            InstrumentServiceProvider.AddService(typeof(IContainerForm), container);
            try
            {
                // A right-button press must not reach the container. A left press with a click
                // count of 2 is reported as a double click on the graph's parent.
                GraphHost.Raise(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Assert.Null(container.Clicked);
                GraphHost.Raise(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.Same(((Control)graph).Parent, container.DoubleClicked);
            }
            finally
            {
                InstrumentServiceProvider.RemoveService(typeof(IContainerForm));
            }
        }

        [Fact]
        public void TheReadOnlyGridIgnoresMouseDown()
        {
            MouseDisabledDataGridView grid = new MouseDisabledDataGridView { ColumnCount = 1, RowCount = 3 };
            // Putting the grid on a sized form gives row 2 a display rectangle to aim the click
            // at, 2 pixels inside its corner.
            new Form { Size = new Size(300, 300) }.Controls.Add(grid);
            grid.CurrentCell = grid[0, 0];
            Rectangle cell = grid.GetCellDisplayRectangle(0, 2, false);

            GraphHost.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0));

            // The current cell stays on row 0 after the press, so the mouse down did not select
            // row 2.
            Assert.Equal(0, grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void EmiReadingsShareTheirUnitOrCarryTheirPrefixes()
        {
            Meters on = new Meters(new MeterOn { Value = true }, new MeterOn { Value = true }, new MeterOn { Value = false });
            Meters current = new Meters(Volts(0.0032), Volts(0.0011), Volts(1));
            Meters maximum = new Meters(Volts(0.0041), Volts(0.0021), Volts(1));

            // Both lit readings, 3.2 mV and 1.1 mV, share the milli prefix, so the numbers drop it
            // and the shared unit becomes "mV". The third meter is off, so its text is empty and
            // its value of 1 V has no effect on the unit.
            Assert.Equal(new[] { "3.20", "1.10", "" }, EmiGraphUtils.GetCurrPowerText(AntennaAmplitudeUnit.Volt, on, current, maximum));
            Assert.Equal("mV", EmiGraphUtils.GetUnitText(AntennaAmplitudeUnit.Volt, on, current, maximum));

            // With 3.2 mV and 1.1 µV the prefixes differ, so each number carries its own prefix
            // and the unit falls back to plain "V".
            Meters mixed = new Meters(Volts(0.0032), Volts(0.0000011), Volts(1));
            Assert.Equal(new[] { "3.20m", "1.10µ", "" }, EmiGraphUtils.GetCurrPowerText(AntennaAmplitudeUnit.Volt, on, mixed, maximum));
            Assert.Equal("V", EmiGraphUtils.GetUnitText(AntennaAmplitudeUnit.Volt, on, mixed, maximum));

            Meters all = new Meters(new MeterOn { Value = true }, new MeterOn { Value = true }, new MeterOn { Value = true });
            // All three meters are on. 1.1 V needs no prefix while the other two readings need
            // milli, so the readings do not share one unit and each keeps its prefix.
            Meters unprefixed = new Meters(Volts(0.0032), Volts(1.1), Volts(0.0075));
            Assert.Equal(new[] { "3.20m", "1.10", "7.50m" }, EmiGraphUtils.GetCurrPowerText(AntennaAmplitudeUnit.Volt, all, unprefixed, unprefixed));
            Assert.Equal("V", EmiGraphUtils.GetUnitText(AntennaAmplitudeUnit.Volt, all, unprefixed, unprefixed));
        }

        [Fact]
        public void TheStandAloneGridDrawsLinearAndLogarithmicXLines()
        {
            using (Bitmap bitmap = new Bitmap(220, 120))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Red))
            {
                GraphUtils.DrawGraticuleGrid(g, pen, 1, 1, 200, 100, 10, 10, 10, 1000, 0, 10, 10, true, false);
                for (int decade = 0; decade < 2; decade++)
                {
                    for (int j = 2; j < 10; j++)
                    {
                        int x = 10 + (int)Math.Round(decade * 100 + Math.Log10(j) * 100);
                        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x, 55).ToArgb());
                    }
                }
                // Fifteen pixels into the first decade lies between the lines for 1 and 2, so no
                // line may appear there.
                Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(10 + 15, 55).ToArgb());
            }
            using (Bitmap bitmap = new Bitmap(220, 120))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Red))
            {
                // Drawn linearly, the lines are 20 pixels apart, so lines appear at offsets 20 and
                // 180, and a horizontal line crosses the middle of the 100-pixel height.
                GraphUtils.DrawGraticuleGrid(g, pen, 1, 1, 200, 100, 10, 10, 10, 1000, 0, 10, 10, false, false);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10 + 20, 55).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10 + 180, 55).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10 + 50, 10 + 50).ToArgb());
            }
        }

        [Theory]
        [InlineData(2.5, 500, 2.75, new double[] { 3, 4, 5, 6, 7, 8, 9, 10, 20, 50, 90, 100, 200, 300, 400, 500 })]
        [InlineData(1, 150, 1.5, new double[] { 2, 9, 10, 20, 90, 100 })]
        [InlineData(2, 8, 2.5, new double[] { 3, 4, 5, 6, 7 })]
        public void TheStandAloneGridDrawsLogarithmicYLinesForTheYRange(double begin, double end, double between, double[] lines)
        {
            using (Bitmap bitmap = new Bitmap(220, 1000))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.Red))
            {
                GraphUtils.DrawGraticuleGrid(g, pen, 1, 1, 200, 300, 10, 350, 10, 1000, begin, end, 10, false, true);
                // Pixels per decade over the 300-pixel height. For begin 2 and end 8 this is
                // 300/log10(4) ≈ 498, so the line for 3 lands at round(650 − log10(1.5)·498) =
                // 562.
                double spacing = 300 / (Math.Log10(end) - Math.Log10(begin));
                foreach (double value in lines)
                {
                    int y = (int)Math.Round(350 + 300 - (Math.Log10(value) - Math.Log10(begin)) * spacing);
                    Assert.True(bitmap.GetPixel(15, y).ToArgb() == Color.Red.ToArgb(), "no line at " + value);
                }
                int betweenY = (int)Math.Round(350 + 300 - (Math.Log10(between) - Math.Log10(begin)) * spacing);
                Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(15, betweenY).ToArgb());
                // The grid occupies rows 350 to 650. Rows 0–348 and 652–999 must hold no red, so
                // no line is drawn outside the Y range.
                Assert.Equal(0, GraphHost.CountPixels(bitmap, new Rectangle(0, 0, 220, 349), Color.Red) + GraphHost.CountPixels(bitmap, new Rectangle(0, 652, 220, 348), Color.Red));
            }
        }

        [Fact]
        public void TheDecimationWindowCoversThePartOfTheTraceInView()
        {
            // The three calls cover a view that starts before the trace, one that reaches past its
            // end, and one that falls inside a trace with a half step. Each expects the point
            // count and start offset shown.
            GraphUtils.DecimationParameters before = GraphUtils.GetDecimationParameters(10, 1, 100, 0, 50);
            Assert.Equal(40, before.ActualNumPoints);
            Assert.Equal(0, before.DecimationOffset);

            GraphUtils.DecimationParameters overEnd = GraphUtils.GetDecimationParameters(0, 1, 100, 60, 100);
            Assert.Equal(40, overEnd.ActualNumPoints);
            Assert.Equal(60, overEnd.DecimationOffset);

            GraphUtils.DecimationParameters inside = GraphUtils.GetDecimationParameters(0, 0.5, 200, 20, 30);
            Assert.Equal(60, inside.ActualNumPoints);
            Assert.Equal(20, inside.DecimationOffset);
        }

        [Fact]
        public void PropertiesAreWrittenAsXml()
        {
            // The XML root is named after the annotation type, and the 2e6 bandwidth is written as
            // the integer text 2000000.
            string xml = GraphUtils.PropertiesToString(new CarrierInfoAnnotation(1e9, 0, 2e6, "1", "Carrier", "Set"));

            Assert.Contains("<CarrierInfoAnnotation>", xml);
            Assert.Contains("<CarrierBW>2000000</CarrierBW>", xml);
            Assert.Contains("Carrier</CarrierNameAnnot>", xml);
        }
    }
}
