using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// This class has several public mehtods to get and set color array and return arrays as ColorArrayConverter.
    /// </summary>
    public partial class Draw
    {
#region Bar Colors
        /// <summary>
        /// Gets the current color array of implementing DrawEngine Wpf or WinForms
        /// </summary>
        /// <param name="outputColor"></param>
        public void GetBarColors(out System.Drawing.Color[] outputColor)
        {
            //if current m_barColors array is null, then get bar colors from drawengine and pass back.
            if (m_barColors == null)
            {
                // The first call of any GetBarColors overload creates the shared m_barColors
                // converter. All three overloads then read and refresh this same object.
                m_barColors = new ColorArrayConverter(m_drawEngineType.BarColors); 
            }
            //if current m_barColors color array is already existed, then update m_barColors with new values.
            else
            {
                // Refreshing on every call keeps the returned array in step with the engine's
                // current bar colors. The converter created on the first call is reused instead of
                // being rebuilt.
                m_barColors.SetColors(m_drawEngineType.BarColors);
            }
            // The explicit operator chooses the GDI element type. The same cached converter can
            // also produce WPF or Xsa arrays.
            outputColor = (System.Drawing.Color[])m_barColors; //Builds the System.Drawing.Color[] with the explicit conversion operator.
        }
        //Overload to accept an empty array of System.Windows.Media.Color Array.
        /// <summary>
        /// Gets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="outputColor"></param>
        public void GetBarColors(out System.Windows.Media.Color[] outputColor)
        {
            //if current m_barColors array is null, then get bar colors from drawengine and pass back.
            if (m_barColors == null)
            {
                m_barColors = new ColorArrayConverter(m_drawEngineType.BarColors);
            }
            //if current m_barColors color array is already existed, then update m_barColors with new values.
            else
            {
                m_barColors.SetColors(m_drawEngineType.BarColors);
            }
            // The same cache serves the WPF overload, so the target type is decided only at this
            // cast.
            outputColor = (System.Windows.Media.Color[])m_barColors; //Builds the System.Windows.Media.Color[] with the explicit conversion operator.
        }
        // Overload to accept an empty array of Xsa Color[].
        /// <summary>
        /// Gets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="outputColor"></param>
        public void GetBarColors(out Color[] outputColor)
        {
            //if current m_barColors array is null, then get bar colors from drawengine and pass back.
            if (m_barColors == null)
            {
                m_barColors = new ColorArrayConverter(m_drawEngineType.BarColors);
            }
            //if current m_barColors color array is already existed, then update m_barColors with new values.
            else
            {
                m_barColors.SetColors(m_drawEngineType.BarColors);
            }
            // Xsa Color arrays come from the same converter through its own explicit operator.
            outputColor = (Color[])m_barColors; //Builds the Xsa.Presentation.BaseColor.Color[] with the explicit conversion operator.
        }

        /// <summary>
        /// Sets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="inputColor"></param>
        public void SetColor(System.Drawing.Color[] inputColor)
        {
            // SetColor writes to m_colors, not m_barColors. So a later GetBarColors call still
            // reflects the engine's BarColors and not this input.
            if (m_colors == null)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                // Reusing the existing converter keeps one m_colors instance for the whole Draw
                // object. The engine and the GetColor overloads share that instance.
                m_colors.SetColors(inputColor);
            }

            // The engine's Color property receives m_colors, the same converter that every
            // SetColor overload and GetColor keep and reuse. It does not get the bar-color cache.
            m_drawEngineType.Color = m_colors;
        }
        /// <summary>
        /// Sets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="inputColor"></param>
        public void SetColor(System.Windows.Media.Color[] inputColor)
        {
            if (m_colors == null)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_colors.SetColors(inputColor);
            }

           // Like the GDI overload, this passes the shared converter to the engine after the WPF
           // colors are loaded into it.
           m_drawEngineType.Color = m_colors;
        }
        // Overload to accept an Xsa Color[].
        public void SetColor(Color[] inputColor)
        {
            if (m_colors == null)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_colors.SetColors(inputColor);
            }

            // The Xsa overload follows the same rule, so all three input types end up in one
            // m_colors instance.
            m_drawEngineType.Color = m_colors;
        }
#endregion

#region Color
        /// <summary>
        /// Gets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="outputColor"></param>
        public void GetColor (out System.Drawing.Color[] outputColor)
        {
            //if current m_colors array is null, then get colors from drawengine and pass back.
            if (m_colors == null)
            {
                // Created lazily from the engine's current Color value on the first read, when
                // nothing was set before.
                m_colors = new ColorArrayConverter(m_drawEngineType.Color);
            }
            //if current m_colors color array is already existed, then update m_colors with new values.
            else
            {
                // Every GetColor call reloads m_colors from the engine. Colors passed to SetColor
                // are therefore replaced by whatever the engine now reports.
                m_colors.SetColors(m_drawEngineType.Color);
            }
            outputColor = (System.Drawing.Color[])m_colors; //Builds the System.Drawing.Color[] with the explicit conversion operator.
        }
        //Overload to accept an empty array of System.Windows.Media.Color[].
        /// <summary>
        /// Gets the current color array of implementing DrawEngine Wpf or WinForms.
        /// </summary>
        /// <param name="outputColor"></param>
        public void GetColor(out System.Windows.Media.Color[] outputColor)
        {
            //if current m_colors array is null, then get colors from drawengine and pass back.
            if (m_colors == null)
            {
                m_colors = new ColorArrayConverter(m_drawEngineType.Color);
            }
            //if current m_colors color array is already existed, then update m_colors with new values.
            else
            {
                m_colors.SetColors(m_drawEngineType.Color);
            }
            outputColor = (System.Windows.Media.Color[])m_colors; //Builds the System.Windows.Media.Color[] with the explicit conversion operator.
        }
#endregion
    }
}
