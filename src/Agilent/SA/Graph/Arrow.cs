using System.Drawing;

namespace Agilent.SA.Graph
{
	/// <summary>
	/// Arrow Display details provided here
	/// </summary>
	public class Arrow
	{
        #region Arrow Direction
        public enum ArrowDirection
        {
            /// <summary>
            /// Arrow Left
            /// </summary>
            Left,
            /// <summary>
            /// Arrow Right
            /// </summary>
            Right,
            /// <summary>
            /// Arrow Top
            /// </summary>
            Top,
            /// <summary>
            /// Arrow Bottom
            /// </summary>
            Bottom
        }
        #endregion

        #region Member Variables
		/// <summary>
		/// Direction, position and colour are read when drawing; the four points are rebuilt from
		/// them every time.
		/// </summary>
		private ArrowDirection m_dir;
		private Color m_color = Color.White;
		private Color m_drawColor = Color.White;
		private bool m_on = false;
		private Point m_pt1;
		private Point m_pt2;
		private Point m_pt3;
		private Point m_pt4;
		private int m_xPos;
		private int m_yPos;
        #endregion

        #region Constructor
        /// <summary>
		/// Constructor
		/// </summary>
		public Arrow()
		{
		}
        #endregion
		
        #region public Properties
        /// <summary>
        /// This property represents direction in which the Arrow is pointing and the value is of type ArrowDirection.
        /// </summary>
        public ArrowDirection Direction
		{
			get
			{
				return m_dir;
			}
			set
			{
				m_dir = value;
			}
		}

        /// <summary>
        /// This property represents the X position of the cursor.
        /// </summary>
        public int XPos
		{
			get
			{
				return m_xPos;
			}
			set
			{
				m_xPos = value;
			}
		}

        /// <summary>
        /// This property represents the Y position of the cursor.
        /// </summary>
        public int YPos
		{
			get
			{
				return m_yPos;
			}
			set
			{
				m_yPos = value;
			}
		}

        /// <summary>
        /// This property represents the color of the symbol and value is of type Color.
        /// </summary>
        public Color SymColor
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

        /// <summary>
        /// This property represents whether or not to draw the symbol.
        /// </summary>
        public bool On
		{
			get
			{
				return m_on;
			}
			set
			{
				m_on = value;
			}
		}
        #endregion

        /// <summary>
        /// This method updates the cursor position to left on the CCoordMap.
        /// </summary>
        private void UpdateLeft()
		{
			m_pt1 = new Point(m_xPos, m_yPos);
			// Each arrow has a 14-pixel shaft from the tip and two 4-pixel barbs, so the head is 8
			// pixels wide.
			m_pt2 = new Point(m_xPos + 14, m_yPos);
			m_pt3 = new Point(m_xPos + 4, m_yPos - 4);
			m_pt4 = new Point(m_xPos + 4, m_yPos + 4);
		}

        /// <summary>
        /// This method updates the cursor position to right on the CCoordMap.
        /// </summary>
        private void UpdateRight()
		{
			m_pt1 = new Point(m_xPos, m_yPos);
			m_pt2 = new Point(m_xPos - 14, m_yPos);
			m_pt3 = new Point(m_xPos - 4, m_yPos - 4);
			m_pt4 = new Point(m_xPos - 4, m_yPos + 4);
		}

        /// <summary>
        /// This method updates the cursor position to top on the CCoordMap.
        /// </summary>
        private void UpdateTop()
		{
			m_pt1 = new Point(m_xPos, m_yPos);
			m_pt2 = new Point(m_xPos, m_yPos + 14);
			m_pt3 = new Point(m_xPos - 4, m_yPos + 4);
			m_pt4 = new Point(m_xPos + 4, m_yPos + 4);
		}

        /// <summary>
        /// This method updates the cursor position to bottom on the CCoordMap.
        /// </summary>
        private void UpdateBottom()
		{
			m_pt1 = new Point(m_xPos, m_yPos);
			m_pt2 = new Point(m_xPos, m_yPos - 14);
			m_pt3 = new Point(m_xPos - 4, m_yPos - 4);
			m_pt4 = new Point(m_xPos + 4, m_yPos - 4);
		}

        /// <summary>
        /// This method draws the spectral display of the arrow with the owner specified.
        /// An owner would be, for instance, a cursor.
        /// </summary>
        /// <param name="m">The chart view space that the Arrow will use</param>
        /// <param name="g">Graphics object that the Arrow will use</param>
        private void Draw(CoordMap m, Graphics g)
		{
			// The four points are rebuilt from the current position and direction on every draw,
			// so changes to XPos, YPos or Direction show up on the next draw.
			switch (m_dir)
			{
				case ArrowDirection.Left:
					UpdateLeft();
					break;
				case ArrowDirection.Right:
					UpdateRight();
					break;
				case ArrowDirection.Top:
					UpdateTop();
					break;
				case ArrowDirection.Bottom:
					UpdateBottom();
					break;
			}
			m_drawColor = m_color;
			Pen arrowPen = PenBrushFontFactory.GetPen(m_drawColor);
			g.DrawLine(arrowPen, m_pt1, m_pt2);
			g.DrawLine(arrowPen, m_pt1, m_pt3);
			g.DrawLine(arrowPen, m_pt1, m_pt4);
		}

        /// <summary>
        /// This method draws the symbol as two arrows of a user determined column from the top of the CoordMap to bottom.
        /// </summary>
        /// <param name="g">Graphics object that the Arrow will use</param>
        /// <param name="x">Column of the desired symbol</param>
        /// <param name="y1">Row of one end of the symbol</param>
        /// <param name="y2">Row of the other end of the symbol</param>
        public void DrawSymbol(Graphics g, int x, int y1, int y2)
		{
			if (!m_on)
			{
				return;
			}

			// The ends may be given in either order; the lower row gets the downward head and the
			// upper row the upward head.
			int bottom = y1 > y2 ? y1 : y2;
			int top = y1 < y2 ? y1 : y2;

			m_drawColor = m_color;
			Pen arrowPen = PenBrushFontFactory.GetPen(m_drawColor);
            // The shaft is drawn once across the full span, so only the barbs are drawn at each
            // end.
            g.DrawLine(arrowPen, x, bottom, x, top);
            m_xPos = x;
			m_yPos = bottom;
			// This method moves the arrow to the last end drawn; after it returns, XPos is x and
			// YPos is the top row.
			UpdateBottom();
			g.DrawLine(arrowPen, m_pt1, m_pt3);
			g.DrawLine(arrowPen, m_pt1, m_pt4);

			m_yPos = top;
			UpdateTop();
			g.DrawLine(arrowPen, m_pt1, m_pt3);
			g.DrawLine(arrowPen, m_pt1, m_pt4);
		}

        /// <summary>
        /// Draws the symbol.
        /// </summary>
        /// <param name="m">The chart view space that the Arrow will use</param>
        /// <param name="g">Graphics object that the Arrow will use</param>
        public void DrawSymbol(CoordMap m, Graphics g)
		{
			if (!m_on)
			{
                return;
			}

            Draw(m, g);
		}

        /// <summary>
        /// This method updates the direction which is later used to determine the direction of the arrow symbol.
        /// </summary>
        /// <param name="m">The chart view space that the Arrow will use.</param>
        /// <param name="xRef">The X position of the reference</param>
        /// <param name="yRef">The Y position of the reference</param>
        public void UpdateDirection(CoordMap m, int xRef, int yRef)
		{
			//turn back off if it was already on from last time
			m_on = false;
			// The 2-pixel margin also treats points right at the plot edge as off the plot.
			int nMove = 2;

			int nLeft = m.HorzIntRange.RangeBegin + nMove;
			int nRight = m.HorzIntRange.RangeEnd - nMove;
			int nTop = m.VertIntRange.RangeBegin + nMove;
			int nBottom = m.VertIntRange.RangeEnd - nMove;

			// Left and right are checked first, so a point off a corner gets a sideways arrow.
			if (xRef <= nLeft)
			{
				m_on = true;
				m_dir = ArrowDirection.Left;
			}
			else if (xRef >= nRight)
			{
				m_on = true;
				m_dir = ArrowDirection.Right;
			}

			if (yRef <= nTop)
			{
				// Only sets the direction when no sideways arrow was chosen above.
				if (!m_on)
				{
					m_dir = ArrowDirection.Top;
					m_on = true;
				}
			}
			else if (yRef >= nBottom)
			{
                if (!m_on)
				{
					m_dir = ArrowDirection.Bottom;
					m_on = true;
				}
			}
		}
		
        /// <summary>
        /// Special drawing which displays the bottom of the symbol at the lower Y value if it's not truncated.  Similarly for the top.
        /// </summary>
        /// <param name="m">The chart view space that the Arrow will use.</param>
        /// <param name="g">The Graphics object that is used to draw the CCoordMap.</param>
        public void DrawLimitSymbol(CoordMap m, Graphics g)
		{
			if (!m_on)
			{
				return;
			}

            // Uses the same 2-pixel margin as UpdateDirection, so the clamped arrow sits at the
            // edge that turned it on.
            int nMove = 2;

            int nLeft = m.HorzIntRange.RangeBegin + nMove;
            int nRight = m.HorzIntRange.RangeEnd - nMove;
            int nTop = m.VertIntRange.RangeBegin + nMove;
            int nBottom = m.VertIntRange.RangeEnd - nMove;

            // The clamp is stored in XPos and YPos and so persists after this draw.
            if (m_xPos < nLeft)
			{
                m_xPos = nLeft;
			}
			else if (m_xPos > nRight)
			{
                m_xPos = nRight;
			}

            if (m_yPos < nTop)
			{
                m_yPos = nTop;
			}
			else if (m_yPos > nBottom)
			{
                m_yPos = nBottom;
			}

			Draw(m, g);
		}
	}
}
