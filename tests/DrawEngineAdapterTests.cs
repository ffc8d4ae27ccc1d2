/*
 * Drives the WinForms draw engine through the generic IGTCDrawEngine adapter. The tests check that
 * scale, colour, data, type-array and map settings reach the engine in its own form. They also
 * check that the engine's overlay stages call back through the adapter in paint order, and that
 * colours and line types convert between the WinForms and WPF sides. RecordingAdapter logs each
 * overlay stage it is called for, and Paint renders the bare engine control into a bitmap, so
 * pixel checks need no graph host.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Xsa.Presentation.BaseColor;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;
using Xsa.Presentation.DrawEngineBase;
using Xunit;
using Engine = Agilent.SA.Graph.DrawEngine;
using WpfEngine = Agilent.SA.Graph.DrawEngine.Wpf;

namespace Graph.Tests
{
    /// <summary>G16: the generic engine interface over the WinForms engine; P6: the colour bridge.</summary>
    public class DrawEngineAdapterTests
    {
        /// <summary>
        /// Each override appends a stage name, with the trace index for per-trace stages, so a test
        /// can compare the order of the calls.
        /// </summary>
        private class RecordingAdapter : GTCDrawEngineAdapter
        {
            public readonly List<string> Stages = new List<string>();

            public RecordingAdapter(GTCDrawEngineWinform engine) : base(engine, true)
            {
                // Called in the constructor, so that the stages of the very first paint are
                // recorded.
                ConnectEvents();
            }

            protected override void OnDrawAfterBackground(Engine.DrawTraceEventArgs e) { Stages.Add("background"); }
            protected override void OnDrawBeforeDataTrace(Engine.DrawTraceEventArgs e) { Stages.Add("before " + e.Index); }
            protected override void OnDrawAfterDataTrace(Engine.DrawTraceEventArgs e) { Stages.Add("after " + e.Index); }
            protected override void OnDrawAfterData(Engine.DrawTraceEventArgs e) { Stages.Add("data"); }
            protected override void OnDrawCustomMarker(Engine.DrawTraceEventArgs e) { Stages.Add("markers"); }
        }

        /// <summary>
        /// Renders any control at its own size into a new bitmap, which the caller must dispose.
        /// </summary>
        private static Bitmap Paint(Control engine)
        {
            Bitmap bitmap = new Bitmap(engine.Width, engine.Height);
            engine.DrawToBitmap(bitmap, new Rectangle(0, 0, engine.Width, engine.Height));
            return bitmap;
        }

        [Fact]
        public void SettingsReachTheEngineAndATraceIsPaintedWhereTheScalePutsItInItsColour()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform { Width = 200, Height = 100 };
            IGTCDrawEngine adapter = new RecordingAdapter(engine);
            adapter.AnnXColor = Color.Salmon;
            adapter.CGrid.BackColor = Color.Black;
            // The scale puts X from 0 to 10 across the 200-pixel width and Y from 0 to 4 across
            // the 100-pixel height.
            adapter.CScale.XDataMin = 0;
            adapter.CScale.XDataMax = 10;
            adapter.CScale.YMin = 0;
            adapter.CScale.YMax = 4;
            adapter.CDraw.SetColor(new[] { Color.Red });
            // Three points at x 0, 5 and 10, each at level 1; with the scale above, x=5 falls on
            // column 100 and level 1 lies a quarter up from the bottom, at row 75.
            adapter.CData[0].XFirst = 0;
            adapter.CData[0].XDelta = 5;
            adapter.CData[0].DataSet(new float[] { 1, 1, 1 }, false, false, 3, 0);

            Assert.Equal(Color.Salmon.ToArgb(), engine.AnnXColor.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), engine.CDraw.Color[0].ToArgb());
            using (Bitmap bitmap = Paint(engine))
            {
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 75).ToArgb());
                // Pixel (105, 25) is at level 3, above the trace, where only the black grid
                // background may show.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(105, 25).ToArgb());
            }
            // The collection-level DataSet with doubles fills trace 0, which the engine exposes as
            // DataAsSet.
            adapter.CData.DataSet(new double[] { 3, 3 }, false, false, 2, 0);
            Assert.Equal(new double[] { 3, 3 }, engine.CData[0].DataAsSet);
        }

        [Fact]
        public void TheOverlayStagesAreReachedInPaintOrder()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform { Width = 50, Height = 50 };
            RecordingAdapter adapter = new RecordingAdapter(engine);
            // Two traces give two before/after pairs, and IsCustom enables the custom-marker
            // stage, which comes last.
            adapter.CData.Count = 2;
            adapter.CMarkers.IsCustom = true;

            Paint(engine).Dispose();

            Assert.Equal(new[] { "background", "before 0", "after 0", "before 1", "after 1", "data", "markers" }, adapter.Stages);
        }

        [Fact]
        public void TheGridRectangleFollowsTheTextPerimeterAndTheSize()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform { Width = 200, Height = 100 };
            IGTCDrawEngine adapter = new RecordingAdapter(engine);
            // Perimeter 20, 10, 5, 15, then a resize to 300 wide: the expected rectangle is x=20,
            // y=10, width 300-20-5 = 275 and height 100-10-15 = 75, so the grid follows the new
            // size.
            adapter.CAnnotation.TextPerimeter = new Engine.Perimeter(20, 10, 5, 15, Engine.PerimeterUnit.Percentage);
            engine.Width = 300;

            int x, y, width, height;
            adapter.CGrid.GridRectangle.GetX(out x);
            adapter.CGrid.GridRectangle.GetY(out y);
            adapter.CGrid.GridRectangle.GetWidth(out width);
            adapter.CGrid.GridRectangle.GetHeight(out height);
            Assert.Equal(new[] { 20, 10, 275, 75 }, new[] { x, y, width, height });
        }

        [Fact]
        public void TheTestAdapterBuildsOverAWinFormsEngine()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform();
            // Building TestAdapter is expected to set the engine's X annotation colour to salmon
            // and its border style to OneColor.
            new TestAdapter(engine);
            Assert.Equal(Color.Salmon.ToArgb(), engine.AnnXColor.ToArgb());
            Assert.Equal(Engine.BorderType.OneColor, engine.BorderStyle);
        }

        [Fact]
        public void MarginColoursAreReadBackAsMarginColours()
        {
            IGTCDrawEngine adapter = new RecordingAdapter(new GTCDrawEngineWinform());
            adapter.CDraw.SetColor(new[] { Color.Red });
            // The margin colours are set after the trace colours; reading MgnColor must return
            // blue, not the red of the trace table.
            adapter.CDraw.SetMgnColors(new[] { Color.Blue });

            Assert.Equal(Color.Blue.ToArgb(), ((Color)adapter.CDraw.MgnColor[0]).ToArgb());
        }

        [Fact]
        public void TheMapKeepsItsUserColoursApartFromItsColourTable()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform();
            IGTCDrawEngine adapter = new RecordingAdapter(engine);
            // UserColors and Colors are two separate tables on the map.
            engine.CMap.UserColors = new[] { Color.Red };
            engine.CMap.Colors = new[] { Color.Blue };

            Assert.Equal(Color.Blue.ToArgb(), ((Color)adapter.CMap.Colors[0]).ToArgb());
            // SetColors through the adapter replaces only the colour table, so the user colours
            // stay red.
            adapter.CMap.SetColors(new[] { Color.Lime });

            Assert.Equal(Color.Red.ToArgb(), engine.CMap.UserColors[0].ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), engine.CMap.Colors[0].ToArgb());
        }

        [Fact]
        public void TypeArraysReachTheEngineInItsFormAndNullClearsThem()
        {
            GTCDrawEngineWinform engine = new GTCDrawEngineWinform();
            IGTCDrawEngine adapter = new RecordingAdapter(engine);

            // The adapter takes the generic type arrays and stores them as the engine's own enum
            // values.
            adapter.CDraw.SetGraphType(new GraphDrawType[] { Engine.GraphDrawType.BarsOpt });
            adapter.CDraw.SetLineType(new LineType[] { Engine.LineType.Dot });
            adapter.CDraw.SetSymTypes(new SymbolDrawType[] { Engine.SymbolDrawType.Symbol });
            Assert.Equal(new[] { Engine.GraphDrawType.BarsOpt }, engine.CDraw.GraphType);
            Assert.Equal(new[] { Engine.LineType.Dot }, engine.CDraw.LineTypes);
            Assert.Equal(new[] { Engine.SymbolDrawType.Symbol }, engine.CDraw.SymTypes);

            // Null is stored as an empty array, not as null.
            adapter.CDraw.SetGraphType((Engine.GraphDrawType[])null);
            adapter.CDraw.SetLineType((Engine.LineType[])null);
            adapter.CDraw.SetSymTypes((Engine.SymbolDrawType[])null);
            Assert.Empty(engine.CDraw.GraphType);
            Assert.Empty(engine.CDraw.LineTypes);
            Assert.Empty(engine.CDraw.SymTypes);
        }

        [Fact]
        public void ColoursKeepTheirChannelsAcrossBothToolkits()
        {
            // The implicit conversions from System.Drawing.Color to the bridge colour and on to
            // the WPF media colour keep alpha, red, green and blue unchanged.
            Xsa.Presentation.BaseColor.Color bridged = Color.FromArgb(10, 20, 30, 40);
            System.Windows.Media.Color media = bridged;
            Assert.Equal(new byte[] { 10, 20, 30, 40 }, new[] { media.A, media.R, media.G, media.B });
            Assert.Equal(Color.FromArgb(10, 20, 30, 40), (Color)new Xsa.Presentation.BaseColor.Color(media));

            // ColorArrayConverter converts whole arrays, and a null array converts to null.
            System.Windows.Media.Color[] mediaArray = new ColorArrayConverter(new[] { Color.Lime });
            Assert.Equal(255, mediaArray[0].G);
            Color[] none = new ColorArrayConverter((Color[])null);
            Assert.Null(none);
        }

        [Fact]
        public void LineTypesConvertBetweenTheEnginesByNumber()
        {
            // Line types cross between the WinForms and WPF enums by numeric value, in both
            // directions.
            LineType lineType = Engine.LineType.Dot;
            WpfEngine.LineType wpf = lineType;
            Assert.Equal((int)Engine.LineType.Dot, (int)wpf);

            LineType back = WpfEngine.LineType.Dash;
            Engine.LineType winforms = back;
            Assert.Equal(Engine.LineType.Dash, winforms);
        }
    }
}
