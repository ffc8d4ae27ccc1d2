using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// This wraps an all of the instances of a similar Measurement Trace class
    /// type and details them for convenience as the framework can open the measurement
    /// with different DOF, all of the measurement instances use this wrapper to share
    /// conceptually the same Trace class through the use of this wrapper
    /// </summary>
    public class TraceDisplay
    {
        BasicTrace[] m_traces;
        DisplayBase m_parentCtl;

        private int[] m_drawOrder;
        private int m_selectedTrace = 1;
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType;
        /// <summary>
        /// Initializes a new instance of the Traces class
        /// It uses a hardcoded list of colors which can be directly modifed in code
        /// </summary>
        /// <param name="numOfTraces"></param>
        /// <param name="theCtl"></param>
        public TraceDisplay(int numOfTraces, DisplayBase theCtl)
        {
            Init(numOfTraces, theCtl);
        }

        /// <summary>
        /// Creates the traces and sets up the drawing state of the parent control.
        /// </summary>
        /// <param name="numOfTraces">The number of traces to create</param>
        /// <param name="theCtl">The parent control that contains this class</param>
        private void Init(int numOfTraces, DisplayBase theCtl)
        {
            m_parentCtl = theCtl;
            m_traces = new BasicTrace[numOfTraces];
            // The parent's colour array is sized to the trace count here, before the traces are
            // created.
            m_parentCtl.CDraw.SetColor(new System.Drawing.Color[numOfTraces]);

            System.Drawing.Color[] theColors = GetTraceColors();
            System.Drawing.Color[] dimColors = GetTraceDimColors();
            m_graphType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[numOfTraces];
            m_parentCtl.CDraw.SetGraphType(m_graphType);

            for (int i = 0; i < numOfTraces; i++)
            {
                // Traces beyond the six-colour palette reuse the first colour.
                if (i >= theColors.Length)            
                    m_traces[i] = new BasicTrace(theColors[0], dimColors[0], m_parentCtl, i);
                else
                    m_traces[i] = new BasicTrace(theColors[i], dimColors[i], m_parentCtl, i);
            }

            for (int i = 0; i < m_traces.Length; i++)
            {
                m_traces[i].On = true;
                m_parentCtl.Coordinate.YScaleChanged += new System.EventHandler(m_traces[i].ScaleChanged);
            }

            m_drawOrder = new Int32[numOfTraces];
            // SelectedTrace must be set after m_drawOrder is allocated, because its setter fills
            // that array.
            SelectedTrace = 1;
            // Allocates a new array that is not passed to CDraw.SetGraphType, so CDraw keeps the
            // array from the earlier allocation.
            m_graphType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[numOfTraces];

            m_parentCtl.CDraw.Order = m_drawOrder;
            m_parentCtl.CData.Count = numOfTraces;
        }

        public void ReleaseResources()
        {
            foreach (BasicTrace basicTrace in m_traces)
            {
                basicTrace.ReleaseResources();
            }
            // Force a display update since we would be out of memory at this point
            if (m_parentCtl.IsHandleCreated)
            {
                m_parentCtl.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TraceUpdate);
            }
        }

        /// <summary>
        /// The number of traces assigned
        /// If the new amount is larger than the current then a new array is created.
        /// </summary>
        public int Count
        {
            get { return (m_traces.Length); }
            set
            {
                // Changing the count rebuilds every trace; the earlier traces are detached from
                // the scale events first. Zero or negative counts are ignored.
                if ((m_traces.Length != value) && (value > 0))
                {
                    foreach (BasicTrace trace in m_traces)
                    {
                        m_parentCtl.Coordinate.YScaleChanged -= trace.ScaleChanged;
                        m_parentCtl.XRangeChanged -= trace.m_parentCtl_XRangeChanged;
                    }
                    Init(value, m_parentCtl);
                }
            }
        }

        /// <summary>
        /// Indexer method that returns the trace at the given index
        /// </summary>
        public BasicTrace this[int index]
        {
            get
            {
                return (m_traces[index]);
            }
        }

        /// <summary>
        /// Draw the trace in the trace display to the view screen only
        /// this routine is mainly intended for single shot mode
        /// </summary>
        /// <param name="g">The reference graphics area</param>
        /// <param name="annotationOn">Annotation flag determines whether the annotation will also be drawn to the screen</param>
        /// <param name="traceIndex">The index of the trace to draw</param>
        public void DrawViewTrace(Graphics g, bool annotationOn, int traceIndex)
        {
            bool rangesMatch = m_traces[traceIndex].XRange.RangeBegin == m_traces[traceIndex].StartFreq &&
                m_traces[traceIndex].XRange.RangeEnd == m_traces[traceIndex].StopFreq;
            // Draws only traces in view mode whose X range differs from their start/stop
            // frequencies.
            if (m_traces[traceIndex].ViewMode && !rangesMatch)
            {
                m_traces[traceIndex].AnnotationOn = annotationOn;
                m_traces[traceIndex].Draw(m_parentCtl.Coordinate, g);
            }
            
        }

        public System.Drawing.Color[] GetTraceColors()
        {
            System.Drawing.Color[] tempColors = new System.Drawing.Color[]
            {
                System.Drawing.Color.FromArgb(255, 255, 0),  //Yellow
                System.Drawing.Color.FromArgb(0, 255, 255),  //cyan
                System.Drawing.Color.FromArgb(255, 0, 255),  //magenta
                System.Drawing.Color.FromArgb(123, 255, 0),  //lime
                System.Drawing.Color.FromArgb(255, 0, 91),
                System.Drawing.Color.FromArgb(0, 103, 255)}; //sky
            return tempColors;
        }

        public System.Drawing.Color[] GetTraceDimColors()
        {
            System.Drawing.Color[] dimColors = new System.Drawing.Color[]
            {
                System.Drawing.Color.FromArgb(127, 127, 0),  //Yellow
                System.Drawing.Color.FromArgb(0, 127, 127),  //cyan
                System.Drawing.Color.FromArgb(127, 0, 127),  //magenta
                System.Drawing.Color.FromArgb(61, 127, 0),   //lime
                System.Drawing.Color.FromArgb(127, 0, 45),
                System.Drawing.Color.FromArgb(0, 51, 127)};    //sky
            return dimColors;
        }

        public BasicTrace[] Items
        {
            get
            {
                return m_traces;
            }
        }

        // The SelectedTrace property controls which trace gets drawn last and hence appears on top
        public int SelectedTrace
        {
            get
            {
                return m_selectedTrace;
            }
            set
            {
                // Trace numbers here count from 1, while the draw order holds 0-based indices. The
                // last entry in the array is drawn last, so it ends up on top.
                int lastLoc = m_drawOrder.Length - 1;
                m_selectedTrace = value;

                // With 19 or more traces, index 18 is treated as the math trace and is kept above
                // the selected trace; when the math trace is the selected one it is simply on top.
                if (m_traces.Length >= 19 && m_selectedTrace != 19)
                {
                    // Math trace always gets the last entry in the drawing array,
                    // so that it appears on top.
                    m_drawOrder[lastLoc] = 18; lastLoc--;
                    // The entry before the math trace holds the selected trace.
                    m_drawOrder[lastLoc] = m_selectedTrace - 1;
                }
                else
                {
                    // If fewer than 19 traces, the selected trace always appears on top
                    m_drawOrder[lastLoc] = m_selectedTrace - 1;
                }
                int currTrace = 0;
                // Fills the remaining slots in ascending order, skipping the selected and math traces.
                // Example: 4 traces with trace 2 selected gives 0, 2, 3, 1.
                for (int index = 0; index < lastLoc; index++)
                {
                    while (currTrace == m_selectedTrace - 1 || (currTrace == 18 && m_traces.Length >= 19))
                    {
                        // Skip over currently selected trace until all other traces are refreshed
                        currTrace++;
                    }

                    m_drawOrder[index] = currTrace;
                    currTrace++;
                }
                m_parentCtl.CDraw.Order = m_drawOrder;
            }
        }
    }
}
