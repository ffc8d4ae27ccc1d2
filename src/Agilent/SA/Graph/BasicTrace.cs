using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Utils;


using Agilent.SA.Graph.DrawEngine;

using Agilent.Common.MemoryManager;



using Agilent.SA.Dsp;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// BasicTrace Class
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class BasicTrace
    {
        private const int LENGTH_AFTER_DECIMATION = 4000;
        private bool m_annotationOn = true;
        #region --- Member variables ---

        Color m_normalColor;
        Color m_dimColor;

        bool m_active;
        bool m_view;
        TraceDrawMode m_drawMode;
        DoubleRange m_xRange;
        ScaleType m_xScaleType;

        SimpleTextDisplay m_label;

        DisplayTrace m_displayTrace;
        int m_parentIndex;
        DisplayBase m_parentCtl;
        SpannedArray<float> m_traceBuffer;  // save buffer when we need to do coordinate transforms

        bool m_onePtLine;

        Font m_labelFont;

        // pre-allocated array we use when converting display data into draw engine data
        PointF[] m_viewTrace;

        // AnalysisView for PropertyGrid uses these to decide
        // when to update data when a span changes
        private double m_startFreq;  // just span start, not trace start
        private double m_stopFreq;

        // buffers holding decimated trace data
        private float[] m_yPosAfterDecimation;
        private NativeArray<float> _nativeYPosAfterDecimation;
        // the native source of the last NativeSingleListValue update, decimated again on a new X range
        private NativeSingleListValue m_nativeYPos;

        #endregion

        #region --- Constructors ---

        /// <summary>
        /// constructs a BasicTrace
        /// </summary>
        /// <param name="traceColor">Normal Color</param>
        /// <param name="dimColor">View Color</param>
        /// <param name="theCtl">The parent FrequencyDisplayBase</param>
        public BasicTrace(Color traceColor, Color dimColor, DisplayBase theCtl, int theIndex)
        {
            m_displayTrace = new DisplayTrace(0);

            m_traceBuffer = new SpannedArray<float>(0);
            m_viewTrace = new PointF[] { };

            m_normalColor = traceColor;
            m_dimColor = dimColor;
            m_active = true;
            m_view = false;
            m_drawMode = TraceDrawMode.Slope;
            m_xRange = new DoubleRange(0.0, 0.0);
            m_xScaleType = ScaleType.Lin;

            m_parentIndex = theIndex;
            m_parentCtl = theCtl;
            SetUpColor();
            SetUpDrawMode(m_drawMode);
            UseParentCoordinate = false;
            m_label = new SimpleTextDisplay("LABEL", 0, 0, 0, 0);
            m_label.Visible = false;
            m_labelFont = PenBrushFontFactory.GetFont("Arial", 8.0f);

            m_parentCtl.XRangeChanged += new EventHandler(m_parentCtl_XRangeChanged);
        }

        internal void m_parentCtl_XRangeChanged(object sender, EventArgs e)
        {
            if (m_parentCtl.AutoDecimationOn)
            {
                if (m_nativeYPos != null)
                    Update(XFirst, XDelta, m_nativeYPos, NumPoints, NumValidPoints);
                else
                    Update(XFirst, XDelta, YPos, NumPoints, NumValidPoints);
            }
        }

        // this function set parameters used by view nothing but display engine data
        private void UpdateViewParams()
        {
            if (UseParentCoordinate)
                return;

            if (RawData.Length > 1 && RawData[0].X != RawData[RawData.Length - 1].X)
            {
                if (!m_syncViewXWithParent)
                {
                    m_xRange.RangeBegin = RawData[0].X;
                    m_xRange.RangeEnd = RawData[RawData.Length - 1].X;
                }
                else
                {
                    m_xRange.RangeBegin = (double)m_parentCtl.Coordinate.HorzDoubleRange.RangeBegin;
                    m_xRange.RangeEnd = (double)m_parentCtl.Coordinate.HorzDoubleRange.RangeEnd;
                }
                m_xScaleType = m_parentCtl.Coordinate.XScale;
            }
            else
            {
                m_xRange = m_parentCtl.Coordinate.HorzDoubleRange;
                m_xScaleType = m_parentCtl.Coordinate.XScale;
            }
        }

        internal void UpdateXCoordinate(DoubleRange range, ScaleType scaleType)
        {
            m_xRange = range;
            m_xScaleType = scaleType;
        }

        #endregion Constructors
        #region - "Label" functions
        public SimpleTextDisplay Label
        {
            get
            {
                return m_label;
            }
        }
        public Font LabelFont
        {
            get
            {
                return m_labelFont;
            }
        }

        public void DrawLabel(Graphics g, bool annotationOn, int width)
        {
            if (!(annotationOn && Label.Visible) || !On || width <= 0 || RawData == null || RawData.Length <= 0)
                return;

            int index = (int)((double)(m_parentCtl.Graticule.XDivision - 1) / (double)m_parentCtl.Graticule.XDivision * RawData.Length);
            // The label height follows the highest y among the points in the last graticule
            // division. Example: 10 divisions and 1000 points scan from index 900.
            double maxPointYInView = RawData[index].Y;

            for (int i = index + 1; i < RawData.Length; i++)
            {
                if (RawData[i].Y > maxPointYInView)
                    maxPointYInView = RawData[i].Y;
            }

            int maxY = m_parentCtl.Coordinate.YTransform(maxPointYInView) - this.LabelFont.Height;

            int top, bottom;

            m_parentCtl.Coordinate.DrawArea.GetTop(out top);

            m_parentCtl.Coordinate.DrawArea.GetBottom(out bottom);

            if (maxY < top)
                maxY = top;
            else if (maxY > bottom)
                maxY = bottom;

            this.Label.Y = maxY - 2;
            this.Label.X = -1;
            this.Label.Width = width - m_parentCtl.Graticule.XMarginRight - (int)m_parentCtl.GridLineWidth;

            this.Label.DrawStringBack(g, this.LabelFont, PenBrushFontFactory.GetSolidBrush(this.CurrentColor), true);
        }

        #endregion

        public void ReleaseResources()
        {
            NumPoints = 0;
            NumValidPoints = 0;
            m_viewTrace = new PointF[] { };
            m_traceBuffer = new SpannedArray<float>(0);
            m_yPosAfterDecimation = null;
            ArrayUtil.Release(ref _nativeYPosAfterDecimation);
            m_displayTrace.Clear();

            try
            {
                if (m_parentCtl != null && !m_parentCtl.Disposing)
                {
                    if (m_parentCtl.CData.Count > m_parentIndex)
                    {
                        if (m_parentCtl.CData[m_parentIndex].Count > 0)
                        {
                            m_parentCtl.CData[m_parentIndex].Clear();
                            m_parentCtl.CData[m_parentIndex].DataSet(new float[1], false, false, 1, 0);
                        }

                        if (m_parentCtl.CMap.Appearance == MapType.Width)   // Handle Width Style, which is trace on color
                        {
                            int height;
                            m_parentCtl.CGrid.ClientRectangle.GetHeight(out height); // the number of rows in the ColorMap

                            for (int i = 0; i < height; i++)
                            {
                                if (m_parentCtl.CData[m_parentIndex].Count > 0)
                                {
                                    m_parentCtl.CData[m_parentIndex].DataSet(new float[1], false, false, 1, 0);
                                }
                            }
                        }
                    }

                    m_parentCtl.CMap.Clear();
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while clearing parent control CData: \n" + ex.Message + "\n\n" + ex.StackTrace;
                MessageLogger.Instance.PublishData(errMsg, System.Diagnostics.EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Span, reflevel, or scaling changed on the control
        /// Need to update the View and DisplayBase CData with data from other control
        /// </summary>
        public void ScaleChanged(object sender, EventArgs e)
        {
            UpdateDrawEngineData();
        }

        /// <summary>
        /// Base class SetUpColor - can be overloaded
        /// in derived class to do something more specific.
        /// This one just invokes this.View, which will
        /// set the correct color.
        /// </summary>
        protected virtual void SetUpColor()
        {
            if (m_parentIndex >= 0)
            {
                Color[] colors;
                m_parentCtl.CDraw.GetColor(out colors);
                if (this.ViewMode == true)
                {
                    colors[m_parentIndex] = this.ViewColor;
                }
                else
                {
                    colors[m_parentIndex] = this.NormalColor;
                }
                m_parentCtl.CDraw.SetColor(colors);
            }
        }

        /// <summary>
        /// base class implementation - can be overloaded.
        /// Normal color
        /// </summary>
        public Color NormalColor
        {
            get
            {
                return m_normalColor;
            }
            set
            {
                if (m_normalColor != value)
                {
                    m_normalColor = value;
                    SetUpColor();
                }
            }
        }

        /// <summary>
        /// Gets the current color: the view color if in view mode, the normal color if not
        /// </summary>
        public Color CurrentColor
        {
            get
            {
                if (m_view)
                {
                    return ViewColor;
                }
                return NormalColor;
            }
        }


        /// <summary>
        /// Sets up draw mode
        /// </summary>
        /// <param name="theMode">The draw mode</param>
        protected virtual void SetUpDrawMode(TraceDrawMode theMode)
        {
            m_drawMode = theMode;           // save the draw mode first
            // The mode is saved before the index check so the getter reports it even without a
            // parent.
            if (m_parentIndex >= 0)
            {
                DrawEngine.GraphDrawType[] types;
                m_parentCtl.CDraw.GetGraphType(out types);
                if (theMode == TraceDrawMode.Step)
                {
                    types[m_parentIndex] = DrawEngine.GraphDrawType.LinesStep;
                }
                else if (theMode == TraceDrawMode.Slope)
                {
                    types[m_parentIndex] = DrawEngine.GraphDrawType.Lines;
                }
                else if (theMode == TraceDrawMode.Bars)
                {
                    types[m_parentIndex] = DrawEngine.GraphDrawType.BarsOpt;
                }
                else if (theMode == TraceDrawMode.Auto)
                {
                    types[m_parentIndex] = DrawEngine.GraphDrawType.Auto;
                }
                m_parentCtl.CDraw.SetGraphType(types);
            }
        }

        /// <summary>
        /// View color
        /// </summary>
        public Color ViewColor
        {
            get
            {
                return m_dimColor;
            }
            set
            {
                if (m_dimColor != value)
                {
                    m_dimColor = value;
                    SetUpColor();
                }
            }
        }

        public TraceDrawMode DrawMode
        {
            get
            {
                return m_drawMode;
            }
            set
            {
                if (m_drawMode != value)
                {
                    m_drawMode = value;
                    SetUpDrawMode(m_drawMode);
                }
            }
        }

        /// <summary>
        /// NumValidPoints <= RawData.length This function will handle this issue
        /// and discard the overlapped points, so that it won't have overlapping traces.
        /// </summary>
        private void DiscardOverlapping()
        {
            if ((NumValidPoints > 1) && (RawData.Length > 1) && (RawData[NumValidPoints].X <= RawData[NumValidPoints - 1].X))
            {
                double theLastX = RawData[NumValidPoints - 1].X;
                int theFirstInvalidPointIndex = NumValidPoints;
                // Finds the last stale slot whose x still overlaps; the scan stops at the first x
                // beyond theLastX.
                for (int j = NumValidPoints; j < RawData.Length; j++)
                {
                    if (!(RawData[j].X <= theLastX))
                    {
                        break;
                    }
                    theFirstInvalidPointIndex = j;
                }
                int NotOverlap = (theFirstInvalidPointIndex >= (RawData.Length - 1)) ? (RawData.Length - 1) : theFirstInvalidPointIndex + 1;

                for (int j = NumValidPoints; j <= theFirstInvalidPointIndex; j++)
                {
                    RawData.Update(j, RawData[NotOverlap].X, RawData[NotOverlap].Y);
                }
            }
        }


        private void DiscardOverlappingInfront(int xpoints)
        {
            if ((NumValidPoints >= 1) && (RawData.Length > 1))
            {
                int discardIndex = 0;
                if (xpoints - NumValidPoints >= RawData.Length - 1)
                {
                    discardIndex = RawData.Length - 2;
                }
                else
                {
                    discardIndex = xpoints - NumValidPoints;
                }
                for (int i = 0; i <= discardIndex; i++)
                {
                    RawData.Update(i, RawData[discardIndex + 1].X, RawData[discardIndex + 1].Y);
                }
            }
        }

        private void DiscardOverlappingPoints(int xpoints, int xstart)
        {
            if ((NumValidPoints >= 1) && (RawData.Length > 1))
            {
                for (int i = NumValidPoints; i <= xpoints - xstart; i++)
                {
                    RawData.Update(i, RawData[NumValidPoints - 1].X, RawData[NumValidPoints - 1].Y);
                }
            }
        }

        /// <summary>
        /// Method to get new display trace data for a single trace. 
        /// Update the float array. 
        /// </summary>
        /// <param name="xPos">x axis position buffer</param>
        /// <param name="yPos">y axis amplitude buffer</param>
        public void Update(double[] xPos, double[] yPos)
        {
            this.Update(xPos, yPos, xPos.Length, xPos.Length);
        }

        /// <summary>
        /// Updates the internal display data array with the new data. It's the caller's 
        /// responsibility that all buffers contain at least numPoints of data. If any format 
        /// transfomations needed outside of later by the graphics routines. For best performance,
        /// convert before calling this method. Code assumes all buffers are valid if buffer address
        /// is not zero.
        /// Only valid points are sent to the draw engine.
        /// Handles any NumValidPoints between 0 and numPoints.
        /// </summary>
        /// <param name="xPos">x axis position buffer</param>
        /// <param name="yPos">y axis amplitude buffer</param>
        /// <param name="numPoints">number of points to display</param>
        /// <param name="validNumPoints">Number of valid points calculated by measurement</param>
        public void Update(SpannedArray<float> xPos, SpannedArray<float> yPos, int numPoints, int validNumPoints)
        {
            if (validNumPoints <= 0)
            {
                return;
            }

            RawData.IsYTraceOnly = false;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }
            // Guard against x or y buffers with less than validNumPoints. They need 
            // to be as long as validNumpoints for the loop below to work.
            // m_displayData.Update takes numPoints as arg, but only copies in the 
            // valid points.
            validNumPoints = Math.Min(numPoints, validNumPoints);
            validNumPoints = Math.Min(validNumPoints, Math.Min(xPos.Length, yPos.Length));

            // do not subtract 1 here, because the other buffers, e.g. phaseBuffer, 
            // count on numValidPoints not to change.
            this.NumValidPoints = validNumPoints;

            for (int i = 0; i < validNumPoints; ++i)
            {
                RawData.Update(i, xPos[i], yPos[i]);
            }

            if (m_parentIndex >= 0)
            {
                // check if this is the upper trace in a blue line combo plot
                // if so, we don't want to discard anything
                if (NumValidPoints < RawData.Length)
                {
                    this.DiscardOverlapping();
                }
                else
                {
                    // Otherwise, clear the old display regions so that all points are shown.
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }




        // new signature to support BasicUIControl, which has
        // double x and y axis values. Since you can't cast from SpannedArray<double> to
        // SpannedArray<float>, I just added a separate signature.
        /// <summary>
        /// Updates the internal display data array with the new data. It's the caller's 
        /// responsibility that all buffers contain at least numPoints of data. If any format 
        /// transformations needed outside of later by the graphics routines. For best performance,
        /// convert before calling this method. Code assumes all buffers are valid if buffer address
        /// is not zero.
        /// Only valid points are sent to the draw engine.
        /// Handles any NumValidPoints between 0 and numPoints.
        /// </summary>
        /// <param name="xPos">x axis position buffer</param>
        /// <param name="yPos">y axis amplitude buffer</param>
        /// <param name="numPoints">number of points to display</param>
        /// <param name="validNumPoints">Number of valid points calculated by measurement</param>
        public virtual void Update(SpannedArray<double> xPos, SpannedArray<double> yPos, int numPoints, int validNumPoints)
        {
            if (validNumPoints <= 0)
            {
                return;
            }

            RawData.IsYTraceOnly = false;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }
            // Guard against x or y buffers with less than validNumPoints. They need 
            // to be as long as validNumpoints for the loop below to work.
            // m_displayData.Update takes numPoints as arg, but only copies in the 
            // valid points.
            validNumPoints = Math.Min(numPoints, validNumPoints);
            validNumPoints = Math.Min(validNumPoints, Math.Min(xPos.Length, yPos.Length));

            // do not subtract 1 here, because the other buffers, e.g. phaseBuffer, 
            // count on numValidPoints not to change.
            this.NumValidPoints = validNumPoints;

            for (int i = 0; i < NumValidPoints; ++i)
            {
                RawData.Update(i, xPos[i], yPos[i]);
            }

            if (m_parentIndex >= 0)
            {
                // check if this is the upper trace in a blue line combo plot
                // if so, we don't want to discard anything
                if (NumValidPoints < RawData.Length)
                {
                    DiscardOverlapping();
                }
                else // Otherwise, clear the old display regions so that all points are shown.
                {
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }
            UpdateDrawEngineData();
            UpdateViewParams();
        }



        /// <summary>
        /// Updates the internal display data array with the new data. It's the caller's 
        /// responsibility that all buffers contain at least numPoints of data. If any format 
        /// transformations needed outside of later by the graphics routines. For best performance,
        /// convert before calling this method. Code assumes all buffers are valid if buffer address
        /// is not zero.
        /// Only valid points are sent to the draw engine.
        /// Handles any NumValidPoints between 0 and numPoints.
        /// </summary>
        /// <param name="xPos">x axis position buffer</param>
        /// <param name="yPos">y axis amplitude buffer</param>
        /// <param name="numPoints">number of points to display</param>
        /// <param name="validNumPoints">Number of valid points calculated by measurement</param>
        public virtual void Update(double[] xPos, SpannedArray<double> yPos, int totalNumPoints, int validNumPoints, int startIndex = 0)
        {
            if (validNumPoints <= 0) return;

            int xyLength = Math.Min(xPos.Length, yPos.Length);

            validNumPoints = Math.Min(validNumPoints, totalNumPoints);
            // The valid count is limited to the points that remain after startIndex; if startIndex
            // is past the buffers it becomes 0.
            NumValidPoints = Math.Min(validNumPoints, Math.Max(xyLength - startIndex, 0));

            RawData.IsYTraceOnly = false;
            if (RawData.Length != totalNumPoints)
            {
                RawData.ReSize(totalNumPoints);
            }

            for (int i = 0; i < NumValidPoints; ++i)
            {
                RawData.Update(i, xPos[i + startIndex], yPos[i + startIndex]);
            }

            if (m_parentIndex >= 0)
            {
                // check if this is the upper trace in a blue line combo plot
                // if so, we don't want to discard anything
                if (NumValidPoints < RawData.Length)
                {
                    DiscardOverlapping();
                }
                else // Otherwise, clear the old display regions so that all points are shown.
                {
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }
            UpdateDrawEngineData();
            UpdateViewParams();
        }

        public virtual void Update(double[] xPos, DoubleArray yPos, int totalNumPoints, int validNumPoints, int startIndex = 0)
        {
            if (validNumPoints <= 0) return;

            int xyLength = Math.Min(xPos.Length, yPos.Length);

            validNumPoints = Math.Min(validNumPoints, totalNumPoints);
            NumValidPoints = Math.Min(validNumPoints, Math.Max(xyLength - startIndex, 0));

            RawData.IsYTraceOnly = false;
            if (RawData.Length != totalNumPoints)
            {
                RawData.ReSize(totalNumPoints);
            }

            for (int i = 0; i < NumValidPoints; ++i)
            {
                RawData.Update(i, xPos[i + startIndex], yPos[i + startIndex]);
            }

            if (m_parentIndex >= 0)
            {
                // check if this is the upper trace in a blue line combo plot
                // if so, we don't want to discard anything
                if (NumValidPoints < RawData.Length)
                {
                    DiscardOverlapping();
                }
                else // Otherwise, clear the old display regions so that all points are shown.
                {
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }
            UpdateDrawEngineData();
            UpdateViewParams();
        }

        /// <summary>
        /// Updates the internal display data array with the new data. It's the caller's 
        /// responsibility that the x and y buffers contain at least numValidPoints of data. If any format 
        /// transformations needed outside of later by the graphics routines. For best performance,
        /// convert before calling this method. Code assumes all buffers are valid if buffer address
        /// is not zero.
        /// Only valid points are sent to the draw engine.
        /// Handles any NumValidPoints between 0 and numPoints.
        /// </summary>
        /// <param name="xPos">x axis position buffer. It is assumed that these valid data run from array start to numValidPoints-1.</param>
        /// <param name="yPos">y axis amplitude buffer. It is assumed that these valid data run from array start to numValidPoints-1.</param>
        /// <param name="numPoints">number of points in the trace</param>
        /// <param name="validNumPoints">Number of valid points calculated by measurement</param>
        public virtual void Update<X, Y>(IList<X> xPos, IList<Y> yPos, int totalNumPoints, int validNumPoints)
        {
            if (validNumPoints <= 0)
                return;

            // Protect against user reporting more valid points than the length of their buffers.
            validNumPoints = Math.Min(validNumPoints, totalNumPoints);
            NumValidPoints = Math.Min(validNumPoints, Math.Min(xPos.Count, yPos.Count));

            RawData.IsYTraceOnly = false;
            if (RawData.Length != totalNumPoints)
            {
                RawData.ReSize(totalNumPoints);
            }

            if (typeof(X) == typeof(double) && typeof(Y) == typeof(double))
            {
                IList<double> xpos = (IList<double>) xPos;
                IList<double> ypos = (IList<double>) yPos;
                for (int i = 0; i < NumValidPoints; ++i)
                {
                    RawData.Update(i, xpos[i], ypos[i]);
                }
            }
            else if (typeof(X) == typeof(double) && typeof(Y) == typeof(float))
            {
                IList<double> xpos = (IList<double>) xPos;
                IList<float> ypos = (IList<float>) yPos;
                for (int i = 0; i < NumValidPoints; ++i)
                {
                    RawData.Update(i, xpos[i], ypos[i]);
                }
            }
            else if (typeof(X) == typeof(float) && typeof(Y) == typeof(double))
            {
                IList<float> xpos = (IList<float>) xPos;
                IList<double> ypos = (IList<double>) yPos;
                for (int i = 0; i < NumValidPoints; ++i)
                {
                    RawData.Update(i, xpos[i], ypos[i]);
                }
            }
            else if (typeof(X) == typeof(float) && typeof(Y) == typeof(float))
            {
                IList<float> xpos = (IList<float>) xPos;
                IList<float> ypos = (IList<float>) yPos;
                for (int i = 0; i < NumValidPoints; ++i)
                {
                    RawData.Update(i, xpos[i], ypos[i]);
                }
            }
            else
            {
                throw new ArgumentException("BasicTrace.Update(IList<X> xPos, IList<Y> yPos) is not supported");
            }

            if (m_parentIndex >= 0)
            {
                // check if this is the upper trace in a blue line combo plot
                // if so, we don't want to discard anything
                if (NumValidPoints < RawData.Length)
                {
                    this.DiscardOverlapping();
                }
                else
                {
                    // Otherwise, clear the old display regions so that all points are shown.
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xPos">x position</param>
        /// <param name="yPos">y amplitude</param>
        /// <param name="numPoints">Total number of points</param>
        /// <param name="numValidPoints">Number of valid points</param>
        public virtual void Update(double[] xPos, double[] yPos, int numPoints, int numValidPoints)
        {
            this.Update<double, double>(xPos, yPos, numPoints, numValidPoints);
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="validNumPoints">num of points to be displayed</param>
        public void Update(double xFirst, double xDelta, SpannedArray<float> yPos, int numPoints, int validNumPoints)
        {
            if (null == yPos || validNumPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   validNumPoints <= yPos.Length,
                                   String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", validNumPoints, yPos.Length));

            validNumPoints = Math.Min(numPoints, validNumPoints);
            NumValidPoints = Math.Min(validNumPoints, yPos.Length);

            RawData.IsYTraceOnly = true;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }

            RawData.XFirst = xFirst;
            RawData.XDelta = xDelta;
            RawData.Update(yPos, 0, 0, NumValidPoints);

            if (NumValidPoints == RawData.Length && m_parentCtl.CData[m_parentIndex].DispRegions != null)
            {
                m_parentCtl.CData[m_parentIndex].DispRegions = null;
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="validNumPoints">num of points to be displayed</param>
        public void Update(double xFirst, double xDelta, DoubleArray yPos, int numPoints, int validNumPoints)
        {
            if (null == yPos || validNumPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   validNumPoints <= yPos.Length,
                                   String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", validNumPoints, yPos.Length));

            validNumPoints = Math.Min(numPoints, validNumPoints);
            NumValidPoints = Math.Min(validNumPoints, yPos.Length);

            RawData.IsYTraceOnly = true;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }

            RawData.XFirst = xFirst;
            RawData.XDelta = xDelta;
            RawData.Update(yPos, 0, 0, NumValidPoints);

            if (NumValidPoints == RawData.Length && m_parentCtl.CData[m_parentIndex].DispRegions != null)
            {
                m_parentCtl.CData[m_parentIndex].DispRegions = null;
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="validNumPoints">num of points to be displayed</param>
        public void Update(double xFirst, double xDelta, SpannedArray<double> yPos, int numPoints, int validNumPoints)
        {
            if (null == yPos || validNumPoints <= 0)
            {
                return;
            }

            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   validNumPoints <= yPos.Length,
                                   String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", validNumPoints, yPos.Length));

            validNumPoints = Math.Min(validNumPoints, numPoints);
            validNumPoints = Math.Min(yPos.Length, validNumPoints);
            this.NumValidPoints = validNumPoints;

            this.RawData.IsYTraceOnly = true;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }

            this.RawData.XFirst = xFirst;
            this.RawData.XDelta = xDelta;
            this.RawData.Update(yPos, 0, 0, this.NumValidPoints);

            if (NumValidPoints == RawData.Length && m_parentCtl.CData[m_parentIndex].DispRegions != null)
            {
                m_parentCtl.CData[m_parentIndex].DispRegions = null;
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }

        public void Update(double xFirst, double xDelta, SAListValue<float> yPos, int numPoints, int numValidPoints)
        {
            if (yPos == null || xDelta <= 0 || numValidPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                       numValidPoints <= yPos.Length,
                       String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", numValidPoints, yPos.Length));

            XFirst = xFirst;
            // The raw arguments are kept so an x range change can decimate the trace again from
            // the original data.
            XDelta = xDelta;
            YPos = yPos;
            m_nativeYPos = null;
            NumPoints = numPoints;
            NumValidPoints = numValidPoints;
            if (m_parentCtl.AutoDecimationOn && numPoints > LENGTH_AFTER_DECIMATION)
            {
                GraphUtils.DecimationParameters paras = GraphUtils.GetDecimationParameters(xFirst, xDelta, numPoints, m_parentCtl.XMin, m_parentCtl.XRange);
                // The decimation buffer is allocated once and reused on later updates.
                if (m_yPosAfterDecimation == null)
                {
                    m_yPosAfterDecimation = new float[LENGTH_AFTER_DECIMATION];
                }
                double decimationFactor;
                int validNumPointAfterDecimation = MathUtilities.DecimateKeepMaxMin(yPos.RefArray as float[],
                                                                yPos.RefArrayInnerOffset + Convert.ToInt32(paras.DecimationOffset / xDelta),
                                                                paras.ActualNumPoints,
                                                                m_yPosAfterDecimation, 0, m_yPosAfterDecimation.Length, out decimationFactor);
                decimationFactor = decimationFactor < 1 ? 1 : decimationFactor;
                // A factor below 1 would stretch the x step and the point count, so it is raised
                // to 1.
                int numPointToDisplay = (int)(Math.Min(paras.ActualNumPoints, numValidPoints) / decimationFactor);
                // Example: 8000 visible points reduced by a factor of 2 gives 4000 points, each 2
                // * xDelta apart.
                Update(xFirst + paras.DecimationOffset, xDelta * decimationFactor, m_yPosAfterDecimation, validNumPointAfterDecimation, numPointToDisplay);
            }
            else
            {
                Update(xFirst, xDelta, (float[])yPos.RefArray, yPos.RefArrayInnerOffset, numPoints, numValidPoints);
            }
        }

        public void Update(double xFirst, double xDelta, NativeSingleListValue yPos, int numPoints, int numValidPoints)
        {
            if (yPos == null || xDelta <= 0 || numValidPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                       numValidPoints <= yPos.Length,
                       String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", numValidPoints, yPos.Length));

            XFirst = xFirst;
            XDelta = xDelta;
            m_nativeYPos = yPos;
            NumPoints = numPoints;
            NumValidPoints = numValidPoints;
            if (m_parentCtl.AutoDecimationOn && numPoints > LENGTH_AFTER_DECIMATION)
            {
                GraphUtils.DecimationParameters paras = GraphUtils.GetDecimationParameters(xFirst, xDelta, numPoints, m_parentCtl.XMin, m_parentCtl.XRange);
                if (_nativeYPosAfterDecimation == null)
                {
                    _nativeYPosAfterDecimation = ArrayUtil.Allocate(_nativeYPosAfterDecimation, LENGTH_AFTER_DECIMATION);
                }
                double decimationFactor;
                int validNumPointAfterDecimation = MathUtilities.DecimateKeepMaxMin(yPos.RefArray,
                                                                Convert.ToInt32(paras.DecimationOffset / xDelta),
                                                                paras.ActualNumPoints,
                                                                _nativeYPosAfterDecimation, 0, _nativeYPosAfterDecimation.Length, out decimationFactor);
                decimationFactor = decimationFactor < 1 ? 1 : decimationFactor;
                int numPointToDisplay = (int)(Math.Min(paras.ActualNumPoints, numValidPoints) / decimationFactor);
                Update(xFirst + paras.DecimationOffset, xDelta * decimationFactor, _nativeYPosAfterDecimation, validNumPointAfterDecimation, numPointToDisplay);
            }
            else
            {
                Update(xFirst, xDelta, yPos.RefArray, 0, numPoints, numValidPoints);
            }
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="numValidPoints">num of points to be displayed</param>
        public void Update(double xFirst, double xDelta, ArraySegmentEx<float> yPos, int numPoints, int numValidPoints)
        {
            if (null == yPos || numValidPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   numValidPoints <= yPos.Length,
                                   String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", numValidPoints, yPos.Length));
            Update(xFirst, xDelta, yPos.InnerArray(), yPos.InnerLowerBound, numPoints, numValidPoints);
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="numValidPoints">num of points to be displayed</param>
        public void Update(double xFirst, double xDelta, NativeArray<float> yPos, int numPoints, int numValidPoints)
        {
            if (null == yPos || numValidPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   numValidPoints <= yPos.Length,
                                   String.Format("(numValidPoints({0})) must be <= yPos.Length({1})", numValidPoints, yPos.Length));
            Update(xFirst, xDelta, yPos, 0, numPoints, numValidPoints);
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <param name="xFirst">Swept start val or Fixed center freq</param>
        /// <param name="xDelta">span/total number of points</param>
        /// <param name="yPos">Y Axis displayed amplitude values</param>
        /// <param name="numPoints">Total Num Points</param>
        /// <param name="numValidPoints">num of points to be displayed</param>
        public void Update<T>(double xFirst, double xDelta, T[] yPos, int numPoints, int numValidPoints)
        {
            this.Update(xFirst, xDelta, yPos, 0, numPoints, numValidPoints);
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        private void Update<T>(double xFirst, double xDelta, T[] yPos, int yPosOffset, int totalNumPoints, int validNumPoints)
        {
            if (null == yPos || validNumPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   yPosOffset + validNumPoints <= yPos.Length,
                                   String.Format("(yPosOffset({0}) + validNumPoints({1})) must be <= yPos.Length({2})", yPosOffset, validNumPoints, yPos.Length));

            validNumPoints = Math.Min(validNumPoints, totalNumPoints);
            NumValidPoints = Math.Min(validNumPoints, Math.Max(yPos.Length - yPosOffset, 0));

            RawData.IsYTraceOnly = true;
            if (RawData.Length != totalNumPoints)
            {
                RawData.ReSize(totalNumPoints);
            }

            RawData.XFirst = xFirst;
            RawData.XDelta = xDelta;
            RawData.Update(yPos, yPosOffset, 0, NumValidPoints);

            if (NumValidPoints == RawData.Length && m_parentCtl.CData[m_parentIndex].DispRegions != null)
            {
                m_parentCtl.CData[m_parentIndex].DispRegions = null;
            }
            UpdateDrawEngineData();
            UpdateViewParams();
        }

        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        private void Update(double xFirst, double xDelta, NativeArray<float> yPos, int yPosOffset, int totalNumPoints, int validNumPoints)
        {
            if (null == yPos || validNumPoints <= 0)
            {
                return;
            }
            AssertUtil.DebugAssert("BasicTrace.Update()",
                                   yPosOffset + validNumPoints <= yPos.Length,
                                   String.Format("(yPosOffset({0}) + validNumPoints({1})) must be <= yPos.Length({2})", yPosOffset, validNumPoints, yPos.Length));

            validNumPoints = Math.Min(validNumPoints, totalNumPoints);
            NumValidPoints = Math.Min(validNumPoints, Math.Max(yPos.Length - yPosOffset, 0));

            RawData.IsYTraceOnly = true;
            if (RawData.Length != totalNumPoints)
            {
                RawData.ReSize(totalNumPoints);
            }

            RawData.XFirst = xFirst;
            RawData.XDelta = xDelta;
            RawData.Update(yPos, yPosOffset, 0, NumValidPoints);

            if (NumValidPoints == RawData.Length && m_parentCtl.CData[m_parentIndex].DispRegions != null)
            {
                m_parentCtl.CData[m_parentIndex].DispRegions = null;
            }
            UpdateDrawEngineData();
            UpdateViewParams();
        }


        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <remarks>
        /// xData can represent either time or frequency 
        /// </remarks>
        /// <param name="xFirst">first data point of xDatas</param>
        /// <param name="xEnd">last data point of xDatas</param>
        /// <param name="xDelta">delta between x values: 1/datasize</param>
        /// <param name="yPos">y data containing cumulative average points</param>
        /// <param name="numPoints">data size</param>
        /// <param name="numValidPoints">number of valid points</param>
        /// <remarks>
        /// lastIndex corresponds to xEnd, and its x value is 0
        /// </remarks>
        public virtual void UpdateFromEnd(double xFirst, double xEnd, double xDelta, SpannedArray<float> yPos, int numPoints, int numValidPoints)
        {
            int xPoints = 0;

            int currentIndex = Convert.ToInt32((-xFirst) / xDelta);       //index of last data point

            int counter = 0;

            if (currentIndex > (numPoints - 1))
            {
                counter = currentIndex - (numPoints - 1);
            }

            if (numValidPoints <= 0)
            {
                return;
            }

            RawData.IsYTraceOnly = false;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }
            int numValidPointsInLoop = numValidPoints;

            if (numValidPoints > numPoints)
            {
                numValidPointsInLoop = numPoints;
            }

            if (yPos.Length != 0)
            {
                for (int i = numPoints - 1; i > (numPoints - numValidPointsInLoop - 1); --i)
                {
                    RawData.Update(i, xPoints-- * xDelta + xEnd, yPos[yPos.Length - counter - numPoints + i]);
                }
            }
            NumValidPoints = numValidPoints;

            if (m_parentIndex >= 0)
            {
                if ((NumValidPoints < RawData.Length) || (counter > 0))
                {
                    DiscardOverlappingInfront(currentIndex);
                }
                else
                {
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }


        /// <summary>
        /// Updates the internal display data array with the new data.   
        /// </summary>
        /// <remarks>
        /// xData can represent either time or frequency 
        /// </remarks>
        /// <param name="xFirst">first data point of xDatas</param>
        /// <param name="xEnd">last data point of xDatas</param>
        /// <param name="xDelta">delta between x values: 1/datasize</param>
        /// <param name="yPos"> a buffer holding the data to display</param>
        /// <param name="numPoints">data size</param>
        /// <param name="numValidPoints">number of valid points</param>
        public virtual void UpdateFromBeginning(double xFirst, double xEnd, double xDelta, SpannedArray<float> yPos, int numPoints, int numValidPoints, bool IsMeasRunning)
        {
            int currentIndex = 0;
            int lastIndex = Convert.ToInt32((xEnd) / xDelta);       //index of last data point

            int startingIndex = Convert.ToInt32(xFirst / xDelta);

            if (numValidPoints <= 0)
            {
                return;
            }

            RawData.IsYTraceOnly = false;
            if (RawData.Length != numPoints)
            {
                RawData.ReSize(numPoints);
            }

            int numValidPointsInLoop = 0;
            int counter = 0;
            int offsetIndex = 0;

            if (numValidPoints > (numPoints + startingIndex))
            {
                numValidPointsInLoop = numPoints;
                offsetIndex = startingIndex;

                if (IsMeasRunning)
                {
                    counter = numPoints;
                }
                else
                {
                    counter = numValidPoints;
                }
            }

            else
            {
                numValidPointsInLoop = (numValidPoints - startingIndex);
                // Otherwise only the samples past startingIndex are shown, read from the end of
                // yPos.
                counter = numValidPointsInLoop;
                offsetIndex = 0;
            }

            if (yPos.Length != 0)
            {
                for (int i = 0; i < numValidPointsInLoop; ++i)
                {
                    RawData.Update(i, currentIndex++ * xDelta + xFirst, yPos[yPos.Length - counter + offsetIndex + i]);
                }
            }
            NumValidPoints = numValidPoints;

            if (m_parentIndex >= 0)
            {
                if ((NumValidPoints < RawData.Length) || (startingIndex > 0))
                {
                    DiscardOverlappingPoints(lastIndex, startingIndex);
                }
                else
                {
                    if (m_parentCtl.CData[m_parentIndex].DispRegions != null)
                    {
                        m_parentCtl.CData[m_parentIndex].DispRegions = null;
                    }
                }
            }

            UpdateDrawEngineData();
            UpdateViewParams();
        }


        /// <summary>
        /// Updates the internal display data array with new complex trace data.
        /// The data array in the DisplayTrace contains the magnitudes of
        /// the complex data. 
        /// </summary>
        /// <param name="firstSymbolIndex">Index of first data point</param>
        /// <param name="symbolDelta">Delta between symbols.</param>
        /// <param name="real"> the buffer holding the real data to display</param>
        /// <param name="imag"> the buffer holding the imaginary data to display</param>
        /// <param name="validNumPoints">number of valid points</param>
        public void UpdateComplexTrace(double firstSymbolIndex, double symbolDelta, SpannedArray<float> real, SpannedArray<float> imag, int validNumPoints)
        {
            NumValidPoints = Math.Min(validNumPoints, Math.Min(real.Length, imag.Length));

            RawData.IsYTraceOnly = false;
            if (RawData.Length != NumValidPoints)
            {
                RawData.ReSize(NumValidPoints);
            }

            for (int i = 0; i < NumValidPoints; ++i)
            {
                RawData.Update(i, real[i], imag[i]);
            }

            m_parentCtl.CData[m_parentIndex].XFirst = firstSymbolIndex;
            m_parentCtl.CData[m_parentIndex].XDelta = symbolDelta;
            m_parentCtl.CData[m_parentIndex].DataXYSet(null, real.ToArray(), imag.ToArray(), NumValidPoints, 0);
        }

        /// <summary>
        /// Updates the internal display data array with new complex trace data.
        /// The data array in the DisplayTrace contains the magnitudes of
        /// the complex data. 
        /// </summary>
        /// <param name="firstSymbolIndex">Index of first data point</param>
        /// <param name="symbolDelta">Delta between symbols.</param>
        /// <param name="real"> the buffer holding the real data to display</param>
        /// <param name="imag"> the buffer holding the imaginary data to display</param>
        /// <param name="validNumPoints">number of valid points</param>
        public void UpdateComplexTrace(double firstSymbolIndex, double symbolDelta, double[] real, double[] imag, int validNumPoints)
        {
            NumValidPoints = Math.Min(validNumPoints, Math.Min(real.Length, imag.Length));

            RawData.IsYTraceOnly = false;
            if (RawData.Length != NumValidPoints)
            {
                RawData.ReSize(NumValidPoints);
            }

            for (int i = 0; i < NumValidPoints; ++i)
            {
                RawData.Update(i, real[i], imag[i]);
            }

            m_parentCtl.CData[m_parentIndex].XFirst = firstSymbolIndex;
            m_parentCtl.CData[m_parentIndex].XDelta = symbolDelta;
            m_parentCtl.CData[m_parentIndex].DataXYSet(null, real, imag, NumValidPoints, 0);
        }

        #region --- Display engine functions ---
        // This function assumes that the xData and yData lengths are equalized
        // when the internal array is updated.
        /// <summary>
        /// Updates the parents draw engine data, which is what actually gets displayed.
        /// </summary>
        private void UpdateDrawEngineData()
        {
            if (m_parentIndex < 0) // Do nothing if don't have a parent
            {
                return;
            }

            bool userTraceView = (ViewMode && (m_xRange.RangeBegin != m_startFreq || m_xRange.RangeEnd != m_stopFreq)) ? true : false;

            if (!On || userTraceView)
            {
                if (m_parentCtl.CData[m_parentIndex].Count > 0)
                {
                    m_parentCtl.CData[m_parentIndex].Clear();
                }
                return;
            }

            SpannedArray<double> xpdata = null;
            SpannedArray<float> ypdata = null;

            if (RawData.Length > 0)
            {
                if (m_parentCtl.Coordinate.IsLinLogAuto && m_parentCtl.Coordinate.YScale == ScaleType.Lin)
                {
                    if (m_traceBuffer.Length < RawData.Length)
                    {
                        m_traceBuffer = new SpannedArray<float>(RawData.Length);
                    }

                    for (int i = 0; i < RawData.Length; ++i)
                    {
                        m_traceBuffer[i] = (float)Math.Log10(RawData[i].Y);
                    }

                    xpdata = RawData.X;
                    ypdata = m_traceBuffer;
                }
                else
                {
                    xpdata = RawData.X;
                    ypdata = RawData.Y;
                }

                bool onePointStepLine = m_onePtLine && DrawMode == TraceDrawMode.Step && RawData.Length == 1;
                // if we're doing a step line with only 1 point, 
                // draw the line the width of the display
                if (onePointStepLine)
                {
                    xpdata = new SpannedArray<double>(2);
                    ypdata = new SpannedArray<float>(2);
                    ypdata[0] = (float)RawData[0].Y;
                    ypdata[1] = (float)RawData[0].Y;
                    double htemp = RawData[0].X;
                    double xRange = m_parentCtl.Coordinate.HorzDoubleRange.RangeEnd - m_parentCtl.Coordinate.HorzDoubleRange.RangeBegin;
                    xpdata[0] = htemp - xRange / 2.0;
                    xpdata[1] = htemp + xRange / 2.0;
                }

                if (RawData.IsYTraceOnly && !onePointStepLine)
                {
                    m_parentCtl.CData[m_parentIndex].XFirst = RawData.XFirst;
                    m_parentCtl.CData[m_parentIndex].XDelta = RawData.XDelta;

                    m_parentCtl.CData[m_parentIndex].DataSet(ypdata.ToArray(), false, false, RawData.Length, 0);
                }
                else
                {
                    m_parentCtl.CData[m_parentIndex].DataXYSet(xpdata.ToArray(), ypdata.ToArray(), null, xpdata.Length, 0);
                }
            }
            else
            {
                if (m_parentCtl.CData[m_parentIndex].Count > 0)
                {
                    m_parentCtl.CData[m_parentIndex].Clear();
                }
            }
        }

        /// <summary>
        /// Draws the trace, assumes color, points, etc are already set. Apply any necessary
        /// transformations before calling
        /// </summary>
        /// <param name="m">The Coordinate system</param>
        /// <param name="g">The Graphics object</param>
        public virtual void Draw(CoordMap m, Graphics g)
        {
            // if its off or don't have enough display points, return;
            // its the caller's responsibility to make sure we aren't squeezing too many into a single pixel
            if (!m_active || NumValidPoints < 1 || RawData.Length == 0)
            {
                return;
            }

            if (RawData.Length != m_viewTrace.Length)
            {
                m_viewTrace = new PointF[RawData.Length];
            }

            // transform all points, not only the valid ones
            m.TransformFloatStr(RawData, m_viewTrace, m_xRange, m_xScaleType);

            // just a data point, draw it in.
            if (RawData.Length == 1)
            {
                PointF start = new PointF(m.HorzIntRange.RangeBegin, m_viewTrace[0].Y);
                PointF end = new PointF(m.HorzIntRange.RangeEnd, m_viewTrace[0].Y);
                g.DrawLine(PenBrushFontFactory.GetPen(CurrentColor), start, end);
            }
            else if (DrawMode == TraceDrawMode.Step)
            {
                PointF[] arc = new PointF[4];
                // Each step goes flat to the midpoint in x, then vertical, then to the next point,
                // so the level changes halfway between samples.
                for (int i = 0; i < m_viewTrace.Length - 1; i++)
                {
                    arc[0] = m_viewTrace[i];
                    arc[1] = new PointF((m_viewTrace[i].X + m_viewTrace[i + 1].X) / 2, m_viewTrace[i].Y);
                    arc[2] = new PointF(arc[1].X, m_viewTrace[i + 1].Y);
                    arc[3] = m_viewTrace[i + 1];
                    g.DrawLines(PenBrushFontFactory.GetPen(CurrentColor), arc);
                }
            }
            else if (DrawMode == TraceDrawMode.Slope)
            {
                g.DrawLines(PenBrushFontFactory.GetPen(CurrentColor), m_viewTrace);
            }
        }

        /// <summary>
        /// The current x axis view range
        /// </summary>
        public DoubleRange ViewXRange
        {
            get
            {
                return m_xRange;
            }
        }

        /// <summary>
        /// The current x axis view scaling
        /// </summary>
        public ScaleType ViewXScale
        {
            get
            {
                return m_xScaleType;
            }
            set
            {
                m_xScaleType = value;
            }
        }

        /// <summary>
        /// Tells the trace to use the parent coordinate instead of
        /// figuring out what the range is by looking at the data. Useful
        /// for time plots and measurement dependent traces
        /// </summary>
        public bool UseParentCoordinate { get; set; }

        /// <summary>
        /// on of off
        /// </summary>
        public bool On
        {
            get
            {
                return m_active;
            }
            set
            {
                if (m_active != value)
                {
                    m_active = value;
                    SetUpColor();
                    UpdateDrawEngineData();
                }
            }
        }

        /// <summary>
        /// Whether in view or normal mode
        /// </summary>
        public bool ViewMode
        {
            get
            {
                return m_view;
            }
            set
            {
                if (m_view != value)
                {
                    m_view = value;
                    SetUpColor();
                    UpdateDrawEngineData();
                }
            }
        }

        /// <summary>
        /// Show annotation (i.e. labels) for specified traces
        /// that are on or in view mode.
        /// </summary>
        public bool AnnotationOn
        {
            get
            {
                return m_annotationOn;
            }
            set
            {
                if (m_annotationOn != value)
                {
                    m_annotationOn = value;
                }
            }
        }

        /// <summary>
        /// Gets the display data in CCL-compliant form for precise
        /// point locations down to the last bits of double precision
        /// </summary>
        public DisplayTrace RawData
        {
            get
            {
                return m_displayTrace;
            }
        }
        #endregion


        #region --- Properties ---

        public double XFirst { get; private set; }

        public double XDelta { get; private set; }

        public SAListValue<float> YPos { get; private set; }

        public int NumPoints { get; private set; }

        public int NumValidPoints { get; set; }

        public DoubleRange XRange
        {
            get
            {
                return m_xRange;
            }
        }

        /// <summary>
        /// Whether to connect the one point line together
        /// This is in here so that the single pixel sweeping will connect the one point line together.
        /// </summary>
        public bool OnePointLine
        {
            get
            {
                return m_onePtLine;
            }
            set
            {
                m_onePtLine = value;
            }
        }

        /// <summary>
        /// Span start frequency when the Partial Spectrum View snippent was set
        /// Used for AnalysisView ShowMeasLogAndMeasDesc()
        /// </summary>
        public double StartFreq
        {
            get
            {
                return m_startFreq;
            }
            set
            {
                m_startFreq = value;
            }
        }

        /// <summary>
        /// Span stop frequency when the Partial Spectrum View snippent was set
        /// Used for AnalysisView ShowMeasLogAndMeasDesc()
        /// </summary>
        public double StopFreq
        {
            get
            {
                return m_stopFreq;
            }
            set
            {
                m_stopFreq = value;
            }
        }

        private bool m_syncViewXWithParent;
        public bool SyncViewXWithParent
        {
            get
            {
                return m_syncViewXWithParent;
            }
            set
            {
                m_syncViewXWithParent = value;
            }
        }

        #endregion

    } // end BasicTrace class


} // end namespace Agilent.SA.Graph
