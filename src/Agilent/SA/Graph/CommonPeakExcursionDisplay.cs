using System.Drawing;
using Agilent.SA.Spectrum;

namespace Agilent.SA.Graph
{
	/// <summary>
	/// This class is used to display the peak excursion. It is used by
	/// both the PM firmware and X firmware.
	/// This class is taken from the PM firmware but did require some slight
	/// modifications.
	/// </summary>
	public class CommonPeakExcursionDisplay
	{
		HorizDisplayLine m_line;
		Arrow m_arrow;
		TextDisplay m_label;
		/// <summary>
		/// False by default, so nothing is drawn until Visible is set.
		/// </summary>
		bool m_visible;
		SpectralGraph m_parent;
		double m_topY;
		double m_bottomY;
		Font m_font;

		/// <summary>
		/// Constructor
		/// </summary>
		public CommonPeakExcursionDisplay(SpectralGraph parentDisplay)
		{
			m_parent = parentDisplay;

			// One opaque green is shared by the line and the arrow. The label brush reads it back
			// from the line.
			Color color = Color.FromArgb(255, 0, 255, 0);

			m_line = new HorizDisplayLine();
			// The line's own label is hidden. The number is drawn by m_label beside the arrow
			// instead.
			m_line.Label.Visible = false;
			m_line.LineColor = color;
			m_line.Visible = true;

			m_arrow = new Arrow();
			m_arrow.On = true;
			m_arrow.SymColor = color;

			m_label = new TextDisplay("", "");
			m_label.UseExternalFormat = true;
			m_label.Visible = true;

			// Created once and reused. Its Height is used to center the label in Draw.
			m_font = new Font("Arial", 8);
		}

		/// <summary>
		/// The visibility state of the graphic.
		/// </summary>
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		/// <summary>
		/// Object associated with the peak excursion number label.
		/// Allows modification of the text. Can be set to an empty
		/// string with Label.Text = "";
		/// </summary>
		public TextDisplay Label
		{
			get { return m_label; }
		}

		/// <summary>
		/// Set/Get the top edge of the trace
		/// </summary>
		public double TopY
		{
			get { return m_topY; }
			set { m_topY = value; }
		}

		/// <summary>
		/// Set/Get the bottom edge of the trace
		/// </summary>
		public double BottomwY
		{
			get { return m_bottomY; }
			set { m_bottomY = value; }
		}

		/// <summary>
		/// The draw method called by the spectrum firmware when rendering
		/// a trace.
		/// </summary>
		/// <param name="g">Graphics</param>
		public void Draw(Graphics g)
		{
			if (m_visible == false)
				return;

			Rectangle drawArea = m_parent.Graticule.DrawArea;

			// Why +10?
			// Since the peak excursion is measured from the trace point,
			// what we want is the display upper and lower limits.
			// Don't draw over the Y axis label.
			int x = drawArea.X + 10;
			int yPeakPosTop = m_parent.Coordinate.YTransform(m_topY);
			int yPeakPosBottom = m_parent.Coordinate.YTransform(m_bottomY);

			// draw line
			m_line.Value = m_topY;
			// The line marks only the top level. The bottom is shown by the arrow's other end.
			m_line.Draw(m_parent.Coordinate, g, true, -1);

			// draw arrow
			m_arrow.DrawSymbol(g, x, yPeakPosTop, yPeakPosBottom);

			// draw text
			if (m_parent.AnnotationOn)
			{
				m_label.X = x + 1;
				// Centers the text between the arrow ends. For example, top 100, bottom 200 and
				// font height 12 give 144.
				m_label.Y = (yPeakPosTop + yPeakPosBottom) / 2 - m_font.Height / 2;
				Brush brush = PenBrushFontFactory.GetSolidBrush(m_line.LineColor);
				m_label.DrawString(g, m_font, brush, true);
			}
		}



	}
}
