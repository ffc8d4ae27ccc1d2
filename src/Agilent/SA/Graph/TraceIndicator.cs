/*
 * Draws a small green arrowhead just below the graticule to show how far the current sweep has
 * got. Draw picks the first trace that is still filling its data and is not in view mode. It turns
 * that trace's count of valid points into an X pixel on a linear or log axis and paints the mark
 * with one-pixel-high rectangles. Nothing is drawn when no trace qualifies or the chosen trace has
 * no valid points yet.
 */
using System;
using System.Drawing;

namespace Agilent.SA.Graph
{
	public class TraceIndicator
	{
		private int m_xpos;
		private int m_ypos;

		private Color m_color;

		private bool m_visible = true;

		public TraceIndicator()
		{
			m_color = Color.FromArgb(0, 255, 0);
		}

		public int XPosition
		{
			get { return (m_xpos); }
			set { m_xpos = value; }
		}

		public int YPosition
		{
			get { return (m_ypos); }
			set { m_ypos = value; }
		}

		public bool Visible
		{
			get { return (m_visible); }
			set { m_visible = value; }
		}

		public Color SymbolColor
		{
			get { return (m_color); }
			set { m_color = value; }
		}

		/// <summary>
		/// Also stores the computed position in XPosition and YPosition, so they reflect the last
		/// mark drawn.
		/// </summary>
		public void Draw(Graphics g, GraticuleDisplay graticule, TraceDisplay traces)
		{
			int count = traces.Count;
			if (count <= 0)
				return;

			int validPoints = 0;
			int points = 0;

            int TraceIndex = -1;

            // Finds the first trace that is still sweeping: it has data, fewer valid points than
            // total points, and is not in view mode. If none is found, no indicator is drawn.
            for(int i = 0; i < count; ++i)
			{
				if (traces[i].RawData != null)
				{
					validPoints = traces[i].NumValidPoints;
					points = traces[i].RawData.Length;
                    if (validPoints < points && !traces[i].ViewMode)
                    {
						TraceIndex = i;
                        break;
                    }
				}
			}

			// A qualifying trace with no valid points yet draws nothing, which also keeps the
			// RawData[validPoints - 1] index further down in range.
			if (TraceIndex < 0 || validPoints <= 0)
				return;

            if (m_visible && validPoints < points)
            {
                if (traces[TraceIndex].ViewXScale == ScaleType.Lin)
                {
				    // Linear axis: the position is the fraction of points swept, so 250 of 1000
				    // points on an 800 pixel wide area gives Xorig plus 200.
				    m_xpos = (int)(graticule.Xorig + ((double)validPoints / points) * graticule.DrawArea.Width);
                }
                else
                {
                    // Log X axis: the marker is placed at the log10 position of the last swept
                    // point's frequency between the start and stop frequencies.
                    double freq = traces[TraceIndex].RawData[validPoints - 1].X;
                    // The logs give a finite position only when the start, stop and point
                    // frequencies are positive and start differs from stop.
                    m_xpos = graticule.Xorig + (int)Math.Round(((Math.Log10(freq) - Math.Log10(traces[TraceIndex].StartFreq)) / (Math.Log10(traces[TraceIndex].StopFreq) - Math.Log10(traces[TraceIndex].StartFreq))) * graticule.DrawArea.Width);
                }
                m_ypos = graticule.DrawArea.Bottom;

                Color color = m_color;

                    // Rows 0 to 4 widen from a single pixel at DrawArea.Bottom to two-pixel stubs
                    // 4 pixels either side, forming a caret that points up at the bottom edge.
                    Brush b = PenBrushFontFactory.GetSolidBrush(color);
                    g.FillRectangle(b, m_xpos, m_ypos, 1, 1);
                    g.FillRectangle(b, m_xpos - 1, m_ypos + 1, 3, 1);
                    g.FillRectangle(b, m_xpos - 2, m_ypos + 2, 2, 1);
                    g.FillRectangle(b, m_xpos + 1, m_ypos + 2, 2, 1);
                    g.FillRectangle(b, m_xpos - 3, m_ypos + 3, 2, 1);
                    g.FillRectangle(b, m_xpos + 2, m_ypos + 3, 2, 1);
                    g.FillRectangle(b, m_xpos - 4, m_ypos + 4, 2, 1);
                    g.FillRectangle(b, m_xpos + 3, m_ypos + 4, 2, 1);
            }	
		}	
	}
}
