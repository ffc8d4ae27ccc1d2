/*
 * Converts segment, symbol and general color arrays between System.Drawing, WPF media and the
 * library's own Color type, using a separate lazily created ColorArrayConverter for each kind
 * (m_colors, m_segColors, m_symColors). Setters load the given array into the matching converter
 * and assign it to m_drawEngineType. Getters first reload the converter from m_drawEngineType and
 * then cast it to the requested array type. Because each converter is reused, every call
 * overwrites what the previous call loaded into it.
 */
using Xsa.Presentation.BaseColor;
using System.Windows;
using Color = System.Drawing.Color;

namespace Xsa.Presentation.DrawEngineBase
{
    using System.Windows;
    using Xsa.Presentation.BaseColor;
    using Color = System.Drawing.Color;

    public partial class Draw
    {
        /// <summary>
        /// The result reflects m_drawEngineType.Color at the moment of the call, since the
        /// converter is refilled from it each time.
        /// </summary>
        public void GetColor(out Xsa.Presentation.BaseColor.Color[] outputColor)
        {
            // The converter is built on first use and refilled afterwards, so repeated calls avoid
            // allocating a new one.
            if (m_colors == null)
            {
                m_colors = new ColorArrayConverter(m_drawEngineType.Color);
            }
            else
            {
                m_colors.SetColors(m_drawEngineType.Color);
            }
            // This cast needs an explicit conversion on ColorArrayConverter that yields this
            // element type.
            outputColor = (Xsa.Presentation.BaseColor.Color[])m_colors;
        }

        /// <summary>
        /// All three overloads refill the shared m_segColors converter from the input and then
        /// assign it to m_drawEngineType.SegColors; they differ only in the source color type.
        /// </summary>
        public void SetSegColors(Color[] inputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_segColors.SetColors(inputColor);
            }
            m_drawEngineType.SegColors = m_segColors;
        }

        public void SetSegColors(System.Windows.Media.Color[] inputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_segColors.SetColors(inputColor);
            }
            m_drawEngineType.SegColors = m_segColors;
        }

        public void SetSegColors(Xsa.Presentation.BaseColor.Color[] inputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_segColors.SetColors(inputColor);
            }
            m_drawEngineType.SegColors = m_segColors;
        }

        /// <summary>
        /// Getters reload m_segColors from m_drawEngineType.SegColors before casting, so changes
        /// made on the engine type after the last SetSegColors call are still returned.
        /// </summary>
        public void GetSegColors(out Color[] outputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(m_drawEngineType.SegColors);
            }
            else
            {
                m_segColors.SetColors(m_drawEngineType.SegColors);
            }
            outputColor = (Color[])m_segColors;
        }

        public void GetSegColors(out System.Windows.Media.Color[] outputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(m_drawEngineType.SegColors);
            }
            else
            {
                m_segColors.SetColors(m_drawEngineType.SegColors);
            }
            outputColor = (System.Windows.Media.Color[])m_segColors;
        }

        public void GetSegColors(out Xsa.Presentation.BaseColor.Color[] outputColor)
        {
            if (m_segColors == null)
            {
                m_segColors = new ColorArrayConverter(m_drawEngineType.SegColors);
            }
            else
            {
                m_segColors.SetColors(m_drawEngineType.SegColors);
            }
            outputColor = (Xsa.Presentation.BaseColor.Color[])m_segColors;
        }

        /// <summary>
        /// Symbol colors use their own converter, m_symColors, so setting symbols never alters the
        /// segment colors held in m_segColors.
        /// </summary>
        public void SetSymColors(Color[] inputColor)
        {
            if (m_symColors == null)
            {
                m_symColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_symColors.SetColors(inputColor);
            }
            m_drawEngineType.SymColors = m_symColors;
        }

        public void SetSymColors(System.Windows.Media.Color[] inputColor)
        {
            if (m_symColors == null)
            {
                m_symColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_symColors.SetColors(inputColor);
            }
            m_drawEngineType.SymColors = m_symColors;
        }

        public void SetSymColors(Xsa.Presentation.BaseColor.Color[] inputColor)
        {
            if (m_symColors == null)
            {
                m_symColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_symColors.SetColors(inputColor);
            }
            m_drawEngineType.SymColors = m_symColors;
        }
    }
}
