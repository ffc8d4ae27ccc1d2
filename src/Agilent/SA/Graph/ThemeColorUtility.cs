/*
 * Gives one lazily created shared instance access to the per-theme palettes. GetColorMetrics
 * forwards to CommonColorMetrics.GetInstance, where the caching lives.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Types;

namespace Agilent.SA.Graph
{
    public class ThemeColorUtility
    {
        static ThemeColorUtility _instance = null;

        public static ThemeColorUtility Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (_instance == null)
                {
                    _instance = new ThemeColorUtility();
                }

                return _instance;
            }
        }

        public CommonColorMetrics GetColorMetrics(Themes theme)
        {
            return CommonColorMetrics.GetInstance(theme);
        }

        #region Conversion
        /// <summary>
        /// Same mapping as ColorThemes.ConvertToType: Flat and FlatAlt give Flat, and unlisted
        /// values give ThreeD.
        /// </summary>
        public ColorThemes.Type ConvertToType(Themes theme)
        {
            switch (theme)
            {
                case Themes.Flat:
                case Themes.FlatAlt: return ColorThemes.Type.Flat;
                case Themes.ThreeDMono: return ColorThemes.Type.ThreeDM;
                case Themes.FlatMono: return ColorThemes.Type.FlatM;
                default: return ColorThemes.Type.ThreeD;
            }
        }
        #endregion
    }
}
