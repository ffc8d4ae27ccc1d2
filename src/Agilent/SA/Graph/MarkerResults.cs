/*
 * Turns the selected marker of a MarkerDisplay into readout text and draws it as up to four lines.
 * A draw call first decides visibility from the selected marker's mode, unless visibility is set
 * externally. UpdateMarkers then fills names and values and hands the second line to
 * UpdateMarkerRes or UpdateDeltaMarkerRes. Finally each line gets a fixed rectangle and is
 * painted. The unit conversion, marker set and Y reference given to the constructor are read on
 * every update. In 3D mode the first line shows the chip value and the second and third lines show
 * X and Y.
 */
using System.Drawing;
using Agilent.SA.Graph;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Graph
{
    public class MarkerResults
    {
        private TextDisplay m_firstRes;
        private TextDisplay m_secondRes;
        private UnitConversion m_yUnits;
        private MarkerDisplay m_markers;
        private YDisplay m_yRef;
        private TextDisplay m_thirdRes;
        private bool m_Is3D;
        /// <summary>
        /// Shown as the first line's value in 3D mode; it can only be set while Is3D is true.
        /// </summary>
        private double m_chip;
        private TextDisplay m_fourthRes;
        /// <summary>
        /// When true, draw calls leave m_visible as the Visible setter left it, instead of deriving
        /// it from the marker mode.
        /// </summary>
        private bool m_isExternalVisibleControl;
        private bool m_visible;
        /// <summary>
        /// Default text color, pure green, used for every line drawn without a caller-supplied
        /// brush.
        /// </summary>
        private Color m_color = Color.FromArgb(0, 255, 0);
        private int m_resFontSize = 18;

        public MarkerResults(UnitConversion theUnitConversion, MarkerDisplay theMarkers, YDisplay theYRef)
        {
            // create the lines of text from initial values
            m_firstRes = new TextDisplay("", "");
            // All four lines start empty and right-aligned; UpdateMarkers changes the alignment of
            // the second and third lines in 3D.
            m_firstRes.TextAlign = StringAlignment.Far;
            m_secondRes = new TextDisplay("", "");
            m_secondRes.TextAlign = StringAlignment.Far;
            m_thirdRes = new TextDisplay("", "");
            m_thirdRes.TextAlign = StringAlignment.Far;
            m_fourthRes = new TextDisplay("", "");
            m_fourthRes.TextAlign = StringAlignment.Far;

            m_yUnits = theUnitConversion;
            m_markers = theMarkers;
            m_yRef = theYRef;
        }

        public TextDisplay FirstLineText
        {
            get { return m_firstRes; }
            set { m_firstRes = value; }
        }
        public TextDisplay SecondLineText
        {
            get { return m_secondRes; }
            set { m_secondRes = value; }
        }
        public TextDisplay ThirdLineText
        {
            get { return m_thirdRes; }
            // An assignment made while Is3D is false is silently dropped; the Chip setter behaves
            // the same way.
            set { if (m_Is3D == true) m_thirdRes = value; }
        }
        public TextDisplay FourthLineText
        {
            get { return m_fourthRes; }
            set { m_fourthRes = value; }
        }

        public bool Is3D
        {
            get { return m_Is3D; }
            set
            {
                // Leaving 3D puts the second line back to right alignment without its X caption.
                if (m_Is3D && !value)
                {
                    m_secondRes.TextAlign = StringAlignment.Far;
                    m_secondRes.Name = "";
                }
                m_Is3D = value;
            }
        }

        public double Chip
        {
            get { return m_chip; }
            set { if (m_Is3D == true) m_chip = value; }
        }

        public bool IsExternalVisibleControl
        {
            get { return m_isExternalVisibleControl; }
            set { m_isExternalVisibleControl = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        /// <summary>
        /// Compares the selected marker's Y with its reference marker's Y. In log units the line
        /// shows the difference in dB, so -20 against -30 gives 10 dB. Otherwise it shows the
        /// unitless ratio, so 2 against 0.5 gives 4. Only the second line changes, so in 3D the
        /// third line keeps its previous value.
        /// </summary>
        public virtual void UpdateDeltaMarkerRes()
        {
            // Assumes RefNumber is in 1..Count, as MarkerDisplay.Init sets it.
            DynamicMarker sel = m_markers[m_markers.SelectedMarkerNum - 1];
            DynamicMarker refer = m_markers[sel.RefNumber - 1];

            if (m_yUnits.IsLogUnit(m_yRef.UnitType))
            {
                m_secondRes.Value = sel.Y - refer.Y;
                m_secondRes.Unit = "dB";
            }
            else
            {
                m_secondRes.Value = (sel.Y / refer.Y);
                m_secondRes.Unit = "";
            }
        }

        /// <summary>
        /// In 3D the second line gets X and the third gets Y, both labeled with the Y reference's
        /// unit; otherwise only the second line is written, with Y.
        /// </summary>
        public virtual void UpdateMarkerRes()
        {
            DynamicMarker sel = m_markers[m_markers.SelectedMarkerNum - 1];
            if (m_Is3D == true)
            {
                m_secondRes.Value = sel.X;
                m_secondRes.Unit = m_yRef.Unit;
                m_thirdRes.Value = sel.Y;
                m_thirdRes.Unit = m_yRef.Unit;
            }
            else
            {
                m_secondRes.Value = sel.Y;
                m_secondRes.Unit = m_yRef.Unit;
            }
        }

        /// <summary>
        /// The first line's name always follows the selected marker, for example Mkr3, or ΔMkr3 in
        /// delta mode. When isCustomerXY is true, no values are written and the second and third
        /// lines are left as they were.
        /// </summary>
        public virtual void UpdateMarkers(bool isCustomerXY)
        {
            DynamicMarker sel = m_markers[m_markers.SelectedMarkerNum - 1];
            DynamicMarker refer = m_markers[sel.RefNumber - 1];

            if (m_firstRes != null)
            {
                m_firstRes.Name = ("Mkr" + sel.Number.ToString());
                if (sel.Mode == MarkerMode.Delta)
                {
                    m_firstRes.Name = ("Δ" + m_firstRes.Name);
                }

                if (!isCustomerXY)
                {
                    if (m_Is3D == true)
                    {
                        m_firstRes.Value = m_chip;
                    }
                    else
                    {
                        // Outside 3D, the first line shows X, made relative to the reference
                        // marker in delta mode: 1.5e9 against a reference at 1.0e9 gives 0.5e9.
                        m_firstRes.Value = sel.X;
                        if (sel.Mode == MarkerMode.Delta)
                        {
                            m_firstRes.Value -= refer.X;
                        }
                    }
                }
            }

            if (((m_secondRes != null) && (!isCustomerXY)))
            {
                if (m_Is3D == true)
                {
                    // 3D switches the second and third lines to left alignment; the Is3D setter
                    // sets the second line back to Far.
                    m_secondRes.TextAlign = StringAlignment.Near;
                    m_secondRes.Name = "X: ";
                    m_thirdRes.TextAlign = StringAlignment.Near;
                    m_thirdRes.Name = "Y: ";
                }

                if (sel.Mode != MarkerMode.Delta)
                {
                    UpdateMarkerRes();
                }
                else
                {
                    UpdateDeltaMarkerRes();
                }
            }
        }

        /// <summary>
        /// Draws nothing when there are no markers or annotation is off. Otherwise it refreshes
        /// every value before drawing, so the text matches the current marker state.
        /// </summary>
        public void UpdateMarkerText(Graphics g, bool annotationOn, int width, bool isCustomerX)
        {
            Font txtfont = PenBrushFontFactory.GetFont("Arial", m_resFontSize, FontStyle.Bold);
            Brush txtbrush = PenBrushFontFactory.GetSolidBrush(m_color);
            if ((m_markers.Items.Length != 0) & (annotationOn))
            {
                if (!m_isExternalVisibleControl)
                {
                    m_visible = ((m_markers[m_markers.SelectedMarkerNum - 1].Mode != MarkerMode.Off));
                }
                UpdateMarkers(isCustomerX);

                // Each line is 25 pixels high and width - 1 wide, so a width of 300 gives 299. The
                // first line sits at 0, the second at 23 in 2D or 20 in 3D, and the third at 40.
                m_firstRes.DrawArea = new Rectangle(0, 0, width - 1, 25);

                int y = 20;
                if (m_Is3D == false)
                    y += 3;

                m_secondRes.DrawArea = new Rectangle(0, y, width - 1, 25);
                m_thirdRes.DrawArea = new Rectangle(0, 40, width - 1, 25);

                if (m_firstRes != null)
                {
                    m_firstRes.DrawStringBackAccurate(g, txtfont, txtbrush, m_visible);
                }
                if (m_secondRes != null)
                {
                    m_secondRes.DrawStringBackAccurate(g, txtfont, txtbrush, m_visible);
                }
                if (m_thirdRes != null)
                {
                    // The third line is passed as visible only in 3D, where it holds Y.
                    bool visible = ((m_visible && (m_Is3D)));
                    m_thirdRes.DrawStringBack(g, txtfont, txtbrush, visible);
                }
            }
        }

        /// <summary>
        /// Centers the first line. With isTwoMarker, it splits the row below between the second and
        /// fourth lines and draws each with its own brush; otherwise it centers the second line and
        /// draws the third as the first overload does.
        /// </summary>
        public void UpdateMarkerText(Graphics g, bool annotationOn, int width, bool isCustomerX, bool isTwoMarker, Brush brush1, Brush brush2)
        {
            Font txtfont = PenBrushFontFactory.GetFont("Arial", m_resFontSize, FontStyle.Bold);
            Brush txtbrush = PenBrushFontFactory.GetSolidBrush(m_color);
            if ((m_markers.Items.Length != 0) & (annotationOn))
            {
                if (!m_isExternalVisibleControl)
                {
                    m_visible = ((m_markers[m_markers.SelectedMarkerNum - 1].Mode != MarkerMode.Off));
                }
                UpdateMarkers(isCustomerX);

                m_firstRes.DrawArea = new Rectangle(0, 0, width-1, 25);

                int y = 20;
                if (m_Is3D == false)
                    y += 3;

                if (isTwoMarker)
                {
                    // These are integer halves of the width. With a width of 301, the second line
                    // spans x 0 to 126, and the fourth starts at 136 and is 125 wide.
                    // UpdateMarkers never writes the fourth line, and in this branch the third
                    // line is neither placed nor drawn.
                    m_secondRes.DrawArea = new Rectangle(0, y, (width - 49) / 2, 25);
                    m_fourthRes.DrawArea = new Rectangle((width - 29) / 2, y, (width-51) / 2, 25);

                    if (m_firstRes != null)
                    {
                        m_firstRes.DrawStringCenterBackAccurate(g, txtfont, txtbrush, m_visible);
                    }
                    if (m_secondRes != null)
                    {
                        m_secondRes.DrawStringBackAccurate(g, txtfont, brush1, m_visible);
                    }
                    if (m_fourthRes != null)
                    {
                        m_fourthRes.DrawStringLeftBackAccurate(g, txtfont, brush2, m_visible);
                    }
                }
                else
                {
                    m_secondRes.DrawArea = new Rectangle(0, y, width - 1, 25);
                    m_thirdRes.DrawArea = new Rectangle(0, 40, width - 1, 25);

                    if (m_firstRes != null)
                    {
                        m_firstRes.DrawStringCenterBackAccurate(g, txtfont, txtbrush, m_visible);
                    }
                    if (m_secondRes != null)
                    {
                        m_secondRes.DrawStringCenterBackAccurate(g, txtfont, txtbrush, m_visible);
                    }
                    if (m_thirdRes != null)
                    {
                        bool visible = ((m_visible && (m_Is3D)));
                        m_thirdRes.DrawStringBack(g, txtfont, txtbrush, visible);
                    }

                }
            }
        }

        public Color ResColor
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// Point size passed to the font factory on every draw; no range check is made.
        /// </summary>
        public int ResFontSize
        {
            get { return m_resFontSize; }
            set { m_resFontSize = value; }
        }

    }
}
