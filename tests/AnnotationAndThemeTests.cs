/*
 * Checks that carrier and sub-block annotations appear only where their bands put them, and that a
 * colour theme reaches the graph, its traces, markers, lines, engine colour tables and bar-graph
 * colours. Annotation tests paint a 1 to 2 GHz GraphHost spectrum before and after an annotation
 * shows. They compare the two bitmaps only in narrow columns placed by the graph's own
 * frequency-to-pixel mapping. Theme tests take their expected colours from the shared
 * ThemeColorUtility metrics, so they follow whatever each scheme defines.
 */
using System.Drawing;
using System.Linq;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Xunit;

namespace Graph.Tests
{
    /// <summary>G7 carrier and sub-block annotations, G8 colour themes.</summary>
    public class AnnotationAndThemeTests
    {
        /// <summary>
        /// Builds a 7-pixel-wide strip centred on the frequency's x pixel (x-3 to x+3), starting at
        /// the grid's vertical middle and running down a third of its height; with a 300-pixel grid
        /// it covers rows Top+150 to Top+250. Only this strip is compared, so changes elsewhere in
        /// the picture do not count.
        /// </summary>
        private static Rectangle Column(SpectralGraph graph, double frequency)
        {
            Rectangle grid = graph.Graticule.DrawArea;
            int x = graph.Coordinate.XTransform(frequency);
            return new Rectangle(x - 3, grid.Top + grid.Height / 2, 7, grid.Height / 3);
        }

        [Fact]
        public void ACarrierIsBracketedAtItsBandEdges()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.CarrierInfos.Add(new CarrierInfoAnnotation(1.5e9, 1e8, 2e8, "1", "Carrier", "Set"));
            // A second carrier at the same centre with zero values; the checks below still expect
            // the 1.6 GHz column to stay unchanged.
            graph.CarrierInfos.Add(new CarrierInfoAnnotation(1.5e9, 0, 0, "2", "Empty", "Set"));
            using (Bitmap before = GraphHost.Paint(graph))
            {
                // The before image is painted with the collection hidden, so any pixel that
                // differs afterwards comes from the annotations.
                graph.CarrierInfos.Visible = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    // Changes are expected at 1.5 GHz and 1.7 GHz, the edges of the first
                    // carrier's band, while the 1.6 GHz column between them must stay untouched:
                    // the band is bracketed, not filled.
                    Assert.True(GraphHost.ChangedPixels(before, after, Column(graph, 1.5e9)) > 20);
                    Assert.True(GraphHost.ChangedPixels(before, after, Column(graph, 1.7e9)) > 20);
                    Assert.Equal(0, GraphHost.ChangedPixels(before, after, Column(graph, 1.6e9)));
                }
            }
        }

        [Fact]
        public void ASubBlockIsShadedAcrossItsBandInTheThreeDTheme()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.SubBlockInfoCollection.Add(new SubBlockAnnotation(1.7e9, 1e8, "Block"));
            // Applies the graph's current theme to the collection before painting; in the default
            // ThreeD theme the band is shaded.
            graph.SubBlockInfoCollection.ChangeColorTheme(graph.Themes);
            using (Bitmap before = GraphHost.Paint(graph))
            {
                graph.SubBlockInfoCollection.Visible = true;
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    // Shading fills the band around its 1.7 GHz centre, so more than 50 pixels
                    // change there, while a column at 1.3 GHz, outside the band, stays the same.
                    Assert.True(GraphHost.ChangedPixels(before, after, Column(graph, 1.7e9)) > 50);
                    Assert.Equal(0, GraphHost.ChangedPixels(before, after, Column(graph, 1.3e9)));
                }
            }
        }

        [Fact]
        public void ASubBlockAddedAfterTheFirstDrawIsOutlinedInTheFlatTheme()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            graph.Themes.CurrentValue = ColorThemes.Type.Flat;
            graph.SubBlockInfoCollection.Visible = true;
            graph.SubBlockInfoCollection.Add(new SubBlockAnnotation(1.7e9, 1e8, "Block"));
            // Paints once with a block present and then clears it, so the before image holds no
            // block and the block added next arrives after the first draw.
            GraphHost.Layout(graph);
            graph.SubBlockInfoCollection.Clear();
            using (Bitmap before = GraphHost.Paint(graph))
            {
                graph.SubBlockInfoCollection.Add(new SubBlockAnnotation(1.7e9, 1e8, "Block"));
                using (Bitmap after = GraphHost.Paint(graph))
                {
                    // In the Flat theme the block is outlined, not filled: its 1.7 GHz centre
                    // stays unchanged while the 1.65 GHz column, 50 MHz below the centre, changes.
                    Assert.Equal(0, GraphHost.ChangedPixels(before, after, Column(graph, 1.7e9)));
                    Assert.True(GraphHost.ChangedPixels(before, after, Column(graph, 1.65e9)) > 20);
                }
            }
        }

        [Fact]
        public void AThemeRecoloursTheGraphItsTracesMarkersAndLines()
        {
            SpectralGraph graph = GraphHost.Spectrum();
            bool told = false;
            graph.Themes.ThemeChanged += (s, e) => told = true;
            // Six empty colours in each engine table; the theme change must replace all six.
            graph.CDraw.SetAltColors(new Color[6]);
            graph.CDraw.SetMgnColors(new Color[6]);

            // Switching the theme must raise ThemeChanged and recolour everything checked below.
            graph.Themes.CurrentValue = ColorThemes.Type.Flat;

            CommonColorMetrics flat = ThemeColorUtility.Instance.GetColorMetrics(Themes.Flat);
            Assert.True(told);
            Assert.Equal(Color.White.ToArgb(), ((Color)graph.BackColor).ToArgb());
            Assert.Equal(flat.TraceColors[0], graph.Traces[0].NormalColor);
            // The dim trace colour scales the normal green by 165/255 and rounds: a green of 255
            // gives 165, one of 128 gives round(82.82) = 83.
            int dimGreen = (int)System.Math.Round(flat.TraceColors[0].G * 165 / 255.0);
            Assert.Equal(dimGreen, flat.TraceDimColors[0].G);
            // In view mode the trace is shown in its dim colour, so CurrentColor then carries the
            // dimmed green.
            graph.Traces[0].ViewMode = true;
            Assert.Equal(dimGreen, graph.Traces[0].CurrentColor.G);
            Assert.Equal(flat.SelectColor, graph.Markers[0].SymbolColor);
            Assert.Equal(flat.SelectColor, graph.HDisplayLines[0].LineColor);
            // The cast to DrawEngineCtl reaches the WinForms engine's CDraw, whose fail and margin
            // tables the theme must have filled.
            Agilent.SA.Graph.DrawEngine.Draw engine = ((Agilent.SA.Graph.DrawEngine.DrawEngineCtl)graph).CDraw;
            Assert.Equal(Enumerable.Repeat(flat.FailColor.ToArgb(), 6), engine.AltColor.Select(c => c.ToArgb()));
            Assert.Equal(Enumerable.Repeat(flat.MarginColor.ToArgb(), 6), engine.MgnColor.Select(c => c.ToArgb()));
            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                // A pixel two columns in from the left edge, at mid-height, must show the Flat
                // theme's white background once painted.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(2, GraphHost.Height / 2).ToArgb());
            }
        }

        [Fact]
        public void ThemesMapToTheirColourSchemes()
        {
            // ThreeDM maps to its own scheme type, while FlatAlt falls back to Flat and Dark to
            // ThreeD.
            Assert.Equal(ColorThemes.Type.ThreeDM, ThemeColorUtility.Instance.ConvertToType(Themes.ThreeDM));
            Assert.Equal(ColorThemes.Type.Flat, ThemeColorUtility.Instance.ConvertToType(Themes.FlatAlt));
            Assert.Equal(ColorThemes.Type.ThreeD, ThemeColorUtility.Instance.ConvertToType(Themes.Dark));
            // The metrics are cached: asking twice for the same theme returns the same object.
            Assert.Same(ThemeColorUtility.Instance.GetColorMetrics(Themes.FlatMono), ThemeColorUtility.Instance.GetColorMetrics(Themes.FlatMono));
            Assert.Equal(Color.Black, ThemeColorUtility.Instance.GetColorMetrics(Themes.FlatMono).FailColor);
        }

        [Fact]
        public void BarGraphColoursFollowTheTheme()
        {
            // The bar colour is the given colour with its alpha set to 55.
            CommonBarGraphColors colors = new CommonBarGraphColors(Color.Red);
            Assert.Equal(Color.FromArgb(55, Color.Red), colors.BarColor);

            // In FlatM the line is grey and the bar text black.
            colors.Theme = ColorThemes.Type.FlatM;
            Assert.Equal(Color.Gray, colors.LineColor);
            Assert.Equal(Color.Black, colors.BarTextColor);

            colors.Theme = ColorThemes.Type.Flat;
            // In Flat the line colour follows DefaultColor.
            colors.DefaultColor = Color.Blue;
            Assert.Equal(Color.Blue, colors.LineColor);
        }
    }
}
