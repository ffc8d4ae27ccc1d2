/*
 * A chart marker that draws a bitmap symbol at a data point, together with a vertical and a
 * horizontal display line through that point. Transform turns the point into pixels, and
 * GetLocation then subtracts the hot spot to get the bitmap's top-left corner. Draw, WithinSymbol
 * and the DataLocation methods all go through Transform. Draw draws nothing and WithinSymbol
 * returns false until Visible has been set true.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Agilent.SA.Utils;

namespace Agilent.SA.Graph
{
	public class BasicMarker
	{
		protected BasicMarker()
		{
			Init();
		}

		public BasicMarker(Bitmap symbol , Point hotSpot)
		{
            Symbol = symbol;
            HotSpot = hotSpot;
			Init();
        }

		private void Init()
		{
			m_visible = false;
			m_vDL = new VertDisplayLine();
			m_hDL = new HorizDisplayLine();

			m_vDL.LineColor = Color.Blue;
			m_hDL.LineColor = Color.Blue;
		}

		private Bitmap m_mySymbol;
		private Point m_myHotSpot;
		protected PointDStr m_myLocation;
		private bool m_visible;
		private BasicTrace m_theTrace;
		private VertDisplayLine m_vDL;
		private DisplayLine m_hDL;

		public DisplayLine VertLine
		{
			get { return m_vDL;}
		}

		public DisplayLine HorizLine
		{
			get { return m_hDL;}
		}

		public bool Visible
		{
			set { m_visible = value; }
		}

		public PointDStr Location
		{
			get { return m_myLocation; }
			set { m_myLocation = value; }
		}

        /// <summary>
        /// With no trace attached, or a trace whose ViewMode is off, the map's own transform is
        /// used; otherwise the trace's view X range and scale are passed, so the marker follows
        /// that trace's view.
        /// </summary>
        public Point Transform(CoordMap m, PointDStr location)
		{
			if (m_theTrace != null)
			{
				if(m_theTrace.ViewMode)
					return m.Transform(location, m_theTrace.ViewXRange,m_theTrace.ViewXScale);
				else
					return m.Transform(location);				
			}
			else
                return m.Transform(location);
		}

		public PointF TransformFloat(CoordMap m, PointDStr location)
		{
			if (m_theTrace != null)
			{
				if(m_theTrace.ViewMode)
					return m.TransformFloat(location, m_theTrace.ViewXRange,m_theTrace.ViewXScale);
				else
					return m.TransformFloat(location);				
			}
			else
				return m.TransformFloat(location);
		}

		/// <summary>
		/// converts this marker's location to display coords
		/// </summary>
		public Point DataLocation(CoordMap m)
		{
			return Transform(m, m_myLocation);
		}

		/// <summary>
		/// converts this marker's location to display coords
		/// </summary>
		public PointF DataLocationFloat(CoordMap m)
		{
			return TransformFloat(m, m_myLocation);
		}

		/// <summary>
		/// determines if the given Point falls within the symbol of this marker
		/// </summary>
		/// <returns></returns>
        public bool WithinSymbol(Point ptData , CoordMap m)
		{
			if (!m_visible) 
				return false;

			// GetLocation gives the bitmap's top-left corner, not its center. The hit area is the
			// bitmap's width across and twice its height down, from half a height above the corner
			// to one and a half below; e.g. corner (100, 50) and a 16x10 bitmap accept X 100..116
			// and Y 45..65, edges included.
			Point symbolCenter = GetLocation(m);
			if (ptData.X < symbolCenter.X || ptData.X > symbolCenter.X + m_mySymbol.Size.Width
				|| ptData.Y < symbolCenter.Y - m_mySymbol.Size.Height / 2 
				|| ptData.Y > symbolCenter.Y + m_mySymbol.Size.Height * 3 / 2) 
				return false;

			return true;
		}

		public virtual void Draw(CoordMap m, Graphics g)
		{
			if (m_visible)
			{
				try
				{
                    // The vertical line gets a pixel X that has already been through Transform, so
                    // view-mode scaling applies to it; the horizontal line gets the data Y
                    // unchanged.
                    m_vDL.IsDataTransformed = true;
					m_vDL.Value = Transform(m, m_myLocation).X;
					m_hDL.Value = m_myLocation.Y;

					m_vDL.Draw(m, g, true, -1);
					m_hDL.Draw(m, g, true, -1);
                    
					// Clipping is off only while the corner is computed and is then set to true,
					// whatever it was before.
					m.HorzClip = false;
                    m.VertClip = false;
					Point corner = GetLocation(m);
					m.HorzClip = true;
					m.VertClip = true;
					Rectangle symbolOuter = new Rectangle(corner, m_mySymbol.Size);
					// don't let the symbol go outside the plot area
					int x, y, height, width;
					m.DrawArea.GetX(out x);
					m.DrawArea.GetY(out y);
					m.DrawArea.GetHeight(out height);
					m.DrawArea.GetWidth(out width);
					
					// The symbol is skipped only when its rectangle lies wholly outside the draw
					// area; a partly overlapping symbol is still drawn.
					if (corner.X + symbolOuter.Width < x || corner.X > (x + width)
						|| corner.Y + symbolOuter.Height < y || corner.Y > (y + height))
					{
						return;
					}
					g.DrawImage(m_mySymbol, symbolOuter);
				}
				catch (Exception e)
				{
					AssertUtil.DebugAssert("BasicMarker.Draw()", false, e.Message, e.StackTrace);				
				}
			}
		}

		public Point GetLocation(CoordMap m)
		{
			// Shifting by the hot spot puts that bitmap pixel on the data point; e.g. a hot spot
			// of (8, 10) moves the corner 8 left and 10 up.
			Point loc = Transform(m, m_myLocation);
			loc.X -= m_myHotSpot.X;
			loc.Y -= m_myHotSpot.Y;
			return loc;
		}

		public Bitmap Symbol
		{
			get { return m_mySymbol; }
			set { m_mySymbol = value; }
		}

        public Point HotSpot
		{
			get { return m_myHotSpot; }
			set { m_myHotSpot = value; }
		}

        public BasicTrace TraceData
        {
            [DebuggerStepThrough]
            get { return m_theTrace; }

            [DebuggerStepThrough]
            set { m_theTrace = value; }
        }

		public bool DrawVLine
		{
            [DebuggerStepThrough]
			get { return m_vDL.Visible; }
            [DebuggerStepThrough]
            set { m_vDL.Visible = value; }
		}

		public bool DrawHLine
		{
            [DebuggerStepThrough]
			get 
			{
				return m_hDL.Visible; 
			}
            [DebuggerStepThrough]
            set { m_hDL.Visible = value; }
		}
	}
}
