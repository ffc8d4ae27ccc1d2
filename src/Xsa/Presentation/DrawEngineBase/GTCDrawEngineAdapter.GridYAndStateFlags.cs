namespace Xsa.Presentation.DrawEngineBase
{

    /// <summary>
    /// Base adapter class for IGTCDrawEngine implementations.
    /// </summary>
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine
    {
        /// <summary>Y Grid Line Style</summary>
        /// <remarks>
        ///   <para>
        /// This applies to only Y Grid. X Grid line style is always dotted.</para>
        /// </remarks>
        public GridDrawType GridYLineType
        {
            get
            {
                // Every member only forwards to m_drawEngine and keeps no state here, so a value
                // read back is whatever the engine holds, not necessarily the value last set
                // through this adapter.
                return m_drawEngine.GridYLineType;
            }
            set
            {
                // No range check is done here; any value of GridDrawType is passed on to the
                // engine as is.
                m_drawEngine.GridYLineType = value;
            }
        }

        /// <summary>Y-Axis Ticks</summary>
        /// <remarks>
        /// <para>
        /// This applies to only Y Grid. X Grid ticks is always ruled only by graticule size.</para>
        /// </remarks>
        public short GridYTicks
        {
            get
            {
                return m_drawEngine.GridYTicks;
            }
            set
            {
                // The short value reaches the engine unchanged, so zero or negative tick counts
                // are left for the engine to accept or reject.
                m_drawEngine.GridYTicks = value;
            }
        }

        /// <summary>
        /// True if the result of a drawing action is there will be changes visible.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return m_drawEngine.IsChanged;
            }
            set
            {
                m_drawEngine.IsChanged = value;
            }
        }

        /// <summary>
        /// Get or sets the key translation enable flag.  The key translation 
        /// is the translation from the keyboards pressed keys and the real key values.
        /// </summary>
        public bool IsKeyTranslateEnable
        {
            get
            {
                return m_drawEngine.IsKeyTranslateEnable;
            }
            set
            {
                m_drawEngine.IsKeyTranslateEnable = value;
            }
        }

        /// <summary>
        /// Enable/disable refresh when the composite through DrawObjectString functions is called.
        /// </summary>
        /// <remarks>
        /// If this value is false the actual screen will be updated only in next call with true value 
        /// of this property or in OnPaint method is called. This method can be used to optimize the drawing.
        /// Set this propery as false, draw all composite/simple objects and then set according to DrawObjectString 
        /// with refresh as true
        /// </remarks>
        public bool IsRefreshOnChanged
        {
            get
            {
                return m_drawEngine.IsRefreshOnChanged;
            }
            set
            {
                // Setting this to false before a batch of drawing calls and back to true
                // afterwards limits screen updates to one, as described in the remarks above.
                m_drawEngine.IsRefreshOnChanged = value;
            }
        }

        /// <summary>
        /// True if the top window (of all the windows in the engine) is visible.
        /// </summary>
        public bool IsTopWindowVisible
        {
            get
            {
                // This property has no setter, because window visibility is only reported by the
                // engine and not set through this adapter.
                return m_drawEngine.IsTopWindowVisible;
            }
        }

        /// <summary>
        /// True if the trace above is visible.
        /// </summary>
        public virtual bool ITraceAbove_IsTopWindowVisible
        {
            get
            {
                // This is virtual, unlike the other members, so a derived adapter can answer it
                // without asking the engine.
                return m_drawEngine.ITraceAbove_IsTopWindowVisible;
            }
        }

        /// <summary>Get/Set the marker color.</summary>
        public Xsa.Presentation.BaseColor.Color MkrColor
        {
            get
            {
                return m_drawEngine.MkrColor;
            }
            set
            {
                m_drawEngine.MkrColor = value;
            }
        }

        /// <summary>Get/Set the marker on datapoint option.</summary>
        public bool MkrIsOnDataPoint
        {
            get
            {
                return m_drawEngine.MkrIsOnDataPoint;
            }
            set
            {
                m_drawEngine.MkrIsOnDataPoint = value;
            }
        }

        /// <summary>Get/Set the number of markers allowed for each trace.</summary>
        public int MkrsCount
        {
            get
            {
                return m_drawEngine.MkrsCount;
            }
            set
            {
                // The count is not validated here, so the engine decides what happens on zero or
                // negative values.
                m_drawEngine.MkrsCount = value;
            }
        }
    }
}
