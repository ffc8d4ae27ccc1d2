/*
 * Exposes the grid settings of IGTCDrawEngine by forwarding each property get and set straight to
 * m_drawEngine. The adapter keeps no grid state of its own, so a value read back is whatever
 * m_drawEngine currently holds.
 */
using System;
using System.Drawing;
using Xsa.Presentation;
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        #region IGTCDrawEngine Members

        #region Grid

        public float GridBorderLineWidth
        {
            get { return m_drawEngine.GridBorderLineWidth; }
            set { m_drawEngine.GridBorderLineWidth = value; }
        }

        public BorderType GridBorderStyle
        {
            get { return m_drawEngine.GridBorderStyle; }
            set { m_drawEngine.GridBorderStyle = value; }
        }

        //Can not return Xsa.Presentation.Wpf.BaseColor.Color since WPFLayer uses Xsa.Presentation.BaseColor.Color
        public Xsa.Presentation.BaseColor.Color GridColor
        {
            get { return m_drawEngine.GridColor; }
            set { m_drawEngine.GridColor = value; }
        }

        public float GridLineWidth
        {
            get { return m_drawEngine.GridLineWidth; }
            set { m_drawEngine.GridLineWidth = value; }
        }

        /// <summary>
        /// The array reference is passed through without copying in either direction, so the caller
        /// and m_drawEngine share the same array.
        /// </summary>
        public string[] GridText
        {
            get { return m_drawEngine.GridText; }
            set { m_drawEngine.GridText = value; }
        }

        public bool GridVisible

        {
            get { return m_drawEngine.GridVisible; }
            set { m_drawEngine.GridVisible = value; }
        }

        public GridDrawType GridXLineType
        {
            get { return m_drawEngine.GridXLineType; }
            set { m_drawEngine.GridXLineType = value; }
        }

        /// <summary>
        /// The adapter applies no range check; the value reaches m_drawEngine exactly as given.
        /// </summary>
        public double GridXMaxDecades
        {
            get { return m_drawEngine.GridXMaxDecades; }
            set { m_drawEngine.GridXMaxDecades = value; }
        }

        /// <summary>
        /// Typed as short to match m_drawEngine.GridXTicks, so no conversion happens in either
        /// accessor.
        /// </summary>
        public short GridXTicks
        {
            get { return m_drawEngine.GridXTicks; }
            set { m_drawEngine.GridXTicks = value; }
        }

        #endregion

        #endregion

    }
}
