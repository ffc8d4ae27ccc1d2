using System.Drawing;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Handles determination of the colors used in CommonBarGraph. 
    /// </summary>
    public class CommonBarGraphColors
    {
        Color m_DefaultColor = Color.Blue;
        Color m_BarColor = Color.FromArgb(128, Color.Blue);// Consistent with building a CommonBarGraph with a default constructor.
        Color m_BarTextColor = Color.FromArgb(128, Color.Aquamarine);// Default is consistent with building a CommonBarGraph with a default constructor.
        Color m_LineColor = Color.White;
        /// <summary>
        /// Holds the enum's default until Theme is set. The constructor does not run
        /// UpdateColorTheme, so its colors stay until Theme or DefaultColor is assigned.
        /// </summary>
        ColorThemes.Type m_Theme;

        /// <summary>
        /// Construction the color theme based info CommonBarGraph
        /// </summary>
        /// <param name="color">the default color for a line.</param>
        public CommonBarGraphColors(Color color)
        {
            m_DefaultColor = color;
            // Alpha 55 of 255, about 22 percent opaque, so the trace stays visible under the bar.
            m_BarColor = Color.FromArgb(55, m_DefaultColor); // Mimic of StripChart's m_Color2color
            m_LineColor = m_DefaultColor;

            m_BarTextColor = Color.White;
        }

        /// <summary>
        /// Updates the bar, line and text colors based on the selected theme. This is to support the markers and limits.
        /// </summary>
        public void UpdateColorTheme()
        {
            // The M themes ignore DefaultColor and use gray. Text is white on the 3D themes and
            // black on the flat ones.
            switch (m_Theme)
            {
                case ColorThemes.Type.ThreeDM:
                    m_BarColor = Color.FromArgb(70, Color.Gray);
                    m_LineColor = Color.Gray;
                    m_BarTextColor = Color.White;
                    break;
                case ColorThemes.Type.Flat:
                    m_BarColor = Color.FromArgb(55, m_DefaultColor);
                    m_LineColor = m_DefaultColor;
                    m_BarTextColor = Color.Black;
                    break;
                case ColorThemes.Type.FlatM:
                    m_BarColor = Color.FromArgb(70, Color.Gray);
                    m_LineColor = Color.Gray;
                    m_BarTextColor = Color.Black;
                    break;
                case ColorThemes.Type.ThreeD:
                // Any theme not listed gets the ThreeD colors.
                default:
                    m_BarColor = Color.FromArgb(55, m_DefaultColor);
                    m_LineColor = m_DefaultColor;
                    m_BarTextColor = Color.White;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets the theme for the color
        /// </summary>
        public ColorThemes.Type Theme
        {
            get { return m_Theme; }
            // Recomputes all three colors, replacing whatever was set before.
            set { m_Theme = value; UpdateColorTheme(); }
        }

        /// <summary>
        /// Gets or sets the bar unmodified color
        /// </summary>
        public Color DefaultColor
        {
            get { return m_DefaultColor; }
            // Under ThreeDM and FlatM this has no visible effect, because those themes use gray.
            set { m_DefaultColor = value; UpdateColorTheme(); }
        }

        /// <summary>
        /// Gets the bar color
        /// </summary>
        public Color BarColor { get { return m_BarColor; } }

        /// <summary>
        /// Gets the line color
        /// </summary>
        public Color LineColor { get { return m_LineColor; } }

        /// <summary>
        /// Gets the bar text color
        /// </summary>
        public Color BarTextColor { get { return m_BarTextColor; } }

    }
}
