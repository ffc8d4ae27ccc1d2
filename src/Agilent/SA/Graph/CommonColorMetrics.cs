/*
 * Supplies one fixed color palette per Themes value and caches it. Because the constructor is
 * private, GetInstance is the only way in. The first request for a theme builds an instance from
 * the constructor's switch and stores it in a static dictionary, and later requests return that
 * same object. The color properties are fixed after construction. TraceColors and TraceDimColors
 * return the static arrays themselves, shared with every instance that uses them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Types;

namespace Agilent.SA.Graph
{
    public class CommonColorMetrics
    {     
        public Color BackColor { get; private set; }
        public Color ForeColor { get; private set; }
        public Color NormalAnnotColor { get; private set; }
        public Color SelectColor { get; private set; }
        public Color BarFailColor { get; private set; }
        public Color BarPassColor { get; private set; }
        public virtual Color EditColor { get; private set; }
        public virtual Color FailColor { get; private set; }
        public virtual Color MarginColor { get; private set; }
        public virtual Color PassColor { get; private set; }
        public virtual Color SkyBlueAnnotColor { get; private set; }
        public virtual Color DeepBlueAnnotColor { get; private set; }
        public Color ValueFailColor { get; private set; }
        public Color ValuePassColor { get; private set; }
        public virtual Color VioletAnnotColor { get; private set; }
        public Color YellowColor { get; private set; }

        public Color GraticuleCurrentColor { get; private set; }
        public Color GraticuleAnnotationColor { get; private set; }

        /// <summary>
        /// These five getters alias other colors of the same palette. For example, the live
        /// trace-mode color is NormalAnnotColor, so they change with it per theme.
        /// </summary>
        public Color DectectorBackPanelColor { get { return BackColor; } }
        public Color DectectorTraceModeLiveColor { get { return NormalAnnotColor; } }
        public Color DectectorTraceModeViewColor { get { return GraticuleAnnotationColor; } }
        public Color DetectorAutoColor { get { return SelectColor; } }
        public Color DetectorManuColor { get { return NormalAnnotColor; } }
        /// <summary>
        /// Unlike the aliases above, this is set per theme: White for Flat, FlatAlt and FlatMono,
        /// and Control.DefaultBackColor otherwise.
        /// </summary>
        public Color DetectorLabelBackgroundColor { get; private set; }

        /// <summary>
        /// These are assigned the static arrays below, not copies, so writing an element changes
        /// that palette for every instance and caller sharing it. Index i pairs with TraceDimColors
        /// index i.
        /// </summary>
        public Color[] TraceColors { get; private set; }
        public Color[] TraceDimColors { get; private set; }

        #region Color properties

        /// <summary>
        /// These hold the same values as the instance tables in ColorThemes, but the two sets are
        /// separate, so editing one leaves the other unchanged.
        /// </summary>
        private static Color[] m_trace3D = { Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 127), Color.FromArgb(255, 0, 95), Color.FromArgb(95, 0, 255) };
        private static Color[] m_trace3DDim = { Color.FromArgb(165, 165, 0), Color.FromArgb(0, 165, 165), Color.FromArgb(165, 0, 165), Color.FromArgb(0, 165, 83), Color.FromArgb(165, 0, 62), Color.FromArgb(62, 0, 165) };

        private static Color[] m_traceFlat = { Color.FromArgb(255, 162, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 127), Color.FromArgb(255, 0, 95), Color.FromArgb(95, 0, 255) };
        private static Color[] m_traceFlatDim = { Color.FromArgb(165, 105, 0), Color.FromArgb(0, 165, 165), Color.FromArgb(165, 0, 165), Color.FromArgb(0, 165, 83), Color.FromArgb(165, 0, 62), Color.FromArgb(62, 0, 165) };

        private static Color[] m_trace3DM = { Color.FromArgb(248, 248, 248), Color.FromArgb(229, 229, 229), Color.FromArgb(145, 145, 145), Color.FromArgb(222, 222, 222), Color.FromArgb(131, 131, 131), Color.FromArgb(83, 83, 83) };
        private static Color[] m_trace3DMDim = { Color.FromArgb(161, 161, 161), Color.FromArgb(148, 148, 148), Color.FromArgb(93, 93, 93), Color.FromArgb(144, 144, 144), Color.FromArgb(84, 84, 84), Color.FromArgb(51, 51, 51) };

        /// <summary>
        /// One entry each, unlike the six of the other palettes; callers indexing past 0 must fall
        /// back to entry 0, as ColorThemes.UpdateTraceColors does.
        /// </summary>
        private static Color[] m_traceFlatM = { Color.Black };
        private static Color[] m_traceFlatMDim = { Color.Black };

        /// <summary>
        /// Keyed by the requested Themes value. Flat and FlatAlt therefore get separate but equal
        /// instances, and an unlisted value gets its own ThreeD-colored entry.
        /// </summary>
        private static Dictionary<Themes, CommonColorMetrics> _metricsDictionary = new Dictionary<Themes, CommonColorMetrics>();
        #endregion Color properties

        public static CommonColorMetrics GetInstance(Themes theme)
        {
            // The first request for a theme builds and stores the instance; every later request
            // skips this and reads the stored one.
            if (!_metricsDictionary.ContainsKey(theme))
            {
                _metricsDictionary.Add(theme, new CommonColorMetrics(theme));
            }

            return _metricsDictionary[theme];
        }

        /// <summary>
        /// Private, so instances come only from GetInstance, one per distinct Themes key.
        /// </summary>
        private CommonColorMetrics(Themes theme) {
            switch (theme) {
				// Light palette: white background with black annotation text. FlatAlt shares it
				// but gets its own cached instance.
				case Themes.Flat:
				case Themes.FlatAlt:
					{
                        BackColor = Color.White;
                        SelectColor = Color.FromArgb(0, 255, 0);
                        NormalAnnotColor = Color.Black;
                        PassColor = Color.FromArgb(0, 255, 0);
                        FailColor = Color.FromArgb(255, 0, 0);
                        EditColor = Color.FromArgb(0, 0, 255);
                        // FromArgb(128, color) keeps the color's RGB with alpha 128, so the bar
                        // colors are half-transparent red and blue.
                        BarFailColor = Color.FromArgb(128, Color.Red);
                        BarPassColor = Color.FromArgb(128, Color.Blue);
                        ValueFailColor = Color.Red;
                        ValuePassColor = Color.Black;
                        MarginColor = Color.FromArgb(255, 160, 0);
                        VioletAnnotColor = Color.FromArgb(255, 0, 255);
                        SkyBlueAnnotColor = Color.FromArgb(0, 255, 255);
                        DeepBlueAnnotColor = Color.FromArgb(36, 131, 225);
                        // YellowColor equals entry 0 of the palette's trace table in every branch:
                        // (255,162,0) here, (255,255,0) in the default, (248,248,248) for
                        // ThreeDMono, and black for FlatMono.
                        YellowColor = Color.FromArgb(255, 162, 0);
                        GraticuleAnnotationColor = Color.Gray;
                        GraticuleCurrentColor = Color.Gray;
                        DetectorLabelBackgroundColor = Color.White;

                        TraceColors = m_traceFlat;
                        TraceDimColors = m_traceFlatDim;
                        break;
					}
				case Themes.FlatMono:
					{
                        // Everything is black on white, and the detector label background is white
                        // too.
                        BackColor = Color.White;
                        SelectColor = Color.Black;
                        NormalAnnotColor = Color.Black;
                        PassColor = Color.Black;
                        FailColor = Color.Black;
                        EditColor = Color.Black;
                        BarFailColor = Color.Black;
                        BarPassColor = Color.Black;
                        ValueFailColor = Color.Black;
                        ValuePassColor = Color.Black;
                        MarginColor = Color.Black;
                        VioletAnnotColor = Color.Black;
                        SkyBlueAnnotColor = Color.Black;
                        DeepBlueAnnotColor = Color.Black;
                        YellowColor = Color.Black;
                        GraticuleAnnotationColor = Color.Black;
                        GraticuleCurrentColor = Color.Black;
                        DetectorLabelBackgroundColor = Color.White;

                        TraceColors = m_traceFlatM;
                        TraceDimColors = m_traceFlatMDim;
                        break;
					}
				case Themes.ThreeDMono:
					{
                        // Grey-scale form of the dark palette: black background, white
                        // annotations, and greys for select, pass, fail, edit and margin.
                        BackColor = Color.Black;
                        SelectColor = Color.FromArgb(221, 221, 221);
                        NormalAnnotColor = Color.White;
                        PassColor = Color.FromArgb(221, 221, 221);
                        FailColor = Color.FromArgb(129, 129, 129);
                        EditColor = Color.FromArgb(70, 70, 70);
                        BarFailColor = Color.Gray;
                        BarPassColor = Color.Gray;
                        ValueFailColor = Color.Black;
                        ValuePassColor = Color.Black;
                        MarginColor = Color.FromArgb(203, 203, 203);
                        VioletAnnotColor = Color.White;
                        SkyBlueAnnotColor = Color.White;
                        DeepBlueAnnotColor = Color.White;
                        YellowColor = Color.FromArgb(248, 248, 248);
                        GraticuleAnnotationColor = Color.Gray;
                        GraticuleCurrentColor = Color.Gray;
                        // Control.DefaultBackColor is the system's default control color rather
                        // than a fixed RGB value.
                        DetectorLabelBackgroundColor = Control.DefaultBackColor;
                        TraceColors = m_trace3DM;
                        TraceDimColors = m_trace3DMDim;
                        break;
					}
				// Covers ThreeD and any Themes value not listed above. It is the dark palette,
				// with the same pass, fail, edit, margin and bar colors as Flat but white text and
				// value-pass color.
				default :
					{
                        BackColor = Color.Black;
                        SelectColor = Color.FromArgb(0, 255, 0);
                        NormalAnnotColor = Color.White;
                        PassColor = Color.FromArgb(0, 255, 0);
                        FailColor = Color.FromArgb(255, 0, 0);
                        EditColor = Color.FromArgb(0, 0, 255);
                        BarFailColor = Color.FromArgb(128, Color.Red);
                        BarPassColor = Color.FromArgb(128, Color.Blue);
                        ValueFailColor = Color.Red;
                        ValuePassColor = Color.White;
                        MarginColor = Color.FromArgb(255, 160, 0);
                        VioletAnnotColor = Color.FromArgb(255, 0, 255);
                        SkyBlueAnnotColor = Color.FromArgb(0, 255, 255);
                        DeepBlueAnnotColor = Color.FromArgb(36, 131, 225);
                        YellowColor = Color.FromArgb(255, 255, 0);
                        GraticuleAnnotationColor = Color.Gray;
                        GraticuleCurrentColor = Color.Gray;
                        DetectorLabelBackgroundColor = Control.DefaultBackColor;

                        TraceColors = m_trace3D;
                        TraceDimColors = m_trace3DDim;
                        break;
					}			
			}
        }
    }
}
