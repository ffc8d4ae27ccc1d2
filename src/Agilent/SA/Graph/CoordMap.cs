/*
 * Maps measurement data to device pixels for a graph pane and keeps a draw-engine scale and grid
 * in step with that mapping. Horizontal and vertical data ranges, pixel ranges, scale types and
 * clip settings live in the fields. The property setters recompute the vertical range from the
 * reference level, per-division size or linear min and max, then push it into the scale through
 * UpdateYScale. The transform methods read only this shared state, so range and pixel updates (for
 * example through UpdateRanges) must come before transforming a trace. YScaleChanged fires after
 * every YScale assignment.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows;



namespace Agilent.SA.Graph {
    public class CoordMap {
        public event EventHandler YScaleChanged;

        // Drawing area, in device units
        private int m_yDiv = 10;
        /// <summary>
        /// Top (m_vI1) and bottom (m_vI2) pixel rows; YTransformFloat maps the low end of the data
        /// range to m_vI2, so larger values land higher on screen.
        /// </summary>
        private int m_vI1;
        private int m_vI2;

        // Data ranges
        private double m_vD1;
        /// <summary>
        /// Vertical range in mapping units: log10 of the linear limits in log mode with LinLogAuto,
        /// otherwise the raw values such as the reference-level span.
        /// </summary>
        private double m_vD2;

        // Drawing area, in device units
        private int m_hI1;
        /// <summary>
        /// Left (m_hI1) and right (m_hI2) pixel columns used by every horizontal transform and by
        /// the horizontal clamp.
        /// </summary>
        private int m_hI2;

        // Data ranges
        private double m_hD1;
        /// <summary>
        /// Horizontal data range; the HorzDoubleRange setter also copies it into the scale's
        /// XDataMin and XDataMax.
        /// </summary>
        private double m_hD2;

        // Clip or extrapolate?
        private bool m_vClip;
        /// <summary>
        /// When set, transforms clamp results to the pixel range instead of returning points
        /// outside it.
        /// </summary>
        private bool m_hClip;

        // Log or linear?
        private ScaleType m_xscale;
        private ScaleType m_yscale;

        //
        // Parameters used for log reference level mode
        //
        private double m_reflvl;
        /// <summary>
        /// In log mode without LinLogAuto, the vertical range is m_reflvl at the top and m_reflvl -
        /// m_yDiv * m_yscalePdiv at the bottom.
        /// </summary>
        private double m_yscalePdiv;

        //
        // Parameters used to store coordinate mapping in linear
        //
        private double m_yMin;
        /// <summary>
        /// Linear vertical limits; they feed the range in linear mode and in log mode with
        /// LinLogAuto, and they drive the annotation values in linear mode.
        /// </summary>
        private double m_yMax;

        /// <summary>
        /// Percentages of the pane height by which the vertical clamp reaches past the top and
        /// bottom edges; they are also sent to the grid as its data perimeter.
        /// </summary>
        private double m_topClipPerc;
        private double m_bottomClipPerc;

        private UnitConversion m_yunits;

        /// <summary>
        /// Scale.
        /// </summary>
        private Xsa.Presentation.DrawEngineBase.Scale m_scale;

        /// <summary>
        /// Grid
        /// </summary>
        private Xsa.Presentation.DrawEngineBase.Grid m_grid;

        /// <summary>
        /// Selects log mode driven by the linear limits (taking log10 of them) instead of by
        /// reference level and per-division size.
        /// </summary>
        private bool m_isLinLogAuto;

        /// <summary>
        /// While true, UpdateYScale stops writing the vertical range into the scale.
        /// </summary>
        private bool m_useVerticalMapPosition;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xStart"></param>
        /// <param name="xStop"></param>
        /// <param name="yMax"></param>
        /// <param name="yMin"></param>
        public CoordMap(double xStart, double xStop, double yMax, double yMin, Xsa.Presentation.DrawEngineBase.Scale theScale, UnitConversion yUnits, Xsa.Presentation.DrawEngineBase.Grid theGrid) {
            // The scale and grid are stored before any property setter runs, because the setters
            // write into them. In log reference-level mode, the last two setters leave the range
            // at yMin..yMax; for example, yMax 0 and yMin -100 give 10 per division, reference 0,
            // and a range of -100..0.
            m_scale = theScale;
            m_grid = theGrid;
            m_yunits = yUnits;
            HorzDoubleRange = new DoubleRange(xStart, xStop);
            VertDoubleRange = new DoubleRange(yMin, yMax);
            VertClip = true;
            HorzClip = true;
            m_yMin = yMin;
            m_yMax = yMax;
            m_xscale = ScaleType.Lin;
            m_yscale = ScaleType.Log;
            YScalePerDiv = (yMax - yMin) / m_yDiv;
            ReferenceLvl = yMax;
            m_scale.YStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)DrawEngine.YAxisType.Log;
            m_scale.XStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)DrawEngine.XAxisType.Linear;
        }

        #region scale drawing band
        /// <summary>
        /// Builds the pane rectangle from the pixel ranges: left and top from the range starts,
        /// width m_hI2 - m_hI1, height m_vI2 - m_vI1. It is then converted to the draw-engine
        /// rectangle type.
        /// </summary>
        public Xsa.Presentation.DrawEngineBase.Rectangle DrawArea {
            get {
                System.Drawing.Rectangle azRect = new System.Drawing.Rectangle(HorzIntRange.RangeBegin, VertIntRange.RangeBegin
                    , HorzIntRange.RangeEnd - HorzIntRange.RangeBegin
                    , VertIntRange.RangeEnd - VertIntRange.RangeBegin);
                return (Xsa.Presentation.DrawEngineBase.Rectangle)azRect;
            }
        }
        #endregion scale drawing band

        /// <summary>
        /// Only stores the flag; the vertical range changes on the next SetYScale or range
        /// assignment, not here.
        /// </summary>
        public bool IsLinLogAuto {
            get { return m_isLinLogAuto; }
            set { m_isLinLogAuto = value; }
        }


        /// <summary>
        /// Value for the i-th horizontal gridline counted from the top. Linear: 0..100 with 10
        /// divisions and i = 3 gives 100 - 10 * 3 = 70. Log: reference 0 with 10 per division and i
        /// = 3 gives -30.
        /// </summary>
        public double GetYAnnotVal(int i) {
            double thisYVal;
            if (YScale == ScaleType.Lin) {
                thisYVal = YMaxLin - ((YMaxLin - YMinLin) / YDivision * i);
            }
            else {
                thisYVal = ReferenceLvl - (i * YScalePerDiv);
            }
            return thisYVal;
        }

        /// <summary>
        /// Linlog or Log - defines the scale type (independant of units) for the graph
        /// </summary>
        public ScaleType XScale {
            [DebuggerStepThrough]
            get { return m_xscale; }
            // Only the scale's coordinate type is updated; the horizontal range is kept, and
            // XTransform applies log10 on its next call.
            set {
                m_xscale = value;
                m_scale.XCoordinate= (Xsa.Presentation.DrawEngineBase.XCoordType) (m_xscale == ScaleType.Lin ? DrawEngine.XCoordType.Linear : DrawEngine.XCoordType.Logarithmic);
            }
        }

        /// <summary>
        /// Linlog or Log - defines the scale type (independant of units) for the graph
        /// </summary>
        public ScaleType YScale {
            [DebuggerStepThrough]
            get { return m_yscale; }
            set {
                // The vertical range must be rebuilt for the new mode before listeners hear of the
                // change, so that they read consistent values. The event is raised with null
                // arguments.
                m_yscale = value;
                SetYScale();
                if (YScaleChanged != null) {
                    YScaleChanged(this, null);
                }
            }
        }

        #region scale drawing properties
        // scale things
        public double YMinLin {
            [DebuggerStepThrough]
            get { return m_yMin; }
            set {
                m_yMin = value;
                // In log mode without LinLogAuto, the mapping range comes from the reference level
                // and per-division size, so setting the linear min does not move it; the scale
                // still receives the current range unless the vertical map position is in use.
                if (m_yscale == ScaleType.Log) {
                    if (m_isLinLogAuto) {
                        m_vD1 = Math.Log10(m_yMin);
                    }
                }
                else if (m_yscale == ScaleType.Lin) {
                    m_vD1 = m_yMin;
                }
                UpdateYScale();
            }
        }
        /// <summary>
        /// Same logic as YMinLin, applied to the top of the range.
        /// </summary>
        public double YMaxLin {
            [DebuggerStepThrough]
            get { return m_yMax; }
            set {
                m_yMax = value;
                if (m_yscale == ScaleType.Log) {
                    if (m_isLinLogAuto) {
                        m_vD2 = Math.Log10(m_yMax);
                    }
                }
                else if (m_yscale == ScaleType.Lin) {
                    m_vD2 = m_yMax;
                }
                UpdateYScale();
            }
        }

        /// <summary>
        /// Rebuilds m_vD1 and m_vD2 from whichever stored inputs the current mode uses. For
        /// example, reference 0 with 10 per division and 10 divisions gives -100..0. The result is
        /// then offered to the scale.
        /// </summary>
        protected virtual void SetYScale() {
            {
                if (m_yscale == ScaleType.Log) {
                    if (m_isLinLogAuto) {
                        m_vD1 = Math.Log10(m_yMin);
                        m_vD2 = Math.Log10(m_yMax);
                    }
                    else {
                        m_vD1 = m_reflvl - (m_yDiv * m_yscalePdiv);
                        m_vD2 = m_reflvl;
                    }
                }
                else {
                    m_vD1 = m_yMin;
                    m_vD2 = m_yMax;
                }
                UpdateYScale();
            }
        }

        /// <summary>
        /// Sends the vertical range to the scale unless vertical map position mode has taken over
        /// positioning.
        /// </summary>
        private void UpdateYScale() {
            if (!m_useVerticalMapPosition) {
                m_scale.YMin = m_vD1;
                m_scale.YMax = m_vD2;
            }
        }

        /// <summary>
        /// Rounds the display rectangle's edges to whole pixels, then adopts the measurement-side
        /// ranges. A range setter runs only when the range differs from the stored one, so
        /// unchanged ranges do not rebuild reference level or per-division size.
        /// </summary>
        public void UpdateRanges(Xsa.Presentation.DrawEngineBase.Scale measSideScaling, System.Windows.Rect displaySideScaling) {
            m_hI1 = Convert.ToInt32(Math.Round(displaySideScaling.Left));
            m_hI2 = Convert.ToInt32(Math.Round(displaySideScaling.Right));
            m_vI1 = Convert.ToInt32(Math.Round(displaySideScaling.Top));
            m_vI2 = Convert.ToInt32(Math.Round(displaySideScaling.Bottom));

            if (measSideScaling.XAxisMin != m_hD1 || measSideScaling.XAxisMax!=m_hD2) {
                HorzDoubleRange = new DoubleRange(measSideScaling.XAxisMin, measSideScaling.XAxisMax);
            }
            if (measSideScaling.YMin != m_vD1 || measSideScaling.YMax != m_vD2) {
                VertDoubleRange = new DoubleRange(measSideScaling.YMin
                    , measSideScaling.YMax);
            }

        }

        // Vertical transform
        public IntRange VertIntRange {
            // Returns a new range each call; the setter changes only the pixel rows and does not
            // touch the scale.
            [DebuggerStepThrough]
            get { return new IntRange(m_vI1, m_vI2); }
            [DebuggerStepThrough]
            set {
                m_vI1 = value.RangeBegin;
                m_vI2 = value.RangeEnd;
            }
        }

        public IntRange HorzIntRange {
            [DebuggerStepThrough]
            get { return new IntRange(m_hI1, m_hI2); }
            [DebuggerStepThrough]
            set {
                m_hI1 = value.RangeBegin;
                m_hI2 = value.RangeEnd;
            }
        }

        /// <summary>
        /// Derives all other vertical state from a new range. In log mode without LinLogAuto,
        /// -100..0 gives 10 per division and reference 0. With LinLogAuto, 1..1000 stores 1 and
        /// 1000 as the linear limits, a log range of 0..3, 0.3 per division and reference 3.
        /// </summary>
        public DoubleRange VertDoubleRange {
            [DebuggerStepThrough]
            get { return new DoubleRange(m_vD1, m_vD2); }
            set {
                m_vD1 = value.RangeBegin;
                m_vD2 = value.RangeEnd;

                // See if we are to pop the ref level off the range
                if (m_yscale == ScaleType.Log) {
                    if (m_isLinLogAuto) {

                        m_yMin = m_vD1;
                        m_yMax = m_vD2;
                        // If m_vD1 <= 0, the following two lines will be an error.
                        m_vD1 = Math.Log10(m_vD1);
                        m_vD2 = Math.Log10(m_vD2);
                    }
                    m_yscalePdiv = (m_vD2 - m_vD1) / m_yDiv;
                    m_reflvl = m_vD2;
                }
                else {
                    // Keeps the linear limits in step, so a later SetYScale or GetYAnnotVal sees
                    // this range.
                    m_yMin = m_vD1;
                    m_yMax = m_vD2;
                }
                UpdateYScale();
            }
        }
        // Horizontal plotting range
        public DoubleRange HorzDoubleRange {
            [DebuggerStepThrough]
            get { return new DoubleRange(m_hD1, m_hD2); }
            [DebuggerStepThrough]
            set {
                // The scale's data extents follow every horizontal range change, while the pixel
                // columns stay as they were.
                m_hD1 = value.RangeBegin;
                m_hD2 = value.RangeEnd;
                m_scale.XDataMin = m_hD1;
                m_scale.XDataMax = m_hD2;
            }
        }

        // Vertical clip modes
        public bool VertClip {
            // Affects only YTransformFloat's clamp to the extended clip band.
            [DebuggerStepThrough]
            get { return m_vClip; }
            [DebuggerStepThrough]
            set { m_vClip = value; }
        }
        /// <summary>
        /// Affects the X transforms and the extra clamping in the point and trace transforms.
        /// </summary>
        public bool HorzClip {
            [DebuggerStepThrough]
            get { return m_hClip; }
            [DebuggerStepThrough]
            set { m_hClip = value; }
        }
        #endregion scale drawing properties

        #region transforms
        // Horizontal Transform (just in the horizontal direction, based on current range)
        public int XTransform(double xVal) {
            // Uses the stored horizontal range and scale type; the overloads below accept any
            // range and type.
            return XTransform(xVal, HorzDoubleRange, XScale);
        }
        public float XTransformFloat(double xVal) {
            return XTransformFloat(xVal, HorzDoubleRange, XScale);
        }

        // Horizontal Transform (just in the horizontal direction)
        public int XTransform(double xVal, DoubleRange xRange, ScaleType xScale) {
            int iVal = -1;

            // polar scale and Y range are identical
            if (xScale == ScaleType.Polar) {
                // In polar mode the vertical range replaces any range passed in.
                xRange = VertDoubleRange;
            }

            if (xScale == ScaleType.Log) {
                iVal = (int)Math.Round(m_hI1 + ((Math.Log10(xVal) - Math.Log10(xRange.RangeBegin)) * (m_hI2 - m_hI1) / (Math.Log10(xRange.RangeEnd) - Math.Log10(xRange.RangeBegin))));
            }
            else {
                iVal = (int)Math.Round(m_hI1 + ((xVal - xRange.RangeBegin) * (m_hI2 - m_hI1) / (xRange.RangeEnd - xRange.RangeBegin)));
            }

            if (m_hClip) {
                iVal = Math.Min(iVal, HorzIntRange.RangeEnd);
                iVal = Math.Max(iVal, HorzIntRange.RangeBegin);
            }

            return iVal;
        }

        /// <summary>
        /// Same mapping as XTransform without rounding, so sub-pixel positions survive for float
        /// drawing.
        /// </summary>
        public float XTransformFloat(double xVal, DoubleRange xRange, ScaleType xScale) {
            float dVal = -1;

            // polar scale and Y range are identical
            if (xScale == ScaleType.Polar) {
                xRange = VertDoubleRange;
            }

            if (xScale == ScaleType.Log) {
                dVal = (float)(m_hI1 + ((Math.Log10(xVal) - Math.Log10(xRange.RangeBegin)) * (m_hI2 - m_hI1) / (Math.Log10(xRange.RangeEnd) - Math.Log10(xRange.RangeBegin))));
            }
            else {
                dVal = (float)(m_hI1 + ((xVal - xRange.RangeBegin) * (m_hI2 - m_hI1) / (xRange.RangeEnd - xRange.RangeBegin)));
            }

            if (m_hClip) {
                dVal = Math.Min(dVal, (float)HorzIntRange.RangeEnd);
                dVal = Math.Max(dVal, (float)HorzIntRange.RangeBegin);
            }

            return dVal;
        }

        // Y Scale parameters
        public double YScalePerDiv {
            [DebuggerStepThrough]
            get { return m_yscalePdiv; }
            // An equal value returns early and leaves the range and scale untouched; any other
            // value rebuilds the range through SetYScale.
            set {
                if (m_yscalePdiv != value) {
                    m_yscalePdiv = value;
                    SetYScale();
                }
            }
        }
        public double ReferenceLvl {
            [DebuggerStepThrough]
            get { return m_reflvl; }
            // As with YScalePerDiv, only a changed value triggers SetYScale.
            set {
                if (m_reflvl != value) {
                    m_reflvl = value;
                    SetYScale();
                }
            }
        }


        // Vertical transform (just in the vertical direction, based on the current range)
        public virtual int YTransform(double yVal) {
            return (int)YTransformFloat(yVal);
        }

        /// <summary>
        /// Inputs are in linear units only in log mode with LinLogAuto, where they are converted to
        /// log10 first; in every other mode the value is mapped as given.
        /// </summary>
        public virtual float YTransformFloat(double yVal) {
            if (m_isLinLogAuto) {
                if (m_yscale == ScaleType.Log) {
                    if (yVal <= 0) {
                        //  If log mode, the minimun yVal is based on m_vD1 which is a minimum for the pane.
                        yVal = m_vD1 - Math.Abs(m_vD1) * m_bottomClipPerc / 100;
                    }
                    else {
                        yVal = Math.Log10(yVal);
                    }
                }
            }

            // Inverted mapping: m_vD1 lands on m_vI2 and m_vD2 on m_vI1. With rows 0..400 and
            // range -100..0, -50 maps to 400 + 50 * -400 / 100 = 200.
            float iVal = (float)(m_vI2 + (((yVal - m_vD1) * (m_vI1 - m_vI2)) / (m_vD2 - m_vD1)));

            if (m_vClip) {
                // The clamp band reaches past the pane by the clip percentages of its height; 5%
                // on a 0..400 pane allows -20..420.
                int clipEnd = m_vI1 - (int)((m_topClipPerc / 100) * (m_vI2 - m_vI1));
                int clipBegin = m_vI2 + (int)((m_bottomClipPerc / 100) * (m_vI2 - m_vI1));

                if (iVal < clipEnd) {
                    iVal = clipEnd;
                }
                if (iVal > clipBegin) {
                    iVal = clipBegin;
                }
                // NaN passes both comparisons above because they are false for NaN, so it needs
                // this separate check to end at the bottom edge.
                if (Double.IsNaN(iVal)) {
                    iVal = clipBegin;
                }
            }

            return iVal;
        }

        // Combined Transforms

        public System.Drawing.PointF TransformFloat(PointDStr val) {
            return TransformFloat(val, HorzDoubleRange, XScale);
        }
        /// <summary>
        /// Uses the integer X and Y transforms, so the float point holds whole-pixel positions.
        /// </summary>
        public System.Drawing.PointF TransformFloatStr(PointDStr val) {
            return TransformFloatStr(val, HorzDoubleRange, XScale);
        }
        public System.Drawing.PointF TransformFloatStr(PointDStr val, DoubleRange xRange, ScaleType xType) {

            float x = XTransform(val.X, xRange, xType);
            float y = YTransform(val.Y);


            if (m_hClip) {
                if (x < m_hI1) {
                    x = m_hI1;
                }
                if (x > m_hI2) {
                    x = m_hI2;
                }
            }

            return new System.Drawing.PointF(x, y);
        }

        /// <summary>
        /// Float counterpart of Transform; it keeps sub-pixel X and Y.
        /// </summary>
        public System.Drawing.PointF TransformFloat(PointDStr val, DoubleRange xRange, ScaleType xType) {

            float x = XTransformFloat(val.X, xRange, xType);
            float y = YTransformFloat(val.Y);

            if (m_hClip) {
                if (x < m_hI1) {
                    x = m_hI1;
                }
                if (x > m_hI2) {
                    x = m_hI2;
                }
            }

            return new System.Drawing.PointF(x, y);
        }

        public System.Drawing.Point Transform(PointDStr val) {
            return Transform(val, HorzDoubleRange, XScale);
        }

        public System.Drawing.Point TransformStr(PointDStr val) {
            return TransformStr(val, HorzDoubleRange, XScale);
        }

        /// <summary>
        /// Converts one point to whole pixels; X is held inside m_hI1..m_hI2 when horizontal clip
        /// is on, while Y is handled by YTransform's own clip.
        /// </summary>
        public System.Drawing.Point Transform(PointDStr val, DoubleRange xRange, ScaleType xType) {

            int x = XTransform(val.X, xRange, xType);
            int y = YTransform(val.Y);

            if (m_hClip) {
                if (x < m_hI1) {
                    x = m_hI1;
                }
                if (x > m_hI2) {
                    x = m_hI2;
                }
            }

            return new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Performs the same steps as Transform with the same arguments.
        /// </summary>
        public System.Drawing.Point TransformStr(PointDStr val, DoubleRange xRange, ScaleType xType) {

            int x = XTransform(val.X, xRange, xType);
            int y = YTransform(val.Y);


            if (m_hClip) {
                if (x < m_hI1) {
                    x = m_hI1;
                }
                if (x > m_hI2) {
                    x = m_hI2;
                }
            }

            return new System.Drawing.Point(x, y);
        }

        public void Transform(PointDStr[] input, System.Drawing.Point[] output) {
            Transform(input, output, HorzDoubleRange, XScale);
        }

        public void TransformFloat(DisplayTrace input, System.Drawing.PointF[] output) {
            TransformFloat(input, output, HorzDoubleRange, XScale);
        }

        public void TransformFloatStr(DisplayTrace input, System.Drawing.PointF[] output) {
            TransformFloatStr(input, output, HorzDoubleRange, XScale);
        }

        /// <summary>
        /// Writes nothing when the lengths differ or the trace is empty, so the caller's array
        /// keeps its old contents. The caller must size output to match the input trace.
        /// </summary>
        public void TransformFloat(DisplayTrace input, System.Drawing.PointF[] output, DoubleRange xRange, ScaleType sType) {
            if (input.Length != output.Length) {
                return;
            }
            if (input.Length <= 0) {
                return;
            }
            int i;

            // leftStart keeps the last index clamped on the left and rightStart the first index
            // clamped on the right; -1 and traceSize mean none, so the fill loops below do
            // nothing.
            int leftStart = -1;
            int rightStart;
            int traceSize = input.Length;
            rightStart = traceSize;

            // Do non-clipped stuff
            for (i = 0; i < traceSize; i++) {
                PointDStr thisPt = input[i];
                float x = this.XTransformFloat(thisPt.X, xRange, sType);
                float y = this.YTransformFloat(thisPt.Y);
                if (m_hClip) {
                    if (x < m_hI1) {
                        x = m_hI1;
                        leftStart = i;
                    }
                    if (x > m_hI2) {
                        x = m_hI2;
                        if (rightStart >= traceSize) {
                            rightStart = i;
                        }
                    }
                }
                output[i].X = x;
                output[i].Y = y;

            }

            // Do clipped vertical pts on left
            for (i = 0; i < leftStart; i++) {
                output[i].Y = output[leftStart].Y;
            }

            // Do clipped vertical pts on right
            for (i = rightStart; i < output.Length; i++) {
                output[i].Y = output[rightStart].Y;
            }

        }

        /// <summary>
        /// Same steps as TransformFloat with the same arguments and outputs.
        /// </summary>
        public void TransformFloatStr(DisplayTrace input, System.Drawing.PointF[] output, DoubleRange xRange, ScaleType sType) {
            if (input.Length != output.Length) {
                return;
            }
            if (input.Length <= 0) {
                return;
            }
            int i;

            int leftStart = -1;
            int rightStart;
            int traceSize = input.Length;
            rightStart = traceSize;

            // Do non-clipped stuff
            for (i = 0; i < traceSize; i++) {
                PointDStr thisPt = input[i];
                float x = this.XTransformFloat(thisPt.X, xRange, sType);
                float y = this.YTransformFloat(thisPt.Y);
                if (m_hClip) {
                    if (x < m_hI1) {
                        x = m_hI1;
                        leftStart = i;
                    }
                    if (x > m_hI2) {
                        x = m_hI2;
                        if (rightStart >= traceSize) {
                            rightStart = i;
                        }
                    }
                }
                output[i].X = x;
                output[i].Y = y;

            }

            // Do clipped vertical pts on left
            for (i = 0; i < leftStart; i++) {
                output[i].Y = output[leftStart].Y;
            }

            // Do clipped vertical pts on right
            for (i = rightStart; i < output.Length; i++) {
                output[i].Y = output[rightStart].Y;
            }

        }


        /// <summary>
        /// Integer version of the trace transform, with the same length checks, clamping and edge Y
        /// fill.
        /// </summary>
        public void Transform(PointDStr[] input, System.Drawing.Point[] output, DoubleRange xRange, ScaleType sType) {
            if (input.Length != output.Length) {
                return;
            }
            if (input.Length == 0) {
                return;
            }
            int i;

            int leftStart = -1;
            int rightStart;
            int traceSize = input.Length;
            rightStart = traceSize;

            // Do non-clipped stuff
            for (i = 0; i < traceSize; i++) {
                int x = this.XTransform(input[i].X, xRange, sType);
                int y = this.YTransform(input[i].Y);
                if (m_hClip) {
                    if (x < m_hI1) {
                        x = m_hI1;
                        leftStart = i;
                    }
                    if (x > m_hI2) {
                        x = m_hI2;
                        if (rightStart >= traceSize) {
                            rightStart = i;
                        }
                    }
                }
                output[i].X = x;
                output[i].Y = y;
            }

            // Do clipped vertical pts on left
            for (i = 0; i < leftStart; i++) {
                output[i].Y = output[leftStart].Y;
            }
            // Do clipped vertical pts on right
            for (i = rightStart; i < output.Length; i++) {
                output[i].Y = output[rightStart].Y;
            }
        }

        public int YDivision {
            get { return m_yDiv; }
            // Zero or negative values are ignored. The per-division size is recomputed from the
            // current range before SetYScale, so a log reference-level range of -100..0 stays put:
            // 5 divisions give 20 each, and 0 - 5 * 20 = -100.
            set {
                if (value > 0) {
                    m_yDiv = value;
                    m_yscalePdiv = (m_vD2 - m_vD1) / m_yDiv;
                    SetYScale();
                }
            }
        }

        #endregion transforms

        // Constants determine clip amount   Adjusts amount of clipping. 
        //                                             25 means outside of 25
        //                                             0 means right at edge
        //                                             -25 means inside of 25
        private void SetUpClipRegion() {
            // Left and right margins are zero; only the top and bottom percentages reach the grid.
            Agilent.SA.Graph.DrawEngine.Perimeter myPerim;
            myPerim = new Agilent.SA.Graph.DrawEngine.Perimeter(0.0, m_topClipPerc, 0.0, m_bottomClipPerc,  Agilent.SA.Graph.DrawEngine.PerimeterUnit.Percentage);
            m_grid.DataPerimeter = myPerim;
        }
        public double TopClipPercent {
            get { return m_topClipPerc; }
            set {
                // The new value also widens or narrows YTransformFloat's clamp band on its next
                // call.
                m_topClipPerc = value; SetUpClipRegion();
            }
        }
        public double BottomClipPercent {
            get { return m_bottomClipPerc; }
            set {
                m_bottomClipPerc = value; SetUpClipRegion();
            }
        }



        /// <summary>
        /// Only stores the flag; the scale's vertical range is left as is until the next
        /// UpdateYScale.
        /// </summary>
        public bool UseVerticalMapPosition {
            get { return m_useVerticalMapPosition; }
            set { m_useVerticalMapPosition = value; }
        }
    }
}
