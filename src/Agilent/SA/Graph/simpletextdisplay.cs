using System;
using System.Drawing;

namespace Agilent.SA.Graph
{
	public class SimpleTextDisplay
	{
		private Rectangle m_rect;
		private volatile string m_title;
		protected StringAlignment m_textAlign;
		protected bool m_visible = true;
		Color m_color = Color.White;

		#region constructor

		public SimpleTextDisplay(string title, int x, int y, int width, int height)
		{
			m_title = title;
			m_rect = new Rectangle(x, y, width, height);
			TextAlign = StringAlignment.Near;
		}

		#endregion

		#region properties

        public string Name
        {
            get { return m_title; }

			set { m_title = value; }
        }
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}
		#region Text Alignment

		/// <summary>
		///  Text alignment, to avoid issues with overlapping and such, this property does not
		/// take effect until the next draw of the text.
		/// </summary>
		public StringAlignment TextAlign
		{
			set { m_textAlign = value; }
		}

		#endregion

		#region drawing

		/// <summary>
		/// Not thread safe!   Call from one (1) thread only - preferably the GUI thread.
		/// </summary>
		public Rectangle DrawArea
		{
			get { return m_rect; }
			set { m_rect = value; }
		}

		public int X
		{
			get { return m_rect.X; }
			// X and Y are clamped to 0 or more, so a negative value is drawn at the edge.
			set { m_rect.X = Math.Max(0, value); }
		}
		public int Y
		{
			get { return m_rect.Y; }
			set { m_rect.Y = Math.Max(0, value); }
		}
		public int Height
		{
			get { return m_rect.Height; }
			set
			{
				// Negative sizes are ignored and the previous value is kept.
				if (value >= 0)
					m_rect.Height = value;
			}
		}
		public int Width
		{
			get { return m_rect.Width; }
			set
			{
				if (value >= 0)
					m_rect.Width = value;
			}
		}
		/// <summary>
		/// limits the display so it is entirely within the specified rectangle
		/// </summary>
		/// <param name="region"></param>
		public virtual void LimitToRegion(Rectangle region)
		{
			// The 2-pixel margin keeps the text off the region's right and bottom edges.
			int maxDisplayX = region.X + region.Width - Width - 2;
			int maxDisplayY = region.Y + region.Height - Height - 2;

			if (X < region.X)
			{
				X = region.X;
			}
			else if (X > maxDisplayX)
			{
				X = maxDisplayX;
			}
			if (Y < region.Y)
			{
				Y = region.Y;
			}
			else if (Y > maxDisplayY)
			{
				Y = maxDisplayY;
			}
		}

		public virtual void DrawVerticalString(Graphics g, Font theFont, Brush theBrush, bool annotationOn, 
			bool topToBottom = true)
		{
			const StringFormatFlags flags = StringFormatFlags.DirectionVertical;
			if (annotationOn && m_visible)
			{
                using (StringFormat sf = new StringFormat(flags))
                {
                    sf.Alignment = m_textAlign;

                    if (!topToBottom)
                    {
                        // Rotating 180 degrees around the centre of the rectangle makes the text
                        // read bottom to top within the same rectangle.
                        g.TranslateTransform(m_rect.Left + m_rect.Right, m_rect.Top + m_rect.Bottom);
                        g.RotateTransform(180);
                    }
                    g.DrawString(m_title, theFont, theBrush, DrawArea, sf);

					// Reset transform to empty matrix just once
					g.ResetTransform();
                }
			}
		}

		public virtual void DrawString(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
		{
			if (annotationOn && m_visible)
			{
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = m_textAlign;

                    g.DrawString(m_title, theFont, theBrush, m_rect, sf);
                }
			}
		}

		public virtual void DrawString(Graphics g, Font theFont, bool annotationOn)
		{
			DrawString(g, theFont, PenBrushFontFactory.GetSolidBrush(m_color), annotationOn);
		}

		public virtual void DrawStringBack(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
		{
			if (annotationOn && m_visible)
			{
				// The text is right-aligned to the rectangle's right edge plus 2 pixels; for
				// example, with X 100, width 50 and text 30 wide, drawing starts at 122.
				SizeF strSize = g.MeasureString(this.Name, theFont);
				float x = this.DrawArea.X + this.DrawArea.Width - strSize.Width + 2;
				g.DrawString(this.Name, theFont, theBrush, x, this.DrawArea.Y);
			}
		}

		public virtual void DrawStringBack(Graphics g, Font theFont, bool annotationOn)
		{
			DrawStringBack(g, theFont, PenBrushFontFactory.GetSolidBrush(m_color), annotationOn);
		}

		public Color TextColor
		{
			get { return m_color; }
			set{ m_color = value;}
		}

		#endregion
		#endregion
	}
}
