/*
 * One marker made of two bitmap halves drawn at separate left and right positions, plus two text
 * labels placed beside them. Callers set Left, Right, Reference, Valid and Visible. Draw then puts
 * the halves at Left and Right when valid, or both at Reference otherwise, draws them and lays out
 * the labels around the right half's screen position.
 */
using System;
using System.Drawing;

namespace Agilent.SA.Graph
{
	public class PairMarker
	{
		public PairMarker(Bitmap left, Bitmap right)
		{
			// The anchors put the left half's right edge and the right half's left edge on their
			// positions, centered vertically: a 20x10 bitmap anchors at (20,5) as the left half
			// and at (0,5) as the right.
			m_left = new BasicMarker(left, new Point(left.Width, left.Height / 2));
			m_right = new BasicMarker(right, new Point(0, right.Height / 2));

			m_label1 = new TextDisplay("", "");
			m_label1.Visible = false;
			m_label2 = new TextDisplay("", "");
			m_label2.Visible = false;
		}

		public TextDisplay Label1
		{
			get { return m_label1; }
		}

		public TextDisplay Label2
		{
			get { return m_label2; }
		}

		private BasicMarker m_left;
		private BasicMarker m_right;
		private bool m_visible;
		private bool m_valid;
		private PointDStr m_referencePos;
		private PointDStr m_leftPos;
		private PointDStr m_rightPos;
		private TextDisplay m_label1;
		private TextDisplay m_label2;

		public PointDStr Left
		{
			set { m_leftPos = value; }
		}

		public PointDStr Right 
		{
			set { m_rightPos = value; }
		}

		public bool Visible 
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				m_left.Visible = m_visible;       
				m_right.Visible = m_visible;
			}
		}

		public bool Valid 
		{
			get { return m_valid; }
			set { m_valid = value; }
		}

		public PointDStr Reference
		{
			set { m_referencePos = value; }
		}

		private Color m_symbolColor = Color.White;
 
		public void Draw(CoordMap m, Graphics g)
		{
			if (!m_visible) return;

			if (!m_valid)
			{
				m_left.Location = m_referencePos;
				m_right.Location = m_referencePos;
			}
			else
			{
				m_left.Location = m_leftPos;
				m_right.Location = m_rightPos;
			}
			m_left.Draw(m, g);
			m_right.Draw(m, g);
			DrawText(m, g);
		}

		private void DrawText(CoordMap m, Graphics g)
		{
			if (!m_visible) return;

			Font f = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
			Point loc = m_right.GetLocation(m);

			//top of the annot box is at top of graph or bottom of graph minus number of lines of text
			m_label1.Y = loc.Y - f.Height + 2;
			int top;
			m.DrawArea.GetTop(out top);
			int bottom;
			m.DrawArea.GetBottom(out bottom);
			// If the label would start above the draw area it is pinned to the top, and horizontal
			// placement then follows the left half instead of the right.
			if (m_label1.Y < top)
			{
				m_label1.Y = top;
				loc = m_left.GetLocation(m);
			}
			int height = f.Height + m_right.Symbol.Height - 4;

			// Label2 sits height pixels below label1, so label1 is capped to keep label2's line
			// above the bottom edge: with a 20-pixel font line, a 12-pixel symbol and bottom 400,
			// height is 28 and label1.Y is at most 352.
			m_label1.Y = Math.Min(m_label1.Y, bottom - height - f.Height);
			m_label1.Visible = true;
			m_label2.Y = m_label1.Y + height;
			m_label2.Visible = true;

			int right;
			m.DrawArea.GetRight(out right);
			// Past 85% of the draw area's right coordinate, the labels go to the left of the
			// marker through DrawStringBack, with label2 4 pixels further left; otherwise they
			// start 10 pixels to the right. With right at 1000, a marker at x 900 takes the
			// left-hand branch.
			if (loc.X > (right * .85f))
			{
				m_label1.X = loc.X - 10;
				m_label2.X = m_label1.X - 4;
				m_label1.DrawStringBack(g, f, true);
				m_label2.DrawStringBack(g, f, true);
			}
			else
			{
				m_label1.X = loc.X + 10;
				m_label2.X = m_label1.X + 4;
				m_label1.DrawString(g, f, true);
				m_label2.DrawString(g, f, true);
			}
		}

		public BasicTrace TraceData
		{
			get { return m_left.TraceData; }
			set
			{
				// Both halves share one trace; the getter reads the left half only.
				m_left.TraceData = value;
				m_right.TraceData = value;
			}
		}

		public void UpdateBitmaps(Bitmap left, Bitmap right)
		{
				// Only the left symbol is compared, which is enough because this is the only place
				// either symbol is set and both are always replaced together.
				if (m_left.Symbol != left)
				{
					m_left.Symbol = left;
					m_right.Symbol = right;
				}
		}

		public Color SymbolColor
		{
			get { return m_symbolColor; }
			set {
				// Storing the color does not change what is drawn by itself; NdBDisplay reads it
				// before each draw to choose white or black bitmaps.
				if (m_symbolColor != value) 
				{ 
					m_symbolColor = value; 
				} 
			}
		}
	}
}
