/*
 * Wraps a WPF media colour so that colours pass between WPF and System.Drawing APIs without
 * explicit conversion. Color stores only the media colour. It rebuilds a drawing colour from the
 * four ARGB bytes on each request, so both directions copy A, R, G and B unchanged. Implicit
 * operators let a Color stand in for either type and be built from either. ColorArrayConverter
 * applies the same conversions element by element to whole arrays. Its only state is a Color
 * array, and a null array maps to null in every direction.
 */
using MedColor = System.Windows.Media.Color;
using DrawColor = System.Drawing.Color;

namespace Xsa.Presentation.BaseColor
{
    public class Color
    {
        /// <summary>
        /// This is the only state. The drawing form is derived from it on each call, so changing
        /// this value changes both views.
        /// </summary>
        protected MedColor m_mediaColor;

        public Color()
        {
            // A default media colour has all four channels at zero, which is fully transparent
            // black.
            m_mediaColor = new MedColor();
        }
        public Color(MedColor mediaColor)
        {
            m_mediaColor = mediaColor;
        }
        public Color(DrawColor drawColor)
        {
            m_mediaColor = ConvertToMedia(drawColor);
        }

        public MedColor GetMediaColor()
        {
            return m_mediaColor;
        }
        public DrawColor GetDrawColor()
        {
            // FromArgb gives an unnamed colour. A colour that started as a named drawing constant
            // such as Red comes back with the same bytes (255,255,0,0) but no longer compares
            // equal to that constant.
            return DrawColor.FromArgb(m_mediaColor.A, m_mediaColor.R, m_mediaColor.G, m_mediaColor.B);
        }

        /// <summary>
        /// A null Color makes this throw NullReferenceException, so any Color converted implicitly,
        /// including an array element, must be non-null.
        /// </summary>
        public static implicit operator MedColor(Color localColor)
        {
            return localColor.GetMediaColor();
        }
        public static implicit operator DrawColor(Color localColor)
        {
            return localColor.GetDrawColor();
        }

        public static implicit operator Color(DrawColor drawEngineType)
        {
            return new Color(drawEngineType);
        }
        public static implicit operator Color(MedColor drawEngineType)
        {
            return new Color(drawEngineType);
        }

        public static DrawColor ConvertToDraw(MedColor mediaColor)
        {
            return DrawColor.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
        }
        public static MedColor ConvertToMedia(DrawColor drawColor)
        {
            return MedColor.FromArgb(drawColor.A, drawColor.R, drawColor.G, drawColor.B);
        }
    }

    public class ColorArrayConverter
    {
        /// <summary>
        /// Null means no colours. Each SetColors overload replaces this array as a whole rather
        /// than merging into it.
        /// </summary>
        private Color[] m_baseColors;

        protected ColorArrayConverter() { }

        public ColorArrayConverter(DrawColor[] drawColors)
        {
            SetColors(drawColors);
        }
        public ColorArrayConverter(MedColor[] mediaColors)
        {
            SetColors(mediaColors);
        }
        public ColorArrayConverter(Color[] baseColors)
        {
            SetColors(baseColors);
        }

        public void SetColors(DrawColor[] drawColors)
        {
            if (null != drawColors)
            {
                // Each element goes through Color's implicit operator into a new array, so later
                // changes to the caller's array are not seen here.
                m_baseColors = new Color[drawColors.Length];
                for (int i = 0; i < m_baseColors.Length; i++)
                {
                    m_baseColors[i] = drawColors[i];
                }
            }
            else
            {
                m_baseColors = null;
            }
        }
        public void SetColors(MedColor[] mediaColors)
        {
            if (null != mediaColors)
            {
                m_baseColors = new Color[mediaColors.Length];
                for (int i = 0; i < m_baseColors.Length; i++)
                {
                    m_baseColors[i] = mediaColors[i];
                }
            }
            else
            {
                m_baseColors = null;
            }
        }
        public void SetColors(Color[] baseColors)
        {
            // This overload keeps the caller's array itself, unlike the others, so edits made
            // through either reference are visible through both.
            m_baseColors = baseColors;
        }

        protected DrawColor[] GetDrawColor()
        {
            // A null store gives null rather than an empty array. Otherwise each element converts
            // implicitly, e.g. a stored Color with ARGB 255,10,20,30 becomes a DrawColor with ARGB
            // 255,10,20,30.
            DrawColor[] retColors = (m_baseColors != null) ? new DrawColor[m_baseColors.Length] : null;
            if (null != retColors)
            {
                for (int i = 0; i < m_baseColors.Length; i++)
                {
                    retColors[i] = m_baseColors[i];
                }
            }

            return retColors;
        }
        protected MedColor[] GetMediaColor()
        {
            MedColor[] retColors = (m_baseColors != null) ? new MedColor[m_baseColors.Length] : null;
            if (null != retColors)
            {
                for (int i = 0; i < m_baseColors.Length; i++)
                {
                    retColors[i] = m_baseColors[i];
                }
            }

            return retColors;
        }

        public static implicit operator ColorArrayConverter(DrawColor[] drawColors)
        {
            return new ColorArrayConverter(drawColors);
        }
        public static implicit operator ColorArrayConverter(MedColor[] mediaColors)
        {
            return new ColorArrayConverter(mediaColors);
        }
        public static implicit operator ColorArrayConverter(Color[] baseColors)
        {
            return new ColorArrayConverter(baseColors);
        }

        public static implicit operator MedColor[] (ColorArrayConverter localColor)
        {
            return localColor.GetMediaColor();
        }
        public static implicit operator DrawColor[] (ColorArrayConverter localColor)
        {
            return localColor.GetDrawColor();
        }
        public static implicit operator Color[] (ColorArrayConverter localColor)
        {
            // Returns the stored array without copying, so writing into the result changes what
            // later conversions of this converter produce.
            return localColor.m_baseColors;
        }

    }
}
