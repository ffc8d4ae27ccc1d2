/*
 * Draws one trace marker: a symbol bitmap chosen by mode and selection, a numbered label, optional
 * width wings with a centre dot, a small hat and an arrow symbol. The marker's position lives in
 * the inherited m_myLocation. With a trace attached, setting X or XIndex snaps that position to a
 * point of TraceData.RawData through SetIndex and UpdateMarkerIndexes, so Y becomes the trace
 * value at that index. Draw is the entry point: it reselects the bitmap and offsets for the
 * current Mode, then paints label, arrow, symbol, wings and hat in that order. IndexFromPointPos
 * maps a mouse position back to a trace index for drag handling.
 */
using Agilent.SA.Graph.DrawEngine;
using System;
using System.Drawing;

namespace Agilent.SA.Graph
{
	/// <summary> Wraps an Image object to serve as a symbol.
	/// 
	/// </summary>
	public class DynamicMarker : BasicMarker
	{

        /// <summary>
        /// Decides which bitmap slot is used and where the symbol, label and wings sit relative to
        /// the data point.
        /// </summary>
        private MarkerMode m_mode;

        /// <summary>
        /// UpdateBitmap indexes both arrays by mode. Slot 1 is Fixed, slot 2 is Polar and
        /// PolarDelta, slot 3 is Point and PointDelta, and slot 0 is every other mode. Each array
        /// therefore needs four bitmaps to cover all modes, and at least one for this constructor.
        /// </summary>
        public DynamicMarker(System.Drawing.Bitmap[] selectedSymbol, System.Drawing.Bitmap[] unselectedSymbol)
        {
            m_bmpSelected = selectedSymbol;
            m_bmpNonSelected = unselectedSymbol;
            m_symbolShift = new Point(0, 0);

            // initial setting, update is in Draw()
            m_currentBmp = m_bmpNonSelected[0];
            Symbol = m_bmpNonSelected[0];

            HotSpot = m_symbolShift;

            m_labelShift = new Point(0, 0);
            // SetLocations reads m_currentBmp, so it has to run after the bitmap is assigned
            // above.
            SetLocations();

            m_startPt = new Point(0, 0);
            m_endPt = new Point(0, 0);
            m_wingCtPt = new Point(0, 0);

            m_wingColor = System.Drawing.Color.White;

            m_vertLine = new VertDisplayLine();
            m_vertLine.IsDataTransformed = true;   // all computations are in pixels.

            // The "1" is only a placeholder; DrawLabel rebuilds the name from m_number on every
            // call.
            m_label = new SimpleTextDisplay("1", 0, 0, 0, 0);

            m_arrow = new Arrow();
        }

        /// <summary>
        /// Derives pixel offsets from the current bitmap size using integer division. The shifts
        /// are recomputed on every Draw because the bitmap can change with mode.
        /// </summary>
        private void SetLocations()
        {
            m_labelShift.X = (m_currentBmp.Size.Width - 1)/2 - 2;

            // In centred modes the symbol's middle pixel sits on the data point. For example, an
            // 11×11 bitmap gives a hot spot of (5,5), a label offset of (3,-4) and a wing centre
            // on the point itself.
            if ((m_mode == MarkerMode.Fixed) || (m_mode == MarkerMode.Polar) || (m_mode == MarkerMode.PolarDelta) || (m_mode == MarkerMode.Point) || (m_mode == MarkerMode.PointDelta))
            {
                m_symbolShift.X = (m_currentBmp.Size.Width - 1)/2;
                m_symbolShift.Y = (m_currentBmp.Size.Height - 1)/2;

                m_labelShift.Y = -4;
                m_wingCtPt.X = 0;
                m_wingCtPt.Y = 0;
            }
            else
            {
                // The other modes hang the symbol above the point, with the hot spot at bottom
                // centre. For an 11-wide, 12-high bitmap the hot spot is (5,12) and the label Y
                // offset is -(12+11) = -23. The wing centre is -13/2 = -6 pixels, near the
                // symbol's middle, so the wings and dot line up with the symbol rather than the
                // data point.
                m_symbolShift.X = (m_currentBmp.Size.Width - 1)/2;
                m_symbolShift.Y = m_currentBmp.Size.Height;
                
                m_labelShift.Y = -(m_currentBmp.Size.Height + 11);
                m_wingCtPt.X = 0;
                m_wingCtPt.Y = -(m_currentBmp.Size.Height + 1)/2;
            }
            // This is reassigned after every recompute so the base drawing uses the offset of the
            // bitmap now in use.
            HotSpot = m_symbolShift;
        }

        /// <summary>
        /// The selected or unselected array is picked from m_selected, then the slot from m_mode.
        /// Off, Delta and any mode not listed fall through to slot 0.
        /// </summary>
        private void UpdateBitmap()
        {
            if (m_mode == MarkerMode.Fixed)
            {
                m_currentBmp = (m_selected ? m_bmpSelected[1] : m_bmpNonSelected[1]);
            }
            else if ((m_mode == MarkerMode.Polar) || (m_mode == MarkerMode.PolarDelta))
            {
                m_currentBmp = (m_selected ? m_bmpSelected[2] : m_bmpNonSelected[2]);
            }
            else if ((m_mode == MarkerMode.Point) || (m_mode == MarkerMode.PointDelta))
            {
                m_currentBmp = (m_selected ? m_bmpSelected[3] : m_bmpNonSelected[3]);
            }
            else
            {
                m_currentBmp = (m_selected ? m_bmpSelected[0] : m_bmpNonSelected[0]);
            }
            Symbol = m_currentBmp;
        }

        /// <summary> Set the marker mode. </summary>
        public MarkerMode Mode
        {
            get
            {
                return m_mode;
            }
            set
            {
                // The setter only stores the mode. The bitmap and offsets follow on the next Draw,
                // which calls UpdateBitmap and SetLocations.
                if (m_mode != value)
                    m_mode = value;
            }
        }

        /// <summary> The x coordinate of the marker.  (frequency); on a trace the marker moves to the point under it. </summary>
        public double X
        {
            get
            {
                return m_myLocation.X;
            }
            set
            {
                // With a trace attached, the value set here only serves to find a bin.
                // UpdateMarkerIndexes then overwrites both X and Y with the data point at that
                // index, so X reads back as the bin's X rather than the value set. Without a
                // trace, the value is stored as given.
                m_myLocation = new PointDStr(value, m_myLocation.Y);
                if (TraceData != null)
                {
                    SetIndex();
                    UpdateMarkerIndexes();
                }
            }
        }

        private void SetIndex()
        {
			// With zero or one point there is no spacing to measure, so index 0 is used. With zero
			// points, UpdateMarkerIndexes then finds 0 out of range and sets Y to NaN.
			if (TraceData.RawData.Length <= 1)
			{
				m_xIndex = 0;
				return;
			}

			// The spacing of the first two points decides both edge tests below. Each point owns
			// the half-spacing on either side of it.
			double width = TraceData.RawData[1].X - TraceData.RawData[0].X;

            //find the index for the x value passed into method
            if (m_myLocation.X <= TraceData.RawData[0].X + width / 2)
            {
                m_xIndex = 0;
                return;
            }
            else if (m_myLocation.X >= TraceData.RawData[TraceData.RawData.Length - 1].X - width / 2)
            {
                m_xIndex = TraceData.RawData.Length - 1;
                return;
            }

            m_xIndex = 0;
            double rawX;
            // Each interior point i claims [X(i) - w/2, X(i) + w/2), where w is its spacing to the
            // previous point. In the example above, 14 falls in [5,15) and gives 1. The loop does
            // not stop, so with uneven spacing the last matching bin wins. If no bin matches, the
            // index stays 0.
            for (int i = 1; i < TraceData.RawData.Length - 1; i++)
            {
                rawX = TraceData.RawData[i].X;
                width = TraceData.RawData[i].X - TraceData.RawData[i - 1].X;
                if ((m_myLocation.X >= rawX - width / 2) && (m_myLocation.X < rawX + width / 2))
                {
                    m_xIndex = i;
                }
            }            
        }

        public int XIndex
        {
            get
            {
                return m_xIndex;
            }
            set
            {
                // There is no range check here. An index outside RawData keeps the current X and
                // sets Y to NaN, which makes DrawWidth skip the wings.
                m_xIndex = value;
                UpdateMarkerIndexes();
            }
        }

        /// <summary>
        /// The Y coordinate of the marker.  (The value).
        /// </summary>
        public double Y
        {
            get
            {
                return m_myLocation.Y;
            }
            set
            {
                // Y is stored directly. A later X, XIndex or Update call with a trace attached
                // replaces it with the trace value.
                m_myLocation = new PointDStr(m_myLocation.X, value);
            }
        }

        /// <summary>
        /// Get or Set the Width of the horizontal wings.  (Sym Mode or Span Mode)
        /// </summary>
        public double Width
        {
            get
            {
                // Widths are in X data units; UpdateDrawWidth turns them into pixels. Setting
                // Width to 4 gives 2 on each side, and uneven sides set through LeftWidth and
                // RightWidth still sum here.
                return m_wingLeftWidth + m_wingRightWidth;
            }
            set
            {
                m_wingLeftWidth = value / 2;
                m_wingRightWidth = value / 2;
            }
        }

        public double LeftWidth
        {
            get
            {
                return m_wingLeftWidth;
            }
            set
            {
                m_wingLeftWidth = value;
            }
        }

        public double RightWidth
        {
            get
            {
                return m_wingRightWidth;
            }
            set
            {
                m_wingRightWidth = value;
            }
        }

        /// <summary>
        /// Set and get the color of the Center Dot.
        /// </summary>
        public Color DotColor
        {
            get
            {
                return m_dotColor;
            }
            set
            {
                m_dotColor = value;
            }
        }

        /// <summary>
        /// Set and get the color of the Hat.
        /// </summary>
        public Color HatColor
        {
            get
            {
                return m_hatColor;
            }
            set
            {
                m_hatColor = value;
            }
        }

        /// <summary>
        /// Set or get the color of the Symbol (ex: triangle).
        /// </summary>
        public Color SymbolColor
        {
            get
            {
                return m_wingColor;
            }
            set
            {
                // SymbolColor writes the same field as WingColor, so the two always change
                // together. The colour feeds the wings, the full-height lines and the arrow; the
                // symbol bitmaps themselves are not recoloured.
                if (m_wingColor != value)
                {
                    m_wingColor = value;
                }
            }
        }

        /// <summary>
        /// This only reselects the bitmap for the current mode and selection; no colour is applied
        /// to it.
        /// </summary>
        private void UpdateSymbolColors()
        {
            UpdateBitmap();
        }

        public Color BackColor
        {
            get
            {
                return m_backColor;
            }
            set
            {
                m_backColor = value;
            }
        }

        public Color WingColor
        {
            get
            {
                return m_wingColor;
            }
            set
            {
                m_wingColor = value;
            }
        }

        public bool WingFullHeight
        {
            get
            {
                return m_wingFullHeight;
            }
            set
            {
                m_wingFullHeight = value;
            }
        }

        public float WingHeight
        {
            get
            {
                return m_wingHeight;
            }
            set
            {
                m_wingHeight = value;
            }
        }

        /// <summary>
        /// In view mode the trace's own view range and scale are used instead of the map's default
        /// horizontal transform. The marker and its wings therefore line up with a trace drawn in
        /// that view.
        /// </summary>
        private int XTransform(CoordMap m, double x)
        {
            if (TraceData.ViewMode)
            {
                return m.XTransform(x, TraceData.ViewXRange, TraceData.ViewXScale);
            }
            else
            {
                return m.XTransform(x);
            }
        }

        /// <summary>
        /// Only X is set here; DrawWidth supplies Y. Example: at location 1000 with left and right
        /// widths of 50, the ends are the pixel columns of 950 and 1050.
        /// </summary>
        private void UpdateDrawWidth(CoordMap m)
        {
            m_startPt.X = XTransform(m, m_myLocation.X - m_wingLeftWidth);
            m_endPt.X = XTransform(m, m_myLocation.X + m_wingRightWidth);
        }

        private void DrawCenterDot(Graphics g, Point dataLocation)
        {
            // Builds a 7×7 diamond from five vertical bars. The bars sit at columns 0, 1, 2–4, 5
            // and 6 with heights 3, 5, 7, 5 and 3, and each entry is a bar's top-left corner.
            Point[] dotPt = new Point[5];

            dotPt[0].X = 0;
            dotPt[0].Y = 2;
            dotPt[1].X = 1;
            dotPt[1].Y = 1;
            dotPt[2].X = 2;
            dotPt[2].Y = 0;
            dotPt[3].X = 5;
            dotPt[3].Y = 1;
            dotPt[4].X = 6;
            dotPt[4].Y = 2;

            for (int i = 0; i < dotPt.Length; i++)
            {
                // Shifting by -3 both ways centres the diamond's widest middle column and its
                // middle row on the point.
                dotPt[i].X += dataLocation.X + m_wingCtPt.X - 3;
                dotPt[i].Y += dataLocation.Y + m_wingCtPt.Y - 3;
            }

            Color dotColor = m_dotColor;
            Brush theBrush = PenBrushFontFactory.GetSolidBrush(dotColor);

            //topmost
            g.FillRectangle(theBrush, dotPt[0].X, dotPt[0].Y, 1, 3);

            //next level (up, narrow)
            g.FillRectangle(theBrush, dotPt[1].X, dotPt[1].Y, 1, 5);

            //center, widest level (down)
            g.FillRectangle(theBrush, dotPt[2].X, dotPt[2].Y, 3, 7);

            //next level down 
            g.FillRectangle(theBrush, dotPt[3].X, dotPt[3].Y, 1, 5);

            //bottommost
            g.FillRectangle(theBrush, dotPt[4].X, dotPt[4].Y, 1, 3);
        }

        protected void DrawWidth(CoordMap m, Graphics g)
        {
			// A NaN Y means the marker index has no trace point, so nothing is drawn for the wings
			// or the dot.
			if (!m_widthVisible || TraceData == null || Double.IsNaN(this.Y))
            {
                return;
            }
            else
            {
                Point dataLocation = DataLocation(m);
                Pen thePen = PenBrushFontFactory.GetPen(m_wingColor);

                m_vertLine.LineColor = m_wingColor;

                // The wings run at the wing centre row, not the data row. In hanging modes that
                // puts them across the symbol's middle.
                int snapY = dataLocation.Y + m_wingCtPt.Y;

                UpdateDrawWidth(m);
                m_startPt.Y = snapY;
                m_endPt.Y = snapY;

                g.DrawLine(thePen, m_startPt, m_endPt);

                // In partial-height mode each wing end gets a tick reaching m_wingHeight pixels
                // above and below the wing row. With the default of 5 the tick is 10 pixels long.
                if (!m_wingFullHeight)
                {
                    m_vertLine.Visible = false;
                    //we need to draw little line marks up and down at the start and end of the wings.
                    g.DrawLine(thePen, m_startPt.X, snapY - m_wingHeight, m_startPt.X, snapY + m_wingHeight);
                    g.DrawLine(thePen, m_endPt.X, snapY - m_wingHeight, m_endPt.X, snapY + m_wingHeight);
                }
                else
                {
                    m_vertLine.Visible = true;
                    //drawing a vertical limit line at this x position
                    m_vertLine.Value = m_startPt.X;
                    m_vertLine.Draw(m, g);

                    m_vertLine.Value = m_endPt.X;
                    m_vertLine.Draw(m, g);
                }

                // The dot is drawn last so it sits on top of the wing line.
                DrawCenterDot(g, dataLocation);
            }
        }

        /// <summary>Getter and Setter for Selected property.  </summary>
        public bool IsSelected
        {
            get
            {
                return m_selected;
            }
            set
            {
                m_selected = value;
            }
        }

        /// <summary>Draws the symbol portion of the attached trace's marker. </summary>
        public void DrawSymbol(CoordMap m, Graphics g)
        {
            // The bitmap is reselected first so a direct call reflects the current selection. The
            // offsets still come from the last SetLocations.
            UpdateSymbolColors();
            base.Draw(m, g);
        }

        /// <summary>Draws the label portion of the attached trace's marker. </summary>
        /// <param name="m">A coordinate map object onto which to draw the label</param>
        /// <param name="g">A graphic context device onto which to draw the label</param>
        public void DrawLabel(CoordMap m, Graphics g)
        {
            // Clipping is turned off only for the location lookup and re-enabled straight after,
            // so later drawing on this map runs with it on.
            m.VertClip = false;
            m.HorzClip = false;
            PointF dataLocationFloat = DataLocationFloat(m);
            m.VertClip = true;
            m.HorzClip = true;

            // Max(0, …) keeps the label's corner from going to negative pixel coordinates, and
            // LimitToRegion below keeps it within the draw area.
            int x = (int)Math.Max(0, dataLocationFloat.X + m_labelShift.X);
            int y = (int)Math.Max(0, dataLocationFloat.Y + m_labelShift.Y);

            m_label.Name = m_number.ToString();

            // Delta modes append the reference number. For example, marker 2 referenced to marker
            // 1 is labelled "2Δ1".
            if ((m_mode == MarkerMode.Delta) || (m_mode == MarkerMode.PolarDelta) || (m_mode == MarkerMode.PointDelta))
            {
                m_label.Name += "Δ" + m_refNumber;
            }

            m_label.X = x;
            m_label.Y = y;

            Font labelFont = PenBrushFontFactory.GetFont("Microsoft Sans Serif", 14);   

            SizeF labelSize = g.MeasureString(m_label.Name, labelFont);

            // The label box is sized from the measured text, plus one pixel of width. This lets
            // the selected background fill cover exactly the text area.
            m_label.Width = (int)(labelSize.Width + 1);
            m_label.Height = (int)labelSize.Height;
            m_label.LimitToRegion((Rectangle)m.DrawArea);

            if (IsSelected)
            {
                Rectangle rect = new Rectangle((int)m_label.DrawArea.X, (int)m_label.DrawArea.Y, (int)m_label.DrawArea.Width, (int)m_label.DrawArea.Height);
                g.FillRectangle(PenBrushFontFactory.GetSolidBrush(m_backColor), rect);
            }

            // The text is drawn in the trace's current colour, so each marker label matches its
            // trace.
            m_label.DrawString(g, labelFont, PenBrushFontFactory.GetSolidBrush(TraceData.CurrentColor), true);
        }

        public void DrawHat(CoordMap m, Graphics g)
        {
            // No hat is drawn in Fixed mode or when WithHat is off.
            if ((m_mode != MarkerMode.Fixed) && m_withHat)
            {

                // The hat is a caret with its apex 3 pixels and its feet 1 pixel above a point one
                // symbol height over the location. With a symbol height of 12 at (100,200), the
                // lines run (98,187)-(100,185)-(102,187).
                Point markerLocation = DataLocation(m);
                Pen thePen = PenBrushFontFactory.GetPen(m_hatColor);

                // Left side
                g.DrawLine(thePen,
                    (int)markerLocation.X - 2,
                    (int)markerLocation.Y - Symbol.Size.Height - 1,
                    (int)markerLocation.X,
                    (int)markerLocation.Y - Symbol.Size.Height - 3);

                //right side
                g.DrawLine(thePen,
                    (int)markerLocation.X,
                    (int)markerLocation.Y - Symbol.Size.Height - 3,
                    (int)markerLocation.X + 2,
                    (int)markerLocation.Y - Symbol.Size.Height - 1);
            }

        }

        /// <summary> Draws the object(s) represented by this object into the Graphics stream given.  </summary>
        public override void Draw(CoordMap m, Graphics g)
        {
            // Off hides the marker and skips all drawing. With no trace attached the method
            // returns without changing Visible.
            if (m_mode == MarkerMode.Off)
            {
                Visible = false;
                return;
            }

            if (TraceData == null)
            {
                return;
            }
            Visible = true;

            // Mode or selection may have changed since the last draw, so the bitmap is reselected
            // first. The offsets are recomputed after it, because they depend on the bitmap's
            // size.
            UpdateBitmap();
            SetLocations();

            // The label is drawn first, so the arrow, symbol, wings and hat paint over it where
            // they overlap.
            if (m_annotationOn)
                DrawLabel(m, g);

            m_arrow.SymColor = m_wingColor;
            m_arrow.XPos = XTransform(m, X);
            m_arrow.YPos = m.YTransform(Y);

            m.HorzClip = false;
            m.VertClip = false;
            // As in DrawLabel, the pixel location is read with clipping off, and both flags are
            // set back on before anything else is drawn.
            Point markerLocation = DataLocation(m);
            m.HorzClip = true;
            m.VertClip = true;

            m_arrow.UpdateDirection(m, markerLocation.X + m_wingCtPt.X, markerLocation.Y + m_wingCtPt.Y);
            m_arrow.DrawLimitSymbol(m, g);

            DrawSymbol(m, g);
            DrawWidth(m, g);
            DrawHat(m, g);
        }



        /// <summary>
        /// Call this after the trace data changes so the position follows the new value at the same
        /// index.
        /// </summary>
        public void Update()
        {
            UpdateMarkerIndexes();
        }


        /// <summary>
        /// Set or Get withHat.  This controls whether or not the Hat is drawn 
        /// </summary>
        public bool WithHat
        {
            get
            {
                return m_withHat;
            }
            set
            {
                m_withHat = value;
            }
        }

		///<summary>
		///Gets and Sets the widthVisible boolean.  When false, the width wings are not drawn.
		/// </summary>
		public bool WidthVisible
		{
			get
			{
				return m_widthVisible;
			}
			set
			{
				m_widthVisible = value;
			}
		}

        /// <summary>
        /// Gets or Sets the number display on the label.
        /// </summary>
        public int Number
        {
            get
            {
                return m_number;
            }
            set
            {
                m_number = value;
            }
        }

        /// <summary>
        /// Set the reference marker number
        /// </summary>
        public int RefNumber
        {
            get
            {
                return m_refNumber;
            }
            set
            {
                m_refNumber = value;
            }
        }

        /// <summary>
        /// Gets and Sets whether the marker label is displayed.  Used by Unused markers.
        /// </summary>
        public bool AnnotationOn
        {
            get
            {
                return m_annotationOn;
            }
            set
            {
                m_annotationOn = value;
            }
        }

        /// <summary>
        /// Determine the array index of a point given the pixel location.
        /// The point is taken from an existing trace.
        /// This is used by marker and limit drag commands.
        /// </summary>
        /// <param name="mousePosition">mouse position x,y</param>
        /// <param name="theCoord">display coordinate map</param>
        /// <param name="dragMode">mkr or limit drag</param>
        /// <returns>array index</returns>
        public int IndexFromPointPos(Point mousePosition, CoordMap theCoord, MkrDragMode dragMode)
        {
            // xPercent is the fraction of the way across the plot in pixels. For example, pixels
            // 50..650 with the mouse at 350 give 0.5. A mouse at or left of the left edge returns
            // 0 in non-polar scales.
            int retIndex = 0;
            double xPercent = ((double)mousePosition.X - theCoord.HorzIntRange.RangeBegin) / (theCoord.HorzIntRange.RangeEnd - theCoord.HorzIntRange.RangeBegin);
            // binWidth is the average point spacing: (last X - first X) / (count - 1). For 101
            // points over 0..1000 it is 10.
            double binWidth = (TraceData.RawData[TraceData.RawData.Length - 1].X - TraceData.RawData[0].X) / (TraceData.RawData.Length - 1);

            int horzStartingIndex = (int)((theCoord.HorzDoubleRange.RangeBegin - TraceData.RawData[0].X) / (binWidth));
            int displayWidthInIndex = (int)((theCoord.HorzDoubleRange.RangeEnd - theCoord.HorzDoubleRange.RangeBegin) / (binWidth));

            if (theCoord.XScale == ScaleType.Polar)
            {
                retIndex = GetNearestIndex(theCoord, mousePosition);
            }
            else
            {
                if (mousePosition.X > theCoord.HorzIntRange.RangeBegin)
                {
                    if (dragMode == MkrDragMode.Delta)
                    {
                        // Delta drags count whole bins from the first displayed bin. With a
                        // display of 200..600 and binWidth 10, this gives 20 + (int)(40 × 0.5) =
                        // 40.
                        retIndex = horzStartingIndex + (int)(displayWidthInIndex * xPercent);
                    }
                    else if (dragMode == MkrDragMode.RawData && TraceData != null)
                    {
                        double selectedFreq;
                        if (theCoord.XScale == ScaleType.Lin)
                        {
                            selectedFreq = theCoord.HorzDoubleRange.RangeEnd - theCoord.HorzDoubleRange.RangeBegin;
                            selectedFreq = selectedFreq * xPercent;
                            selectedFreq = selectedFreq + theCoord.HorzDoubleRange.RangeBegin;
                        }
                        else
                        {
                            // On a log scale the fraction is applied between the log10 ends. For
                            // 1e6..1e8 at 0.5, this gives 10^(6 + 2 × 0.5) = 1e7.
                            selectedFreq = Math.Log10(theCoord.HorzDoubleRange.RangeEnd) - Math.Log10(theCoord.HorzDoubleRange.RangeBegin);
                            selectedFreq = selectedFreq * xPercent;
                            selectedFreq = selectedFreq + Math.Log10(theCoord.HorzDoubleRange.RangeBegin);
                            selectedFreq = Math.Pow(10, selectedFreq);
                        }

                        // The result is the first point above the frequency, not the nearest one.
                        retIndex = GetXTraceIndex(selectedFreq);
                    }
                }
            }
            return retIndex;
        }

        /// <summary>
        /// Returns the first point above the value; if none is above it, the last index.
        /// </summary>
        private int GetXTraceIndex(double value)
        {
            // Example with X = 0, 10, 20: a value of 12 gives 2, a value of -5 gives 0, and a
            // value of 20 finds nothing above it, so it gives the last index, 2.
            int retIndex = TraceData.RawData.Length - 1;
            for (int i = 0; i < TraceData.RawData.Length; i++)
            {
                if (value < TraceData.RawData[i].X)
                {
                    retIndex = i;
                    break;
                }
            }
            return retIndex;
        }

        private int GetNearestIndex(CoordMap theCoord, Point mousePosition)
        {
            int retIndex = 0;
            //where is the middle
            double vDisplayHt = theCoord.VertIntRange.RangeEnd - theCoord.VertIntRange.RangeBegin;
            double hDisplayWidth = theCoord.HorzIntRange.RangeEnd - theCoord.HorzIntRange.RangeBegin;
            double ctX = theCoord.HorzIntRange.RangeBegin + hDisplayWidth / 2;
            double ctY = theCoord.VertIntRange.RangeBegin + vDisplayHt / 2;
            //how far is the selected point from the middle (in IQ view range)
            double yDelta = ((mousePosition.X - ctX) / (hDisplayWidth / 2)) * ((theCoord.VertDoubleRange.RangeEnd - theCoord.VertDoubleRange.RangeBegin) / 2);
            // Screen Y grows downward, so the sign is flipped to make points above the centre
            // positive.
            double selectedY = -1 * ((mousePosition.Y - ctY) / (vDisplayHt / 2)) * ((theCoord.VertDoubleRange.RangeEnd - theCoord.VertDoubleRange.RangeBegin) / 2);

            //find the closest trace data point to use as the new IQ point
            double minDist = Double.MaxValue;
            double testDist;
            // Only the first NumValidPoints are searched, by squared distance. With `<=`, ties go
            // to the later index, and with no valid points the result stays 0.
            for (int i = 0; i < TraceData.NumValidPoints; i++)
            {
                testDist = Math.Pow((yDelta - TraceData.RawData[i].X), 2) + Math.Pow(selectedY - TraceData.RawData[i].Y, 2);
                if (testDist <= minDist)
                {
                    minDist = testDist;
                    retIndex = i;
                }
            }
            return retIndex;
        }

        /// <summary> update the vertical data point based on horizontal point </summary>
        private void UpdateMarkerIndexes()
        {
            if (TraceData != null)
            {
                // An index outside RawData keeps X and sets Y to NaN. DrawWidth checks for that
                // NaN before drawing the wings.
                if (m_xIndex >= 0 && m_xIndex < TraceData.RawData.Length)
                {
                    m_myLocation = new PointDStr(TraceData.RawData[m_xIndex].X, TraceData.RawData[m_xIndex].Y);
                }
                else
                {
				    m_myLocation = new PointDStr(m_myLocation.X, Double.NaN);		// NaN if no trace point is present.
                }
            }
        }

        /// <summary>
        /// These are the pixel ends of the wing line, rebuilt on each DrawWidth call.
        /// </summary>
        private Point m_startPt;
        private Point m_endPt;

        /// <summary>
        /// This is the offset from the data location to where the wings, the dot and the arrow are
        /// centred. It is (0,0) in centred modes and about half the symbol height upward in hanging
        /// modes.
        /// </summary>
        private Point m_wingCtPt;
        private bool m_widthVisible;

        /// <summary>
        /// These are distances to the left and right of the marker X, in data units.
        /// </summary>
        private double m_wingLeftWidth;
        private double m_wingRightWidth;



        private int m_number;

        private bool m_selected;

        private Bitmap[] m_bmpSelected;
        private Bitmap[] m_bmpNonSelected;

        /// <summary>
        /// This offset is handed to HotSpot to place the bitmap against the data point.
        /// </summary>
        private Point m_symbolShift;
        /// <summary>
        /// This offset is added to the data location to place the label's corner.
        /// </summary>
        private Point m_labelShift;

        private Bitmap m_currentBmp;
        private bool m_withHat;

        private int m_refNumber;

        /// <summary>
        /// Labels are drawn by default; turning this off skips DrawLabel in Draw.
        /// </summary>
        private bool m_annotationOn = true;
        /// <summary>
        /// Half-length in pixels of the wing end ticks drawn when WingFullHeight is off.
        /// </summary>
        private float m_wingHeight = 5.0f;
        private Color m_wingColor;
        /// <summary>
        /// This index selects the trace point the marker sits on. It is set by SetIndex or XIndex
        /// and read by UpdateMarkerIndexes.
        /// </summary>
        private int m_xIndex;
        private bool m_wingFullHeight;
        private Color m_backColor = Color.Black;
        private Color m_dotColor = Color.White;
        private Color m_hatColor = Color.White;
        private VertDisplayLine m_vertLine;
        private SimpleTextDisplay m_label;
        private Arrow m_arrow;
    }
}
