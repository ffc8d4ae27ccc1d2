/*
 * Caches pens, solid brushes and fonts in static dictionaries, so repeated requests with the same
 * key return one shared instance instead of making new GDI+ objects. Because callers share these
 * objects, disposing one would affect every other holder of the same key.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.SA.Graph
{
	public static class PenBrushFontFactory
	{
		private static Dictionary<string, Pen> m_penTable = new Dictionary<string, Pen>();
		private static Dictionary<Color, SolidBrush> m_brushTable = new Dictionary<Color, SolidBrush>();
		private static Dictionary<string, Font> m_fontTable = new Dictionary<string, Font>();

		public static Pen GetPen(Color color)
		{
			return GetPen(color, 1);
		}

		public static Pen GetPen(Color color, float width)
		{
			// The key is the color name plus the width: Color.Red at width 2 gives "Red2". A
			// cached pen has its caps and dash style reset, because an earlier caller may have
			// changed them on the shared instance.
			string key = color.Name + width.ToString();
			Pen thePen;
			if (m_penTable.ContainsKey(key) && m_penTable[key] != null)
			{
				thePen = m_penTable[key];
				thePen.Color = color;
				thePen.Width = width;
				thePen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
				thePen.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
				thePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				return thePen;
			}
			thePen = new Pen(color, width);
			m_penTable[key] = thePen;
			return thePen;
		}


		public static Brush GetSolidBrush(Color color)
		{
			if (m_brushTable.ContainsKey(color) && m_brushTable[color] != null)
			{
				SolidBrush theBrush = m_brushTable[color];
				theBrush.Color = color;
				return theBrush;
			}
			SolidBrush newBrush = new SolidBrush(color);
			m_brushTable[color] = newBrush;
			return newBrush;
		}

		public static Font GetFont(string familyName, float emSize)
		{
			return GetFont(familyName, emSize, FontStyle.Regular);
		}

		public static Font GetFont(string familyName, float emSize, FontStyle style)
		{
			string key = familyName + emSize.ToString() + style.ToString();
			// Unlike pens, cached fonts are returned without any reset.
			if (m_fontTable.ContainsKey(key) && m_fontTable[key] != null)
				return m_fontTable[key];
			Font newFont = new Font(familyName, emSize, style);
			m_fontTable[key] = newFont;
			return newFont;
		}
	}
}
