/*
 * Draws small solid triangles at both horizontal edges of a graph to mark a reference level given
 * in vertical divisions, and only when both the arrow and annotation are on.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Graph
{
	public class RefPositionArrow
	{
		private bool m_on = false;
		private Color m_color = Color.White;
		private Color m_drawColor = Color.White;
		private int m_refPos = 10;

		public RefPositionArrow()
		{
		}

		public Color SymColor
		{
			get { return m_color; }
			set { m_color = value; }
		}
		
		public bool On
		{
			get { return m_on; }
			set { m_on = value; }
		}

		public void DrawSymbol(int xPos, int yPos, Graphics g, Direction dir)
		{
			m_drawColor = m_color;

			Brush brush = PenBrushFontFactory.GetSolidBrush(m_drawColor);

			// Fills seven one-pixel columns: 13 tall at xPos, each next one 2 shorter down to 1,
			// all centered on yPos. Left steps the columns rightward so the point faces right;
			// Right steps them leftward.
			int dirFactor = dir == Direction.Left ? 1 :  -1;

			g.FillRectangle(brush, xPos,     yPos-6, 1, 13);
			g.FillRectangle(brush, xPos+ dirFactor, yPos-5, 1, 11);
			g.FillRectangle(brush, xPos+ 2 * dirFactor, yPos-4, 1, 9);
			g.FillRectangle(brush, xPos+ 3 * dirFactor, yPos-3, 1, 7);
			g.FillRectangle(brush, xPos+ 4 * dirFactor, yPos-2, 1, 5);
			g.FillRectangle(brush, xPos+ 5 * dirFactor, yPos-1, 1, 3);
			g.FillRectangle(brush, xPos+ 6 * dirFactor, yPos, 1, 1);
		}

		public enum Direction
		{
			Left,
			Right
		};

		public int RefPosition
		{
			get { return m_refPos; }
			set { m_refPos = value; }
		}

		public void Draw(CoordMap m, Graphics g, bool annotOn)
		{
			if (!m_on || !annotOn)
				return;

			int xPosLeft = m.XTransform(m.HorzDoubleRange.RangeBegin);
			int xPosRight = m.XTransform(m.HorzDoubleRange.RangeEnd);
			
			// The level is counted in divisions from the range's begin value: for a range of -100
			// to 0 with 10 divisions, the default RefPosition 10 gives -100 + 10 × 10 = 0.
			double overallRange = m.VertDoubleRange.RangeEnd - m.VertDoubleRange.RangeBegin;
			double range = overallRange / m.YDivision;
			double pos = m.VertDoubleRange.RangeBegin + (range * m_refPos);

			int yPos = m.YTransform(pos);

			DrawSymbol(xPosLeft, yPos, g, RefPositionArrow.Direction.Left);
			DrawSymbol(xPosRight, yPos, g, RefPositionArrow.Direction.Right);
		}
	}
}
