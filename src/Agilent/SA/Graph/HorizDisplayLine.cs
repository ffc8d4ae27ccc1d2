using Agilent.SA.Graph.DrawEngine;
using System.Drawing;

namespace Agilent.SA.Graph
{
	/// <summary> Class to draw lines relative to the graticule.
	/// 
	/// </summary>
	public class HorizDisplayLine : DisplayLine
	{
		/// <summary>
		/// Places the label just above the line at the right end of the graph, held inside the draw
		/// area vertically.
		/// </summary>
		void DrawLabel(CoordMap map, Graphics g)
		{
            if (_label == null || !_label.Visible) return; // nothing to draw

            Font font = LabelFont();
            int y = map.YTransform(Value);
			Point pt = new Point(map.HorzIntRange.RangeEnd, y);
			// One pixel plus a font height above the line, so the text sits on top of it rather
			// than across it.
			_label.Y = y - 1 - font.Height;

			//bump Y to visible area.
			int top;
			map.DrawArea.GetTop(out top);
			int bottom;
			map.DrawArea.GetBottom(out bottom);
			// If the line is above or below the draw area, the label is pinned to the nearest edge
			// so it stays readable.
			if (_label.Y < top) _label.Y = top;
			else if (_label.Y > bottom) _label.Y = bottom;

			// X is kept at 0 or more, so the reset puts it at the left edge and the branch below
			// always runs: the label width spans from the left edge to the right end of the line.
			_label.X = -2;		// reset

			if (_label.X <= 0)	//make sure to show it unclipped.
			{
                // X to the very left edge.
				_label.Width = pt.X;
			}

			// The label takes the line's visibility each time it is drawn, whatever was set on
			// Label before.
			_label.Visible = Visible;
			_label.DrawStringBack(g, font, PenBrushFontFactory.GetSolidBrush(LineColor), true);
		}
		/// <summary> Causes the object to paint itself into the Graphics object given. </summary>
		public override void Draw(CoordMap map, Graphics g, bool AnnotOn = true, int index=-1)
		{
			// Hidden lines draw neither the line nor the label.
			if (!Visible) return;

			int yval = map.YTransform(Value);

            Point pt1 = new Point(map.HorzIntRange.RangeBegin, yval);
			Point pt2 = new Point(map.HorzIntRange.RangeEnd, yval);

                Pen pen = PenBrushFontFactory.GetPen(LineColor, LineWidth);
                pen.DashStyle = LineStyle;
                g.DrawLine(pen, pt1, pt2);

			if (AnnotOn)
			{
                DrawLabel(map, g);
			}
		}
	}

	/// <summary> Class to draw lines relative to the graticule.
	/// 
	/// </summary>
	public class VertDisplayLine : DisplayLine
	{

        private bool m_IsDataTransformed = false;
        public bool IsDataTransformed
        {
            get { return m_IsDataTransformed; }
            set { m_IsDataTransformed = value; }
        }

        // $[ function Void Draw (OT.Draw.CoordMap, System.Drawing.Graphics)
        // Function: Draw
        //  Description: Causes the object to paint itself into the Graphics object given.
        // 	Parameters
        //  Parameters: map (OT.Draw.CoordMap): the transform of Value, if type DATA, to screen coordinates.
        // 	Parameters: g (System.Drawing.Graphics): the Graphics object to draw into.
        //  Syntax: Void Draw
        public override void Draw(CoordMap map, Graphics g, bool AnnotOn = true, int intIndex=-1)
		{
			if (!Visible)
				return;

            // Only used directly when Value is already in pixels (IsDataTransformed); otherwise it
            // is replaced by the transformed value below.
            int value = (int)Value;

            // When the value falls outside the horizontal data range, an arrow at the matching
            // edge replaces the line, and no label is drawn.
            if (HideOffscreenLine)
            {
                bool belowMin = Value < map.HorzDoubleRange.RangeBegin;
                bool aboveMax = Value > map.HorzDoubleRange.RangeEnd;
                if (aboveMax || belowMin)
                {
                    // show the line only on the map area. The way symbol is setup, the X,Y position is at the tip arrow
                    if (belowMin)
                    {
                        m_offscreenArrow.Direction = Arrow.ArrowDirection.Left;
                        // The arrow tip is 3 pixels inside the edge so it does not merge with the
                        // graticule border.
                        m_offscreenArrow.XPos = map.HorzIntRange.RangeBegin + 3;   // Small gap to line
                    }
                    else
                    {
                        m_offscreenArrow.Direction = Arrow.ArrowDirection.Right;
                        m_offscreenArrow.XPos = map.HorzIntRange.RangeEnd - 3; 
                    }
                    // A bit lower to allow room for the label later. Since all lines overlap at zero time, only the front one is properly labelled
                    m_offscreenArrow.YPos = map.VertIntRange.RangeBegin + m_arrowYOffset;
                    m_offscreenArrow.On = true;
                    m_offscreenArrow.DrawSymbol(map, g);
                    // Nothing else is drawn for an off-screen line.
                    return;
                }
                else
                    m_offscreenArrow.On = false;  // reset arrow off
            }

            // Markers set IsDataTransformed because they pass pixel positions; converting again
            // would misplace the line.
            if (!m_IsDataTransformed)
                value = map.XTransform(Value);

            Point pt1 = new Point(value, map.VertIntRange.RangeBegin);
			Point pt2 = new Point(value, map.VertIntRange.RangeEnd);

            Pen pen = PenBrushFontFactory.GetPen(LineColor, LineWidth);
            pen.DashStyle = LineStyle;
            g.DrawLine(pen, pt1, pt2);

			if (_label != null)
			{
                Font font = LabelFont();
				_label.Visible = Visible;
                // Draw down the Y axis if we have index from above
                if (intIndex > 0)
                    _label.Y = font.Height * intIndex;
                else
                {
                    ComputeLabelPosOnLine(map);
                }
				_label.DrawString(g, font, PenBrushFontFactory.GetSolidBrush(LineColor), AnnotOn);
			}
		}
        // Move to the lines intersect the different display areas, so re-run this function for each area
        protected void ComputeLabelPosOnLine(CoordMap map)
        {
            int value;
            if (!m_IsDataTransformed)
                value = map.XTransform(Value);
            else
                value = (int) Value;

            int top;
            map.DrawArea.GetTop(out top);
            int left;
            map.DrawArea.GetLeft(out left);
            int right;
            map.DrawArea.GetRight(out right);

            _label.X = value + 2;
            _label.Y = top + 1;

            // Caps the label start at 90% of the right edge; with right = 800 the label never
            // starts past x = 720.
            int maxRight = right * 90 / 100;        // do not draw text on the right edge of the display.
            if (_label.X > maxRight)
                _label.X = maxRight;
        }
		public VertDisplayLine()
		{
			HideOffscreenLine = false;
		}
        private int m_arrowYOffset = 60;

        private bool m_hideOffscreenLine;

        public bool HideOffscreenLine
        {
            get
            {
                return m_hideOffscreenLine;
            }
            set
            {
                m_hideOffscreenLine = value;
                // The arrow is only created when hiding is enabled; turning it off keeps the old
                // arrow but Draw no longer uses it.
                if (m_hideOffscreenLine)
                {
                    m_offscreenArrow = new Arrow();
                    m_offscreenArrow.SymColor = LineColor;
                }
            }
        }

        private Arrow m_offscreenArrow;

        /// <summary>
        /// Keeps the off-screen arrow's colour in step with the line.
        /// </summary>
        public override Color LineColor
        {
            get => base.LineColor;
            set
            {
                base.LineColor = value;
                if (m_offscreenArrow != null) m_offscreenArrow.SymColor = value;
            }
        }
    }
}
