using System.Linq;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.BaseColor;


namespace Xsa.Presentation.DrawEngineBase
{
    public partial class Draw
    {
        /// <summary>
        /// Retrieves the color associated with drawing symbols/channels
        /// </summary>
        /// <param name="outputColor">Color array retrieved from the underlying engine.</param>
        public void GetSymColors(out System.Drawing.Color[] outputColor)
        {
            // The converter is created once and then refilled, so repeated calls reuse one cached
            // object instead of allocating a new one per call.
            if (m_symColors == null)
                m_symColors = new ColorArrayConverter(m_drawEngineType.SymColors);
            else
                m_symColors.SetColors(m_drawEngineType.SymColors);

            // Assigning the converter to an array type depends on an implicit conversion defined
            // by ColorArrayConverter, which supplies this overload's color format.
            outputColor = m_symColors;
        }

        /// <summary>
        /// Retrieves the color associated with drawing symbols/channels
        /// </summary>
        /// <param name="outputColor">Color array retrieved from the underlying engine.</param>
        public void GetSymColors(out System.Windows.Media.Color[] outputColor)
        {
            // Shares m_symColors with the other two overloads, so the cache holds whatever the
            // engine last returned, whichever format the caller asks for.
            if (m_symColors == null)
                m_symColors = new ColorArrayConverter(m_drawEngineType.SymColors);
            else
                m_symColors.SetColors(m_drawEngineType.SymColors);

            outputColor = m_symColors;
        }

        /// <summary>
        /// Retrieves the color associated with drawing symbols/channels
        /// </summary>
        /// <param name="outputColor">Color array retrieved from the underlying engine.</param>
        public void GetSymColors(out Xsa.Presentation.BaseColor.Color[] outputColor)
        {
            if (m_symColors == null)
                m_symColors = new ColorArrayConverter(m_drawEngineType.SymColors);
            else
                m_symColors.SetColors(m_drawEngineType.SymColors);

            outputColor = m_symColors;
        }

        /// <summary>
        /// Sets the color associated with drawing markers
        /// </summary>
        /// <param name="inputColor">Color array to be sent to the underlying engine</param>
        public void SetMgnColors(System.Drawing.Color[] inputColor)
        {
            // Shares m_mgnColors with the getter and the other setters, so a later GetMgnColors
            // call refills this same cache.
            if (m_mgnColors == null)
                m_mgnColors = new ColorArrayConverter(inputColor);
            else
                m_mgnColors.SetColors(inputColor);

            // The cached converter is passed to the engine after conversion, so its contents must
            // be set before this assignment.
            m_drawEngineType.MgnColor = m_mgnColors;
        }

        /// <summary>
        /// Sets the color associated with drawing markers
        /// </summary>
        /// <param name="inputColor">Color array to be sent to the underlying engine</param>
        public void SetMgnColors(System.Windows.Media.Color[] inputColor)
        {
            if (m_mgnColors == null)
                m_mgnColors = new ColorArrayConverter(inputColor);
            else
                m_mgnColors.SetColors(inputColor);

            m_drawEngineType.MgnColor = m_mgnColors;
        }        
        
        /// <summary>
        /// Sets the color associated with drawing markers
        /// </summary>
        /// <param name="inputColor">Color array to be sent to the underlying engine</param>
        public void SetMgnColors(Xsa.Presentation.BaseColor.Color[] inputColor)
        {
            if (m_mgnColors == null)
                m_mgnColors = new ColorArrayConverter(inputColor);
            else
                m_mgnColors.SetColors(inputColor);

            m_drawEngineType.MgnColor = m_mgnColors;
        }

        /// <summary>
        /// Retrieves the color associated with drawing markers
        /// </summary>
        /// <param name="outputColor">Color array retrieved from the underlying engine</param>
        public void GetMgnColors(out System.Drawing.Color[] outputColor)
        {
            // Reads back from the engine rather than returning the last set value, so the result
            // reflects any change the engine made.
            if (m_mgnColors == null)
                m_mgnColors = new ColorArrayConverter(m_drawEngineType.MgnColor);
            else
                m_mgnColors.SetColors(m_drawEngineType.MgnColor);

            outputColor = m_mgnColors;
        }
    }
}
