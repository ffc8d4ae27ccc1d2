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

            // The theme is applied on every draw, so blocks added since the last theme change
            // get it too.
            ChangeColorTheme(themes);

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
            // Only the blocks already in the list are updated; blocks added later get the theme
            // at the next Draw.
            _themes = theme;
            foreach (var subblock in this)
            {
                subblock.ChangeColorTheme(_themes);
            }
        }
        #endregion
    }
}
