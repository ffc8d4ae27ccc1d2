/*
 * Draws and edits two limit lines kept as parallel frequency and amplitude arrays: the upper line
 * is drawn for the fail type and the lower line for the pass type. UpdateMaskDisplay copies the
 * arrays into two DisplayTraces. ComputeMaskPoints turns one trace into a filled polygon through
 * the CoordMap and records which points lie left of, right of, above or below the view.
 * DrawMaskMarkers, WithinMarker and UpdateMaskValues all read that record to place markers and
 * arrows, pick the point under the mouse, and move it before raising MaskValuesUpdated. Hue rings,
 * chosen by theme and editing state, supply the fill colour. With the parameterless constructor,
 * Coordinate must be set before any state, opacity or drawing call, because only that first
 * assignment creates the rings, traces and marker bitmap.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using  Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types; // for graphical control enums
using Keysight.SA.Data;
 

namespace Agilent.SA.Graph
{
	public class Mask : IDisposable
	{
		/// <summary>
		/// Converts between data values and pixels: its int ranges are pixel bounds and its double
		/// ranges are data bounds, and every calculation below reads both kinds.
		/// </summary>
		private CoordMap  m_coordinate;
		/// <summary>
		/// Working copies of the limit arrays. UpdateMaskData reloads them on every paint, and the
		/// crossover step overwrites one edge point in them without touching the source arrays.
		/// </summary>
		private DisplayTrace    m_upperTrace;  
		private DisplayTrace m_lowerTrace;

        /// <summary>
        /// Raised only by UpdateMaskValues after a point has been moved, with null event data.
        /// </summary>
        public event EventHandler MaskValuesUpdated;

		
		private bool m_state; 
		private bool m_trigger;
        /// <summary>
        /// These are stored by reference, so UpdateMaskValues writes its edits straight into the
        /// caller's arrays. The frequency array sets each line's length, so its amplitude array
        /// must be at least as long.
        /// </summary>
        private double[] m_upperFreqValues;
        private double[] m_upperAmplValues;
        private double[] m_lowerFreqValues;
        private double[] m_lowerAmplValues;       
        /// <summary>
        /// While MaskState is on, MaskType decides which single line is filled and edited. While
        /// only MaskTrigger is on, TriggerMask decides whether the fail line, the pass line or both
        /// are filled.
        /// </summary>
        private FmtMaskType m_maskType;
        private FmtTriggerMask m_triggerMask;
        private FmtGraphicalControl m_graphControl = FmtGraphicalControl.FmtDensity;
        /// <summary>
        /// m_rawPoints holds one unclamped pixel point per limit point and backs markers and hit
        /// testing. m_points is the clamped copy with three closing points added, used as the fill
        /// polygon. ComputeMaskPoints rebuilds both on every call.
        /// </summary>
        private PointF[] m_rawPoints;
        private PointF[] m_points;	
		private Bitmap    m_marker;
		/// <summary>
		/// Number of markers laid out by the last DrawMaskMarkers call. WithinMarker tests only
		/// that many points.
		/// </summary>
		private int m_markerCount;

        private enum MarkerPoisiton { Top, Bottom, Left, Right, OnScreen };
        private Arrow m_arrow;
        /// <summary>
        /// Counts of points whose frequency lies left or right of the visible range. Each
        /// ComputeMaskPoints call resets and recounts them.
        /// </summary>
        private int m_offScreenLeft;
        private int m_offScreenRight;
        /// <summary>
        /// One entry per limit point, parallel to m_rawPoints, giving where the point lies relative
        /// to the view. It decides marker drawing, arrow drawing and hit box shape.
        /// </summary>
        private MarkerPoisiton[] m_markerPosition;
        /// <summary>
        /// Index of the first and the last point inside the horizontal view, or -1 when there is
        /// none. When only one point is inside, exactly one of the two holds it.
        /// </summary>
        private int m_firstDisplayedMarker = -1;
        private int m_lastDisplayedMarker = -1;
        /// <summary>
        /// Index picked by WithinMarker, or -1. UpdateMaskValues writes at this index, so
        /// WithinMarker must have succeeded first.
        /// </summary>
        private int m_selectedMarker = -1;
        private enum StartStop { start, stop };

        private int m_maskSpectralRed;
        private int m_maskSpectralGreen;
        private int m_maskSpectralBlue;
        double m_maskSpectralHue;
        private double m_maskSpectralOpacity;
        private double m_maskSpectralEditorOpacity;

        private int m_maskDensityRed;
        private int m_maskDensityGreen;
        private int m_maskDensityBlue;
        double m_maskDensityHue;
        private double m_maskDensityOpacity;
        private double m_maskDensityEditorOpacity;
        /// <summary>
        /// When true, the normal opacity rings stay active even while the mask is shown.
        /// </summary>
        private bool m_maskOpacityPreview;
        /// <summary>
        /// The ring that colours the fill, taken by UpdateColorRings from one of the four-entry
        /// sets below. The editor sets are used while the mask is shown and not previewed, and the
        /// normal sets otherwise.
        /// </summary>
        HueColorRings m_spectralHueColorRing;
        HueColorRings[] m_spectralHueRings;
        HueColorRings[] m_spectralEditorHueRings;
        HueColorRings m_densityHueColorRing;
        HueColorRings[] m_densityHueRings;
        HueColorRings[] m_densityEditorHueRings;

        private IEnumParameter m_themes;
        private Brush m_maskBrush;
        private Color m_maskColor;

        /// <summary>
        /// Leaves rings, traces and the marker bitmap null; assigning Coordinate afterwards runs
        /// Initialize.
        /// </summary>
        public Mask() { }

		public Mask(CoordMap coordinate) 
		{
            m_coordinate = coordinate;
		    Initialize();
		}

        /// <summary>
        /// Releases only the marker bitmap, so MaskMarker returns null afterwards.
        /// </summary>
        public void Dispose()
        {
            if (this.m_marker != null)
            {
                m_marker.Dispose();
                m_marker = null;
            }
        }

		public bool MaskState
		{
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;

                // Shown and not previewing counts as editing, so the editor opacities go to the
                // editor rings; otherwise the normal opacities go to the normal rings.
                // UpdateColorRings then switches the active ring to the matching set.
                if(m_state && !MaskOpacityPreview)
                {
                    m_spectralEditorHueRings[0].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[1].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[2].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[3].UpdateOpacity(m_maskSpectralEditorOpacity);
                 
                    m_densityEditorHueRings[0].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[1].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[2].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[3].UpdateOpacity(m_maskDensityEditorOpacity);
                    
                }
                else
                {
                    m_spectralHueRings[0].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[1].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[2].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[3].UpdateOpacity(m_maskSpectralOpacity);

                    m_densityHueRings[0].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[1].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[2].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[3].UpdateOpacity(m_maskDensityOpacity);
                }

                UpdateColorRings();
            }
		}

		public bool MaskTrigger
		{
			get { return m_trigger; }
			set { m_trigger = value; }
		}
        public FmtGraphicalControl FmtGraphControl
        {
            get { return m_graphControl; }
            set { m_graphControl = value; }
        }

		public Bitmap MaskMarker
		{
			get { return m_marker; }
		}

        public double[] UpperFreqValues
        {
            get { return m_upperFreqValues; }
            set { m_upperFreqValues = value; }
        }

        public double[] UpperAmplValues
        {
            get { return m_upperAmplValues; }
            set { m_upperAmplValues = value; }
        }

        public double[] LowerFreqValues
        {
            get { return m_lowerFreqValues; }
            set { m_lowerFreqValues = value; }
        }

        public double[] LowerAmplValues
        {
            get { return m_lowerAmplValues; }
            set { m_lowerAmplValues = value; }
        }

        public FmtMaskType MaskType
        {
            get { return m_maskType; }
            set { m_maskType = value; }
        }

        public FmtTriggerMask TriggerMask
        {
            get { return m_triggerMask; }
            set { m_triggerMask = value; }
        }  

        public int SelectedMarker
        {
            get { return m_selectedMarker; }
            set { m_selectedMarker = value; }
        }

		/// <summary>
		/// Builds the two empty traces, the arrow, the four ring sets and the marker bitmap. In
		/// each set, index 1 refers to the same object as index 0, so an opacity update reaches
		/// that ring twice.
		/// </summary>
		private void Initialize() 
		{
			m_upperTrace = new DisplayTrace(0);
			m_lowerTrace = new DisplayTrace(0);

			m_arrow = new Arrow();
			m_arrow.SymColor = Color.FromArgb(0, 255, 0);

			m_spectralHueRings = new HueColorRings[4];
            m_spectralHueRings[0] = new ThreeDHueColorRing();
            m_spectralHueRings[1] = m_spectralHueRings[0];
            m_spectralHueRings[2] = new MonoDColorRing();
            m_spectralHueRings[3] = new MonoColorRing();

            m_spectralEditorHueRings = new HueColorRings[4];
            m_spectralEditorHueRings[0] = new ThreeDHueColorRing();
            m_spectralEditorHueRings[1] = m_spectralEditorHueRings[0];
            m_spectralEditorHueRings[2] = new MonoDColorRing();
            m_spectralEditorHueRings[3] = new MonoColorRing();

            // Until Themes is set, index 0 of the normal sets stays the active ring.
            m_spectralHueColorRing = m_spectralHueRings[0];

            m_densityHueRings = new HueColorRings[4];
			m_densityHueRings[0] = new ThreeDHueColorRing();
            m_densityHueRings[1] = m_densityHueRings[0];
            m_densityHueRings[2] = new MonoDColorRing();
            m_densityHueRings[3] = new MonoColorRing();

            m_densityEditorHueRings = new HueColorRings[4];
            m_densityEditorHueRings[0] = new ThreeDHueColorRing();
            m_densityEditorHueRings[1] = m_densityEditorHueRings[0];
            m_densityEditorHueRings[2] = new MonoDColorRing();
            m_densityEditorHueRings[3] = new MonoColorRing();

            m_densityHueColorRing = m_densityHueRings[0];

			Assembly assembly = Assembly.GetExecutingAssembly();

            // A missing embedded bitmap throws FileNotFoundException, so setup fails instead of
            // leaving m_marker null. Pure white pixels are made transparent.
            using (Stream stream =
                assembly.GetManifestResourceStream(
                "Xsa.Presentation.Graphs.bitmaps.circle marker.png"))
            {
                if (stream == null)
                    throw new FileNotFoundException("Manifest: Xsa.Presentation.Graphs.bitmaps.circle marker.png");
                m_marker = new Bitmap(stream);
                m_marker.MakeTransparent(Color.FromArgb(255, 255, 255));
            }
		}

	    /// <summary>
	    /// Paint handler. When the mask is shown, only the MaskType line is filled and its markers
	    /// and arrows are drawn. When it is used only for triggering, TriggerMask picks the fail
	    /// line, the pass line or both, and no markers are drawn.
	    /// </summary>
	    public void UpdateMaskDisplay(DrawTraceEventArgs e)
	    {
            // Nothing to draw unless the mask is shown or used for triggering
            if (!MaskState && !MaskTrigger) return;

		    // Reloading on every paint also undoes the edge crossovers that the previous paint
		    // wrote into the traces.
		    UpdateMaskData(UpperFreqValues,
                UpperAmplValues,
                LowerFreqValues,
                LowerAmplValues);

	        if (MaskState)
	        {               
                if (MaskType == FmtMaskType.FmtTypeFail)
                {
                    if (!ComputeMaskPoints(FmtMaskType.FmtTypeFail)) return;
                    e.Graphics.FillPolygon(m_maskBrush, m_points);
                }
                else
		        {
                    if (!ComputeMaskPoints(FmtMaskType.FmtTypePass)) return;
                    e.Graphics.FillPolygon(m_maskBrush, m_points);
		        }
                // Markers use m_rawPoints rather than the clamped polygon points, so points above
                // or below the view keep their true positions for the arrows.
                DrawMaskMarkers(e.Graphics, m_rawPoints);    
                return;
            }

		    switch (TriggerMask)
		    {
                case FmtTriggerMask.FmtTriggerMaskFail:
		            if (!ComputeMaskPoints(FmtMaskType.FmtTypeFail)) return;
                    e.Graphics.FillPolygon(m_maskBrush, m_points);                    
                    break;
                case FmtTriggerMask.FmtTriggerMaskPass:
		            if (!ComputeMaskPoints(FmtMaskType.FmtTypePass)) return;
                    e.Graphics.FillPolygon(m_maskBrush, m_points);
		            break;
                // Both lines are filled here. The fail fill is skipped if it has no points, and
                // the pass computation then overwrites the shared marker state.
                default:
		            if (ComputeMaskPoints(FmtMaskType.FmtTypeFail))
                        e.Graphics.FillPolygon(m_maskBrush, m_points);
		            if (!ComputeMaskPoints(FmtMaskType.FmtTypePass)) return;
                    e.Graphics.FillPolygon(m_maskBrush, m_points);
		            break;
		    }
		}

        // Return true for valid limits, false for none displayed
        private bool ComputeMaskPoints(FmtMaskType maskType)
        {
            // Trace lengths come from the last UpdateMaskData call, so the arrays must be loaded
            // before this runs.
            int maskSize = maskType == FmtMaskType.FmtTypeFail ? 
                m_upperTrace.Length : m_lowerTrace.Length; 

            m_offScreenLeft = 0;
            m_offScreenRight = 0;

            // Return false if no limits
            if (maskSize == 0) return false;

            // Initialize position of markers
            m_markerPosition = new MarkerPoisiton[maskSize];

            // Preallocate real point buffer
            m_rawPoints = new PointF[maskSize];

            // Preallocate graph points buffer: data + start/stop/closing points
            int numPts = maskSize + 3;
            // Layout: indices 0 to maskSize-1 hold the data, maskSize holds the right baseline
            // point, maskSize+1 the left baseline point, and maskSize+2 a copy of point 0 that
            // closes the outline. With 4 limit points numPts is 7.
            m_points = new PointF[numPts];

            // Math Region
            float left = m_coordinate.HorzIntRange.RangeBegin;
            // The pixel bounds clamp the polygon, and the data bounds below classify the points.
            float right = m_coordinate.HorzIntRange.RangeEnd;
            float bottom = m_coordinate.VertIntRange.RangeBegin;
            float top = m_coordinate.VertIntRange.RangeEnd;

            double dLeft = m_coordinate.HorzDoubleRange.RangeBegin;
            double dRight = m_coordinate.HorzDoubleRange.RangeEnd;
            double dBottom = m_coordinate.VertDoubleRange.RangeBegin;
            double dTop = m_coordinate.VertDoubleRange.RangeEnd;

            double[] dataFreqVal = new double[maskSize];
            double[] dataAmplVal = new double[maskSize];

            // Index of the trace's last point. The backward scan uses it to decide which index
            // keeps a lone in-view point.
            double firstPoint;
            Agilent.Common.MemoryManager.SpannedArray<double> dataFreq;
            Agilent.Common.MemoryManager.SpannedArray<float> dataAmpl;
            if (maskType == FmtMaskType.FmtTypeFail)
            {
                firstPoint = m_upperTrace.Length - 1;
                dataFreq = this.m_upperTrace.X;
                dataAmpl = this.m_upperTrace.Y;
            }
            else
            {
                firstPoint = (this.m_lowerTrace.Length - 1);
                dataFreq = this.m_lowerTrace.X;
                dataAmpl = this.m_lowerTrace.Y;
            }

            // This copy is taken before any crossover edits the trace, so the classification below
            // uses the original values.
            for (int i = 0; i < maskSize; i++)
            {
                dataFreqVal[i] = dataFreq[i];
                dataAmplVal[i] = dataAmpl[i];
            }

            // Scans forward for the first point inside the horizontal view and counts the points
            // before it that lie below dLeft. If no point is in view, the loop runs to the end and
            // m_offScreenLeft counts every left point.
            for (int i = 0; i < maskSize; i++)
            {
                if (dataFreqVal[i] >= dLeft && dataFreqVal[i] <= dRight)
                {
                    m_firstDisplayedMarker = i;
                    break;
                }
                else
                {
                    m_firstDisplayedMarker = -1;
                    if (dataFreqVal[i] < dLeft) m_offScreenLeft++;
                }
                
            }

            // Scans backward for the last in-view point and counts the right-of-view points it
            // passes. When both scans stop on the same point, only one index keeps it: last if it
            // is the final trace point, first otherwise. Example: five points with only index 2 in
            // view give first 2 and last -1; with only index 4 in view they give first -1 and last
            // 4.
            for (int i = maskSize - 1; i >= 0 ; i--)
            {
                if (dataFreqVal[i] <= dRight && dataFreqVal[i] >= dLeft)
                {
                    m_lastDisplayedMarker = i;
                    if (m_lastDisplayedMarker != m_firstDisplayedMarker)
                        break;
                    if(m_lastDisplayedMarker == firstPoint)
                    {
                        m_firstDisplayedMarker = -1;
                        break;
                    }
                    else
                    {
                        m_lastDisplayedMarker = -1;
                        break;
                    }
                }
                else
                {
                    m_lastDisplayedMarker = -1;
                    if (dataFreqVal[i] > dRight) m_offScreenRight++;
                }
            }


            // Compute marker position location (needed for hit testing)
            for (int i = 0; i < maskSize; i++)
            {
                // Horizontal position is tested first, so a point both left of and above the view
                // is classed Left.
                if (dataFreqVal[i] < dLeft)
                    m_markerPosition[i] = MarkerPoisiton.Left;
                else if (dataFreqVal[i] > dRight)
                    m_markerPosition[i] = MarkerPoisiton.Right;
                else if (dataAmplVal[i] < dBottom)
                    m_markerPosition[i] = MarkerPoisiton.Bottom;
                else if (dataAmplVal[i] > dTop)
                    m_markerPosition[i] = MarkerPoisiton.Top;
                else
                    m_markerPosition[i] = MarkerPoisiton.OnScreen;
            }
            if(m_firstDisplayedMarker == -1 && m_lastDisplayedMarker == -1 && m_offScreenLeft == 0 && m_offScreenRight == 0)
            {
                //All values are offscreen.  Return false so that the limit line does not get drawn.
                return false;
            }
            // A start crossover is needed only when some points, but not all, lie left of the
            // screen.
            if (m_offScreenLeft > 0 && m_offScreenLeft < maskSize)
            {
                // Moves the last left point onto the left edge at the interpolated amplitude, so
                // the fill begins at the edge.
                CalculateOffScreenMarkerCrossover(StartStop.start, maskType);
            }
            // A stop crossover is needed only when some points, but not all, lie right of the
            // screen.
            if (m_offScreenRight > 0 && m_offScreenRight < maskSize)
            {
                // Moves the first right point onto the right edge in the same way.
                CalculateOffScreenMarkerCrossover(StartStop.stop, maskType);
            }

            // Translates from data to display coordinates
            m_coordinate.TransformFloatStr(
                maskType == FmtMaskType.FmtTypeFail ? 
                m_upperTrace : m_lowerTrace, m_rawPoints);

            // Create points for fill polygon
            for (int i = 0; i < maskSize; i++)
            {
                // Only the polygon copy is clamped to the vertical pixel range. m_rawPoints stays
                // unclamped for the arrows and the hit tests.
                m_points[i] = m_rawPoints[i];

                if (m_points[i].Y > top)
                    m_points[i].Y = top;

                if (m_points[i].Y < bottom)
                    m_points[i].Y = bottom;
            }

            // create left start point
            if (m_points[0].X > left)
                m_points[numPts - 2].X = m_points[0].X;
            else
                m_points[numPts - 2].X = left;

            // The baseline starts under the first point, or at the left edge when that point lies
            // further left. Fail lines close along the bottom bound and Pass lines along the top,
            // so each fill covers the band between its line and that edge.
            if (maskType == FmtMaskType.FmtTypeFail)
                m_points[numPts - 2].Y = bottom;
            else
                m_points[numPts - 2].Y = top;

            // create right stop point
            if (m_points[numPts - 4].X < right)
                m_points[numPts - 3].X = m_points[numPts - 4].X;
            else
                m_points[numPts - 3].X = right;

            // Index numPts - 4 is the last data point, so the right baseline point takes the
            // smaller of its X and the right bound.
            if (maskType == FmtMaskType.FmtTypeFail)
                m_points[numPts - 3].Y = bottom;
            else
                m_points[numPts - 3].Y = top;

            // close mask polygon
            m_points[numPts - 1].X = m_points[0].X;
            m_points[numPts - 1].Y = m_points[0].Y;

            // The colour comes from the active density or spectral ring at the stored hue, so
            // theme, opacity and state changes show on the next paint.
            if (FmtGraphControl == FmtGraphicalControl.FmtDensity)
            {
                m_maskColor = m_densityHueColorRing.GetColorAtHueInDegrees(MaskDensityHue);
            }
            else
            {
                m_maskColor = m_spectralHueColorRing.GetColorAtHueInDegrees(MaskSpectralHue);
            }

            m_maskBrush = PenBrushFontFactory.GetSolidBrush(m_maskColor);

            return true;
        }

        /// <summary>
        /// Stores the four arrays by reference and copies them into the traces, resizing a trace
        /// only when its length changes. Lengths come from the frequency arrays. An amplitude array
        /// shorter than its frequency array throws IndexOutOfRangeException, and a null array
        /// throws NullReferenceException.
        /// </summary>
        public void UpdateMaskData(
            double[] upperFreqValues, double[] upperAmplValues, 
            double[] lowerFreqValues, double[] lowerAmplValues)
        {
            int maskSizeRaw = upperFreqValues.Length;
            int maskSize = lowerFreqValues.Length;

            UpperFreqValues = upperFreqValues;
            UpperAmplValues = upperAmplValues;
            LowerFreqValues = lowerFreqValues;
            LowerAmplValues = lowerAmplValues;

            if (m_upperTrace.Length != maskSizeRaw) m_upperTrace.ReSize(maskSizeRaw);
            if (m_lowerTrace.Length != maskSize) m_lowerTrace.ReSize(maskSize);

            // Load mask points into DisplayTraces
            for (int i = 0; i < maskSizeRaw; ++i)
                m_upperTrace.Update(i, upperFreqValues[i], upperAmplValues[i]);
            for (int i = 0; i < maskSize; ++i)
                m_lowerTrace.Update(i, lowerFreqValues[i], lowerAmplValues[i]);
        }

        /// <summary>
        /// Replaces the outermost off-screen point next to the view with a point on the plot edge.
        /// Its amplitude is linearly interpolated between that point and its in-view neighbour. The
        /// work is done in pixel units and converted back, but the pixel scales cancel, so the
        /// result equals plain interpolation in data units. Only the trace changes.
        /// </summary>
        private void CalculateOffScreenMarkerCrossover(StartStop startStop, FmtMaskType maskType)
        {
            
            double vertPixelRange = m_coordinate.VertIntRange.RangeEnd - m_coordinate.VertIntRange.RangeBegin; 
            double horzPixelRange = m_coordinate.HorzIntRange.RangeEnd - m_coordinate.HorzIntRange.RangeBegin;

            double left = m_coordinate.HorzDoubleRange.RangeBegin;
            double right = m_coordinate.HorzDoubleRange.RangeEnd;
            double horzTotalRange = right - left;

            double bottom = m_coordinate.VertDoubleRange.RangeBegin;
            double top = m_coordinate.VertDoubleRange.RangeEnd;
            double vertTotalRange = top - bottom;

            // Data units per pixel on each axis. A zero pixel range makes these infinite.
            double horzPixelConversion = horzTotalRange / horzPixelRange;
            double vertPixelConversion = vertTotalRange / vertPixelRange;
            

            PointD p0 = new PointD(0, 0);
            PointD p1 = new PointD(0,0);
            PointD p2 = new PointD(0,0);
            int position = 0;
            double crossOverAmpl;

            DisplayTrace activeTrace;
            if(maskType == FmtMaskType.FmtTypeFail)
            {
                activeTrace = m_upperTrace;
            }
            else
            {
                activeTrace = m_lowerTrace;
            }

            if (startStop == StartStop.start)
            {
                // With ascending frequencies, position is the first point after the left run and
                // position - 1 is the last point left of the view.
                if (m_firstDisplayedMarker == -1)
                {
                    // With no first displayed marker, this picks the first point not left of the
                    // screen.
                    position = m_offScreenLeft;
                }
                else
                {
                    position = m_firstDisplayedMarker;
                }
                p0.X = 0;
                p0.Y = ((activeTrace[position-1].Y - activeTrace[position].Y)/vertPixelConversion);//Difference in pixel between the first offscreen marker and the first onscreen marker
                p1.X = ((activeTrace[position].X - activeTrace[position - 1].X)/horzPixelConversion);//Pixels between the end of the graph and the first onscreen marker
                p1.Y = 0;
                p2.X = (left - activeTrace[position-1].X)/horzPixelConversion;//Pixels between the first offscreen marker and the beggining of the graph.
                // Interpolates along the segment from (0, p0.Y) to (p1.X, 0) at p2.X. Example with
                // scales of 1: the points (0, -20) and (10, -40) with left = 4 give p0.Y = 20,
                // p2.Y = 12 and crossOverAmpl = -40 + 12 = -28.
                p2.Y = (((p2.X) - (p0.X)) * (p1.Y - p0.Y)) / (p1.X - p0.X) + p0.Y; 
                crossOverAmpl = activeTrace[position].Y + p2.Y*vertPixelConversion;

                if(maskType == FmtMaskType.FmtTypeFail)
                {
                    m_upperTrace.Update(position - 1, left, crossOverAmpl);
                }
                else
                {
                    m_lowerTrace.Update(position - 1, left, crossOverAmpl);
                }
            }
            else//stop
            {
                // Without a last displayed marker, position is the point just before the run of
                // points right of the view.
                if (m_lastDisplayedMarker == -1)
                {
                    position = activeTrace.Length - m_offScreenRight - 1;
                }
                else
                {
                    position = m_lastDisplayedMarker;
                }
                p0.X = ((activeTrace[position].X - activeTrace[position+1].X)/horzPixelConversion);//Pixels between the last onscreen marker and the the last offscreen marker
                p0.Y = 0;
                p1.X = 0;
                p1.Y = ((activeTrace[position+1].Y - activeTrace[position].Y)/vertPixelConversion);//Difference in pixels between the last onscreen marker and the last offscreen marker
                p2.X = (right - activeTrace[position+1].X)/horzPixelConversion;//Pixels between the last offscreen marker and the end of the graph
                // Mirror of the start case: p2.Y works out to p1.Y scaled by p2.X / p0.X. Example
                // with scales of 1: the points (90, -10) and (110, -30) with right = 100 give p2.Y
                // = -10 and crossOverAmpl = -30 - (-10) = -20.
                p2.Y = (((p0.X) - p2.X) * (p0.Y - p1.Y)) / (p0.X - p1.X) + p1.Y;
                crossOverAmpl = activeTrace[position+1].Y - p2.Y*vertPixelConversion;

                if (maskType == FmtMaskType.FmtTypeFail)
                {
                    m_upperTrace.Update(position + 1, right, crossOverAmpl);
                }
                else
                {
                    m_lowerTrace.Update(position + 1, right, crossOverAmpl);
                }                
            }
        }

		/// <summary>
		/// Draws a bitmap for each in-view point that is also inside the vertical range, one arrow
		/// at each edge crossing, and an arrow for every point above or below the view. It relies
		/// on the state from the ComputeMaskPoints call just made, and dataPoints must be the
		/// matching m_rawPoints.
		/// </summary>
		private void DrawMaskMarkers(Graphics g, PointF[] dataPoints)
		{
			int markerCount = 0;//Calculated below.  Determines how many markers to display

			// When both indices are set, the count is their inclusive span. When exactly one is
			// set (a single point in view), it is the total minus the off-screen points. Example:
			// five points, index 2 in view, two left and two right give 5 - 4 = 1.
			if(m_firstDisplayedMarker != -1 && m_lastDisplayedMarker != -1)
			{
                markerCount = m_lastDisplayedMarker - m_firstDisplayedMarker + 1;
			}
			else if(m_firstDisplayedMarker == -1 && m_lastDisplayedMarker == -1)
			{
			    markerCount = 0;
			}
			else//cases: first or last == -1, but not both.
			{
                int totalOffScreen = m_offScreenLeft + m_offScreenRight;
                markerCount = dataPoints.Length - totalOffScreen;
			}

			// The run starts at the first index, or at the last index when only that one is set.
			int markerStart = 0;
			if(m_firstDisplayedMarker == -1)
			{
				if(m_lastDisplayedMarker != -1)
				{
                    markerStart = m_lastDisplayedMarker;
				}
			}
			else
			{
                markerStart = m_firstDisplayedMarker;
			}
            Rectangle[] markerRect = new Rectangle[markerCount];//Hit Testing Rectangles
            Point[] offScreenPoints = new Point[markerCount];

			m_markerCount = markerCount;//save for hit testing

			for (int i = 0, j = markerStart; i < markerCount; i++, j++)
			{
				offScreenPoints[i].X = (int)dataPoints[j].X;
                offScreenPoints[i].Y = (int)dataPoints[j].Y;
                //Create the hit testing rectangle around the on screen markers
				Size size = m_marker.Size; 
                // The box is centred on the point and sized from the bitmap. Points above or below
                // the view get a box but no bitmap, because only OnScreen points are drawn.
                markerRect[i] = new Rectangle(offScreenPoints[i].X - size.Width / 2, offScreenPoints[i].Y - size.Height / 2, 
                    size.Width, size.Height);

                // Draw the marker if not off screen
				if (m_markerPosition[j] == MarkerPoisiton.OnScreen)
				{
					g.DrawImage(m_marker, markerRect[i]);
				}
			}

            //Draw the arrow symbols for the markers that are off screen.
		    if(m_offScreenLeft > 0)
		    {
		        // The last left point. With ascending frequencies, unless every point lies left of
		        // the view, ComputeMaskPoints has already moved it onto the left edge.
		        m_arrow.XPos = (int)dataPoints[m_offScreenLeft - 1].X;
		        m_arrow.YPos = (int)dataPoints[m_offScreenLeft - 1].Y;
                m_arrow.UpdateDirection(m_coordinate, (int)dataPoints[m_offScreenLeft - 1].X, 
                    (int)dataPoints[m_offScreenLeft - 1].Y);
                m_arrow.DrawLimitSymbol(m_coordinate, g);
		    }

            if (m_offScreenRight > 0)
            {
                // Index Length - m_offScreenRight is the first right point, the one the stop
                // crossover moves onto the right edge.
                m_arrow.XPos = (int)dataPoints[dataPoints.Length - m_offScreenRight].X;
                m_arrow.YPos = (int)dataPoints[dataPoints.Length - m_offScreenRight].Y;
                m_arrow.UpdateDirection(m_coordinate, (int)dataPoints[dataPoints.Length - m_offScreenRight].X,
                    (int)dataPoints[dataPoints.Length - m_offScreenRight].Y);
                m_arrow.DrawLimitSymbol(m_coordinate, g);

            }

            // Points above or below the view get an arrow even when they lie inside the horizontal
            // view.
            for (int i = 0; i < dataPoints.Length; i++)
            {
                if(m_markerPosition[i] == MarkerPoisiton.Top || m_markerPosition[i] == MarkerPoisiton.Bottom)
                {
                    m_arrow.XPos = (int) dataPoints[i].X;
                    m_arrow.YPos = (int) dataPoints[i].Y;
                    m_arrow.UpdateDirection(m_coordinate, (int)dataPoints[i].X,
                        (int)dataPoints[i].Y);
                    m_arrow.DrawLimitSymbol(m_coordinate, g);

                }
            }
		}

	    /// <summary>
	    /// Hit-tests the mouse against the layout from the last draw and sets SelectedMarker to the
	    /// hit index or -1. In-view markers are tried first using the bitmap size, then the left
	    /// and right edge crossings using a 10 by 10 box.
	    /// </summary>
	    public bool WithinMarker(Point ptData)
		{
			if(!MaskState)
			{
				m_selectedMarker = -1;
				return false;
			}
			bool bWithinMarker = false;
			int total = 0;
			int j = 0;

			// Uses the same start index as DrawMaskMarkers, so i + j walks the points the markers
			// were drawn for.
			if(m_firstDisplayedMarker == -1)
			{
			    if(m_lastDisplayedMarker != -1)
			    {
                    j = m_lastDisplayedMarker;			        
			    }
			}
			else
			{
			    j = m_firstDisplayedMarker;
			}

			total = m_markerCount;
			for(int i = 0; i < total; ++i)
			{
				// Raw points are unclamped, so a Top or Bottom point is tested at its true
				// off-view position, with MouseOnMarker shifting the box.
				Point markerPoint = new Point((int)m_rawPoints[i+j].X, (int)m_rawPoints[i+j].Y);
				if(MouseOnMarker(ptData, markerPoint, m_marker.Size.Width, m_marker.Size.Height, i + j))
				{
					m_selectedMarker = i + j;
					bWithinMarker = true;
					break;
				}
				else
				{
					m_selectedMarker = -1;
				}
			}

			// The edge tests run only when no in-view marker was hit, and a miss here clears the
			// selection again.
			if(m_offScreenLeft !=0 && !bWithinMarker)
			{
			    Point markerPoint = new Point((int) m_rawPoints[m_offScreenLeft - 1].X,
			        (int) m_rawPoints[m_offScreenLeft - 1].Y);
				if(MouseOnMarker(ptData, markerPoint, 10, 10, m_offScreenLeft - 1))
				{
				    bWithinMarker = true;
                    m_selectedMarker = m_offScreenLeft - 1;
				}
				else
				{
					m_selectedMarker = -1;
					bWithinMarker = false;
				}
			}
			if(m_offScreenRight !=0 && !bWithinMarker)
			{
                Point markerPoint = new Point((int) m_rawPoints[m_rawPoints.Length - m_offScreenRight].X,
                    (int) m_rawPoints[m_rawPoints.Length - m_offScreenRight].Y);
				if(MouseOnMarker(ptData, markerPoint, 10, 10, m_rawPoints.Length - m_offScreenRight))
				{
					bWithinMarker = true;
                    m_selectedMarker = m_rawPoints.Length - m_offScreenRight;
				}
				else
				{
					m_selectedMarker = -1;
					bWithinMarker = false;
				}
			}
			return bWithinMarker;
		}

		/// <summary>
		/// Builds an inclusive box around markerPt and tests the mouse against it. Left points get
		/// a box from X to X + width and Right points one from X - width to X. Top points get a box
		/// from Y + 4 to Y + height + 4 and Bottom points one from Y - height to Y; all other
		/// directions are centred. Example: a Left point at (50, 120) with a 10 by 10 box accepts X
		/// 50 to 60 and Y 115 to 125.
		/// </summary>
		private bool MouseOnMarker(Point mousePt, Point markerPt, int width, int height, int point)
		{
			bool bMouseOnMarker = false;
            int left, right, top, bottom;
            int textMarkerMargin = 4;

			if(m_markerPosition[point] == MarkerPoisiton.Left)
			{
				left = markerPt.X;
				right = markerPt.X + width;
			}
			else if(m_markerPosition[point] == MarkerPoisiton.Right)
			{
				left = markerPt.X - width;
				right = markerPt.X;
			}
			else
			{
				left = markerPt.X - width / 2;
				right = markerPt.X + width / 2;
			}

			if(m_markerPosition[point] == MarkerPoisiton.Top)
			{
                top = markerPt.Y + textMarkerMargin;
                bottom = markerPt.Y + height + textMarkerMargin;
			}
			else if(m_markerPosition[point] == MarkerPoisiton.Bottom)
			{
				top = markerPt.Y - height;
				bottom = markerPt.Y;
			}
			else
			{
				top = markerPt.Y - height / 2;
				bottom = markerPt.Y + height / 2;
			}

			if(mousePt.X < left || mousePt.X > right ||
				mousePt.Y < top || mousePt.Y > bottom)
			{
				bMouseOnMarker = false;
			}
			else
			{
				bMouseOnMarker = true;
			}

			return bMouseOnMarker;
		}

        /// <summary>
        /// Moves the selected point of the MaskType line to the mouse position, converted to data
        /// and clamped against its neighbours and the plot edges. SelectedMarker must hold a valid
        /// index from a successful WithinMarker; at -1 the array accesses throw. Edits go into the
        /// stored arrays, then the traces are reloaded and MaskValuesUpdated is raised.
        /// </summary>
        public void UpdateMaskValues(CoordMap theCoord, Point mousePosition)
        {
            double vertPixelRange = theCoord.VertIntRange.RangeEnd - theCoord.VertIntRange.RangeBegin;
            double horzPixelRange = theCoord.HorzIntRange.RangeEnd - theCoord.HorzIntRange.RangeBegin;

            double left = theCoord.HorzDoubleRange.RangeBegin;
            double right = theCoord.HorzDoubleRange.RangeEnd;
            double horzTotalRange = right - left;

            double bottom = theCoord.VertDoubleRange.RangeBegin;
            double top = theCoord.VertDoubleRange.RangeEnd;
            double vertTotalRange = top - bottom;

            double dLeftGraph = theCoord.HorzIntRange.RangeBegin;
            double dBottomGraph = theCoord.VertIntRange.RangeBegin;

            double horzPixelConversion = horzTotalRange / horzPixelRange;
            double vertPixelConversion = vertTotalRange / vertPixelRange;

            // The pixel X offset from the left bound scales into frequency from left, and the
            // pixel Y offset from the vertical range begin is subtracted from top. Example: pixels
            // 0 to 500 over 0 to 1000 give 2 per pixel, so X 125 maps to 250. Pixels 0 to 400 over
            // -100 to 0 give 0.25 per pixel, so Y 100 maps to -25.
            double dFreq = left + (mousePosition.X - dLeftGraph) * horzPixelConversion;
            double dAmpl = top - (mousePosition.Y - dBottomGraph) * vertPixelConversion;

            // Neighbour clamping applies only when both in-view indices are set; otherwise only
            // the plot edges limit the move. A point left of the view may move up to the next
            // point's frequency, and one right of it down to the previous point's.
            if (m_firstDisplayedMarker != -1 && m_lastDisplayedMarker != -1)
            {
                if (m_selectedMarker < m_firstDisplayedMarker)
                {
                    if (dFreq > (MaskType == FmtMaskType.FmtTypeFail ?
                        UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1]))
                    {
                        dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1];
                    }
                }
                else if (m_selectedMarker > m_lastDisplayedMarker)
                {
                    if (dFreq < (MaskType == FmtMaskType.FmtTypeFail ?
                        UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1]))
                    {
                        dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1];
                    }
                }
                else
                {
                    // The first displayed marker is held only below its right neighbour, and the
                    // last only above its left neighbour. The plot edge limits their other side.
                    if (m_firstDisplayedMarker == m_selectedMarker) // first displayed marker
                    {
                        if (dFreq > (MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1]))
                        {
                            dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                                UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1];
                        }
                    }
                    else if (m_lastDisplayedMarker == m_selectedMarker) // last displayed marker
                    {
                        if (dFreq < (MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1]))
                        {
                            dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                                UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1];
                        }
                    }
                    else //somewhere in between
                    {
                        // if more than next freq or less than prev freq, clamp to that neighbour
                        if (dFreq > (MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1]))
                        {
                            dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                                UpperFreqValues[m_selectedMarker + 1] : LowerFreqValues[m_selectedMarker + 1];
                        }
                        else if (dFreq < (MaskType == FmtMaskType.FmtTypeFail ?
                            UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1]))
                        {
                            dFreq = MaskType == FmtMaskType.FmtTypeFail ?
                                UpperFreqValues[m_selectedMarker - 1] : LowerFreqValues[m_selectedMarker - 1];
                        }
                    }
                }
            }

            // Constrain frequency between edges of plot
            if (dFreq < left)
            {
                dFreq = left;
            }
            else if (dFreq > right)
            {
                dFreq = right;
            }

            // Constrain amplitude between bolder of plot
            if (dAmpl < bottom)
            {
                dAmpl = bottom;
            }
            else if (dAmpl > top)
            {
                dAmpl = top;
            }

            // MaskType, not TriggerMask, picks the line written, which matches the line
            // ComputeMaskPoints laid out while the mask is shown.
            if (MaskType == FmtMaskType.FmtTypeFail)
            {
                UpperFreqValues[m_selectedMarker] = dFreq;
                UpperAmplValues[m_selectedMarker] = dAmpl;
            }
            else
            {
                LowerFreqValues[m_selectedMarker] = dFreq;
                LowerAmplValues[m_selectedMarker] = dAmpl;
            }

            // Reloading makes the next paint use the new value, and the event lets listeners read
            // the changed arrays.
            UpdateMaskData(UpperFreqValues, UpperAmplValues, LowerFreqValues, LowerAmplValues);

            if (MaskValuesUpdated != null)
                MaskValuesUpdated(this, null);
        }

        public CoordMap Coordinate
        {
            get { return m_coordinate; }
            // Initialize runs only when a null map is replaced, which is the path after the
            // parameterless constructor. Later assignments keep the existing rings, traces and
            // bitmap.
            set { CoordMap coordTemp = m_coordinate;
                m_coordinate = value;
                if(coordTemp == null) 
                    Initialize();
            }
        }

        public int MaskSpectralRed { get { return m_maskSpectralRed; } set { m_maskSpectralRed = value; } }
        public int MaskSpectralGreen { get { return m_maskSpectralGreen; } set { m_maskSpectralGreen = value; } }
        public int MaskSpectralBlue { get { return m_maskSpectralBlue; } set { m_maskSpectralBlue = value; } }

        public int MaskDensityRed { get { return m_maskDensityRed; } set { m_maskDensityRed = value; } }
        public int MaskDensityGreen { get { return m_maskDensityGreen; } set { m_maskDensityGreen = value; } }
        public int MaskDensityBlue { get { return m_maskDensityBlue; } set { m_maskDensityBlue = value; } }

        /// <summary>
        /// ComputeMaskPoints reads these hues on every call, so a change shows on the next paint
        /// with no further work.
        /// </summary>
        public double MaskSpectralHue { get { return m_maskSpectralHue; } set { m_maskSpectralHue = value; } }
        public double MaskDensityHue { get { return m_maskDensityHue; } set { m_maskDensityHue = value; } }

        /// <summary>
        /// Each opacity setter updates all four rings of its set and then reselects the active
        /// ring. A new value is visible only while its set is active: the normal sets when the mask
        /// is hidden or previewed, the editor sets when it is shown and not previewed.
        /// </summary>
        public double MaskSpectralOpacity
        {
            get
            {
                return m_maskSpectralOpacity;
            }
            set
            {
                m_maskSpectralOpacity = value;
                m_spectralHueRings[0].UpdateOpacity(m_maskSpectralOpacity);
                m_spectralHueRings[1].UpdateOpacity(m_maskSpectralOpacity);
                m_spectralHueRings[2].UpdateOpacity(m_maskSpectralOpacity);
                m_spectralHueRings[3].UpdateOpacity(m_maskSpectralOpacity);

                UpdateColorRings();
            }
        }

        public double MaskDensityOpacity
        {
            get
            {
                return m_maskDensityOpacity;
            }
            set
            {
                m_maskDensityOpacity = value;
                m_densityHueRings[0].UpdateOpacity(m_maskDensityOpacity);
                m_densityHueRings[1].UpdateOpacity(m_maskDensityOpacity);
                m_densityHueRings[2].UpdateOpacity(m_maskDensityOpacity);
                m_densityHueRings[3].UpdateOpacity(m_maskDensityOpacity);

                UpdateColorRings();
            }
        }

        public double MaskSpectralEditorOpacity
        {
            get
            {
                return m_maskSpectralEditorOpacity;
            }
            set
            {
                m_maskSpectralEditorOpacity = value;
                m_spectralEditorHueRings[0].UpdateOpacity(m_maskSpectralEditorOpacity);
                m_spectralEditorHueRings[1].UpdateOpacity(m_maskSpectralEditorOpacity);
                m_spectralEditorHueRings[2].UpdateOpacity(m_maskSpectralEditorOpacity);
                m_spectralEditorHueRings[3].UpdateOpacity(m_maskSpectralEditorOpacity);

                UpdateColorRings();
            }
        }

        public double MaskDensityEditorOpacity
        {
            get
            {
                return m_maskDensityEditorOpacity;
            }
            set
            {
                m_maskDensityEditorOpacity = value;
                m_densityEditorHueRings[0].UpdateOpacity(m_maskDensityEditorOpacity);
                m_densityEditorHueRings[1].UpdateOpacity(m_maskDensityEditorOpacity);
                m_densityEditorHueRings[2].UpdateOpacity(m_maskDensityEditorOpacity);
                m_densityEditorHueRings[3].UpdateOpacity(m_maskDensityEditorOpacity);

                UpdateColorRings();
            }
        }

        /// <summary>
        /// Uses the same branching as MaskState. Turning preview on while the mask is shown moves
        /// the active ring back to the normal set, so the normal opacity can be seen.
        /// </summary>
        public bool MaskOpacityPreview
        {
            get
            {
                return m_maskOpacityPreview;
            }
            set
            {
                m_maskOpacityPreview = value;
                if (MaskState && !m_maskOpacityPreview)
                {
                    m_spectralEditorHueRings[0].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[1].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[2].UpdateOpacity(m_maskSpectralEditorOpacity);
                    m_spectralEditorHueRings[3].UpdateOpacity(m_maskSpectralEditorOpacity);

                    m_densityEditorHueRings[0].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[1].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[2].UpdateOpacity(m_maskDensityEditorOpacity);
                    m_densityEditorHueRings[3].UpdateOpacity(m_maskDensityEditorOpacity);
                }
                else
                {
                    m_spectralHueRings[0].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[1].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[2].UpdateOpacity(m_maskSpectralOpacity);
                    m_spectralHueRings[3].UpdateOpacity(m_maskSpectralOpacity);

                    m_densityHueRings[0].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[1].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[2].UpdateOpacity(m_maskDensityOpacity);
                    m_densityHueRings[3].UpdateOpacity(m_maskDensityOpacity);
                }

                UpdateColorRings();
            }
        }

        public IEnumParameter Themes
        {
            get { return m_themes; }
            // Reselects the active rings at once, so the next paint uses the new theme.
            set { m_themes = value; UpdateColorRings(); }
        }

        /// <summary>
        /// Picks the density and spectral rings by theme, from the editor sets or from the normal
        /// sets. With no Themes nothing changes, and a theme value not listed keeps the current
        /// rings. Example: Hybrid while the mask is shown and not previewed selects index 2 of the
        /// editor sets.
        /// </summary>
        private void UpdateColorRings()
        {
            if (Themes != null)
            {
                if (MaskState && !MaskOpacityPreview)
                {                    
                    switch ((Agilent.SA.Types.Themes)Themes.Value)
                    {
                        case Agilent.SA.Types.Themes.Dark:
                        case Agilent.SA.Types.Themes.Adaptive:
                            m_densityHueColorRing = m_densityEditorHueRings[0];
                            m_spectralHueColorRing = m_spectralEditorHueRings[0];
                            break;
                        case Agilent.SA.Types.Themes.Light:
                        case Agilent.SA.Types.Themes.HighContrast:
                            // Index 1 is the editor set's own ring 0, so Light and High Contrast
                            // share it with the editor Dark ring.
                            m_densityHueColorRing = m_densityEditorHueRings[1];
                            m_spectralHueColorRing = m_spectralEditorHueRings[1];
                            break;
                        case Agilent.SA.Types.Themes.Hybrid:
                            m_densityHueColorRing = m_densityEditorHueRings[2];
                            m_spectralHueColorRing = m_spectralEditorHueRings[2];
                            break;
                        case Agilent.SA.Types.Themes.FineGrain:
                            m_densityHueColorRing = m_densityEditorHueRings[3];
                            m_spectralHueColorRing = m_spectralEditorHueRings[3];
                            break;
                    }
                }
                else
                {
                    switch ((Agilent.SA.Types.Themes)Themes.Value)
                    {
                        case Agilent.SA.Types.Themes.Dark:
                        case Agilent.SA.Types.Themes.Adaptive:
                            m_densityHueColorRing = m_densityHueRings[0];
                            m_spectralHueColorRing = m_spectralHueRings[0];
                            break;
                        case Agilent.SA.Types.Themes.Light:
                        case Agilent.SA.Types.Themes.HighContrast:
                            m_densityHueColorRing = m_densityHueRings[1];
                            m_spectralHueColorRing = m_spectralHueRings[1];
                            break;
                        case Agilent.SA.Types.Themes.Hybrid:
                            m_densityHueColorRing = m_densityHueRings[2];
                            m_spectralHueColorRing = m_spectralHueRings[2];
                            break;
                        case Agilent.SA.Types.Themes.FineGrain:
                            m_densityHueColorRing = m_densityHueRings[3];
                            m_spectralHueColorRing = m_spectralHueRings[3];
                            break;
                    }
                }
            }
        }
	}
}
