using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum
{
    public class SubBlockInfoCollection : List<SubBlockAnnotation>
    {
        /// <summary>
        /// The theme last applied to the items; Draw does not read it.
        /// </summary>
        private ColorThemes _themes;
        /// <summary>
        /// Set only on the first visible Draw, so the theme passed to Draw is applied once and
        /// later changes must come through ChangeColorTheme.
        /// </summary>
        private ColorThemes _initThemes;

        #region public Properties
        //Visible the SubBlockAnnotation
        public bool Visible { get; set; }
        #endregion

        /// <summary>
        /// SubBlockInfo Constructor
        /// </summary>
        public SubBlockInfoCollection()
        {
            Visible = false;
        }

        #region Public Functions
        /// <summary>
        /// Draws the SubBlockAnnotations
        /// </summary>
        internal void Draw(Graphics g, CoordMap map, Color c, ColorThemes themes)
        {
            if (!Visible)
            {
                return;
            }

            //Initialize the theme
            if (_initThemes == null)
            {
                // Applies the theme before the null test changes, so blocks added before the first
                // draw get the right colour.
                ChangeColorTheme(themes);
                _initThemes = themes;
            }

            foreach (var subblockname in this)
            {
                subblockname.Draw(g, map, c);
            }
        }

        /// <summary>
        /// Changes the color scheme
        /// </summary>
        public void ChangeColorTheme(ColorThemes theme)
        {
            // Only the blocks already in the list are updated; blocks added later keep their
            // constructor colour until the next call.
            _themes = theme;
            foreach (var subblock in this)
            {
                subblock.ChangeColorTheme(_themes);
            }
        }
        #endregion
    }
}
