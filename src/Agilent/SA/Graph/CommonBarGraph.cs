using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Implements a commonly used bar graph. This can be used to do peak search bars, or to
    /// show the monitor spectrum level.  It can be used in a variety of situations.
    /// </summary>
    public class CommonBarGraph
    {
        // ----- Private Variables -------
        int m_ArrowMarginPercent;
        double m_BarPower;
        Color m_defaultBarColor = Color.FromArgb(128, Color.Blue);
        Color m_BarColor;
        Color m_BarTextColor = Color.FromArgb(128, Color.Aquamarine);
        Color m_LineColor = Color.White;
        double m_BarCenterX;
        double m_BarWidth;
        double m_DrawAreaLeft_Pix;
        double m_DrawAreaRight_Pix;
        TextDisplay m_ValueText;
        bool m_visible = true;
        bool m_BarVisible = true;
        bool m_ArrowVisible = true;
        bool m_BarFillVisible = true;
        bool m_CenterBarVisible = true;


        /// <summary>
        /// Contstructor for the Common Bar Graph
        /// </summary>
        public CommonBarGraph()
        {

            // The bar starts in the default translucent blue. BarColor has no getter, so
            // DefaultBarColor only reports this starting value.
            m_BarColor = m_defaultBarColor;
            // The margin is what gives the ends of the bar an arrow like look.
            // Set the percentage of this width independent of the parent graphic
            // as a percentage of the graph.
            m_ArrowMarginPercent = 5;

            // value display.
            m_ValueText = new TextDisplay("", "dBm");
            // Centering applies within the Width that Draw later sets from the bar's pixel edges.
            m_ValueText.TextAlign = StringAlignment.Center;
            m_ValueText.TextColor = m_BarTextColor;

        }

        /// <summary>
        /// Draws the bar graph in the draw area.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="map"></param>
        public void Draw(Graphics g, CoordMap map)
        {
            // When hidden, nothing is drawn, but every setting is kept for the next visible Draw.
            if (m_visible)
            {
                Font font = PenBrushFontFactory.GetFont("Arial", 10.0f, FontStyle.Bold);
                // draw bar width
                Pen p = PenBrushFontFactory.GetPen(m_LineColor);
                // Caps are put on p only in the arrow step. The edge and center lines are drawn
                // with p before that, so they stay plain.
                LineCap cap1 = LineCap.ArrowAnchor;
                LineCap cap2 = LineCap.ArrowAnchor;

                // Convert to pixels
                float x1=0, x2=0, y1=0, y2=0, center=0;

                // calculate the left and right edges of the bar in pixels
                double xpl = m_BarCenterX - m_BarWidth / 2;
                // Bar edges in graph units. For example, a center of 100 and a width of 20 give 90
                // and 110.
                double xpr = m_BarCenterX + m_BarWidth / 2;

                // Pixel edges of the horizontal range, used to keep the left edge line on the
                // graph.
                int drawAreaLeft = map.XTransform(map.HorzDoubleRange.RangeBegin);
                int drawAreaRight = map.XTransform(map.HorzDoubleRange.RangeEnd);

                int ipl = map.XTransform(xpl);
                int ipr = map.XTransform(xpr);
                int pixelWidth = ipr - ipl;
                // Pixels from the level down to the end of the vertical range, used as the fill
                // height. For example, RangeEnd 400 with the level at pixel 150 gives 250, so a
                // fill starting at 150 ends at 400.
                int top = map.VertIntRange.RangeEnd - map.YTransform(m_BarPower);
                int bottom = map.YTransform(m_BarPower);

                int tempIcenter = map.XTransform(m_BarCenterX);
                center = tempIcenter;

                // The left line is moved out by one pen width and held at the draw area's left
                // pixel. The right line is drawn at ipr as it is.
                if (ipl - p.Width >= drawAreaLeft)
                {
                    x1 = (ipl - p.Width); // left
                }
                else
                {
                    x1 = drawAreaLeft; // last point on graph left edge.
                }

                x2 = ipr; //right
                // Edge and center lines stop 2 pixels short of both vertical ends.
                y1 = map.VertIntRange.RangeBegin+2;
                y2 = map.VertIntRange.RangeEnd-2;

                // Keeps the unshifted left edge so the fill and the text start at the bar itself,
                // not at the moved edge line.
                float orig_x1 = ipl;

                if (m_BarVisible)
                {
                    g.DrawLine(p, x1, y1, x1, y2); // left
                    g.DrawLine(p, x2, y1, x2, y2); // right
                }
                // center line here.
                if (m_CenterBarVisible)
                {
                    g.DrawLine(p, center, y1, center, y2);
                }

                // Multiplying before dividing keeps small ranges from truncating to zero. For
                // example, a 400 pixel range at 5 percent gives 20.
                int arrowMarginPoints = (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * m_ArrowMarginPercent / 100;
                if (m_ArrowVisible)
                {
                    p.StartCap = cap1;
                    p.EndCap = cap2;
                    // The arrow is inset one pixel from each edge line.
                    g.DrawLine(p, x1 + 1, map.VertIntRange.RangeBegin + arrowMarginPoints, x2 - 1, map.VertIntRange.RangeBegin + arrowMarginPoints); // left to right.
                }

                // draw a rectangle for the area from the bottom of the box to the level.
                // top of draw area to the level
                if (m_BarFillVisible)
                {
                    float left = orig_x1;
                    float width = x2 - orig_x1;
                    float ftop = bottom;
                    float height = top;


                    // draw the level in the middle. 
                    g.FillRectangle(PenBrushFontFactory.GetSolidBrush(m_BarColor), left, ftop, width, height);

                    m_ValueText.X = ipl; // align left with bar.
                    // place 10% of the vertical range away from its end (and word wrap)
                    m_ValueText.Y = (int)(map.VertIntRange.RangeEnd - (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * 0.1);
                    // The text width equals the bar's pixel width, so the label wraps within the
                    // bar.
                    m_ValueText.Width = ipr - ipl;
                    m_ValueText.Height = 50;
                    // Shown with the "dBm" unit given in the constructor.
                    m_ValueText.Value = m_BarPower;
                    // draw text in partially transparent color. Allow text to be drawn outside the drawing area
                    m_ValueText.DrawString(g, font, PenBrushFontFactory.GetSolidBrush(m_ValueText.TextColor), true);
                }
            } //  m_visible
        }

        /// <summary>
        /// Sets the visibility of the entire common bar display
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        /// <summary>
        /// Sets the visibility of the bar markers, i.e. the end vertical lines
        /// </summary>
        /// <remarks>Upcoming: Deprecated since 2.2.</remarks>
        public bool BarVisible
        {
            get { return m_BarVisible; }
            set { m_BarVisible = value; }
        }

        /// <summary>
        /// Sets the visibility of the bar fill. The area within the bar that has a smaller power.
        /// If only the bar position and not the bar value/power is important, this should be turned off.
        /// Like Integ bw lines, where only the range being integrated matter.
        /// </summary>
        public bool BarFillVisible
        {
            get { return m_BarFillVisible; }
            set { m_BarFillVisible = value; }
        }


        /// <summary>
        /// Sets the visibility of the arrow connecting the bar left and right
        /// </summary>
        /// <remarks>Upcoming: Deprecated since 2.2.</remarks>
        public bool ArrowVisible
        {
            get { return m_ArrowVisible; }
            set { m_ArrowVisible = value; }
        }


        /// <summary>
        /// Gets or sets the edge arrow percentage. 'Edge arrows' can be turned off, 
        /// and this gives the percentage of the display lines that should not be marked.
        /// (Edge arrows give the Bar its heading, and point to the center)
        /// </summary>
        public int ArrowMarginPercent
        {
            get { return m_ArrowMarginPercent; }
            // A whole percent of the vertical pixel range, applied with integer math, so 5 on a 30
            // pixel range gives 1.
            set { m_ArrowMarginPercent = value; }
        }

        /// <summary>
        /// Gets the default fill color associated with the object.
        /// </summary>
        public Color DefaultBarColor
        {
            get { return m_defaultBarColor; }
        }

        /// <summary>
        /// Sets the fill color associated with the object.
        /// </summary>
        /// <remarks>Upcoming: Deprecated since 2.2. Must be set before Draw.</remarks>
        public Color BarColor
        {
            // Write-only. The new color shows on the next Draw.
            set
            {
                m_BarColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the public boundary line color for associated with both DefaultBarColor 
        /// and BarColor.
        /// </summary>
        public Color LineColor
        {
            get
            {
                return m_LineColor;
            }
            set
            {
                m_LineColor = value;
            }
        }
        /// <summary>
        /// The bar power, displayed at the top of the bar.
        /// </summary>
        public double BarPower
        {
            get
            {
                return m_BarPower;
            }
            set
            {
                m_BarPower = value;
            }
        }

        /// <summary>
        /// Gets or sets the bar width in graph (x axis) units.
        /// </summary>
        public double BarWidth
        {
            get { return m_BarWidth; }
            set { m_BarWidth = value; }
        }

        /// <summary>
        /// Gets the internal TextDispla object so properties can be modified if needed.
        /// (like height, width, or text color, and whether or not to clip text to drawing area)
        /// </summary>
        public TextDisplay ValueText
        {
            get { return m_ValueText; }
        }

        /// <summary>
        /// Gets or sets the bar center position in graph (x axis) units.
        /// </summary>
        public double BarMiddleX
        {
            get { return m_BarCenterX; }
            set { m_BarCenterX = value; }
        }

        /// <summary>
        /// Gets or sets the draw area left edge in pixels
        /// </summary>
        public double DrawAreaLeft_Pix
        {
            get { return m_DrawAreaLeft_Pix; }
            set { m_DrawAreaLeft_Pix = value; }
        }

        /// <summary>
        /// Gets or sets the drawing area right edge in pixels
        /// </summary>
        public double DrawAreaRight_Pix
        {
            get { return m_DrawAreaRight_Pix; }
            set { m_DrawAreaRight_Pix = value; }
        }

        /// <summary>
        /// Sets the center bar visibility.
        /// </summary>
        /// <remarks>Upcoming: Deprecated since 2.2. Must set CenterBarVisible before Draw.</remarks>
        public bool CenterBarVisible
        {
            // Write-only. The new state shows on the next Draw.
            set { m_CenterBarVisible = value; }
        }

        /// <summary>
        /// Convenience function to enable all bar annotations
        /// </summary>
        public void EnableAllBarAnnotations()
        {
            // Visible is left alone. These methods only switch the individual annotations.
            m_ArrowVisible = true;
            m_BarVisible = true;
            m_BarFillVisible = true;
            m_CenterBarVisible = true;
        }

        /// <summary>
        /// Convenience function to disable all bar annotations.
        /// </summary>
        public void DisableAllBarAnnotations()
        {
            m_ArrowVisible = false;
            m_BarVisible = false;
            m_BarFillVisible = false;
            m_CenterBarVisible = false;
        }


    } // class
} // namespace
