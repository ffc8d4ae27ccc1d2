/*
 * Draws one carrier's bandwidth marker on a spectrum plot. The marker has vertical boundary lines
 * at the carrier's edges, a double-headed arrow across its width, and three centred text lines
 * below the arrow: number, name and parameter-set name. The constructor builds the three text
 * displays before the annotation properties write into them. Draw converts the carrier edges to
 * pixels through CoordMap, then positions the texts against that pixel width and draws them.
 * Nothing is drawn when the offset, bandwidth or reference frequency is NaN or infinite, or when
 * the bandwidth or reference frequency is zero.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum
{
    /// <summary>
    /// Carrier信息标注
    /// </summary>
    public class CarrierInfoAnnotation
    {
        #region 常量
        /// <summary>
        /// Quotation mark placed around the parameter-set name by the ParamSetAnnot setter.
        /// </summary>
        private const string DOUBLE_QUOTATION = "\"";
        #endregion

        private TextDisplay _carrierNumText;
        private TextDisplay _carrierNameText;
        private TextDisplay _paramNameText;

        public CarrierInfoAnnotation(double carrierRefFreq, double carrierOffset, double carrierBW, string carrierNumAnnot, string carrierNameAnnot, string paramSetAnnot)
        {
            // The displays are created before the annotation properties are assigned below,
            // because those setters write straight into them; assigning first would dereference
            // null fields.
            _carrierNumText = new TextDisplay(string.Empty, string.Empty);
            _carrierNumText.TextAlign = StringAlignment.Center;
            _carrierNumText.UseExternalFormat = true;
            _carrierNameText = new TextDisplay(string.Empty, string.Empty);
            _carrierNameText.TextAlign = StringAlignment.Center;
            _carrierNameText.UseExternalFormat = true;
            _paramNameText = new TextDisplay(string.Empty, string.Empty);
            _paramNameText.TextAlign = StringAlignment.Center;
            _paramNameText.UseExternalFormat = true;

            this.CarrierRefFreq = carrierRefFreq;
            this.CarrierOffset = carrierOffset;
            this.CarrierBW = carrierBW;
            this.CarrierNumAnnnot = carrierNumAnnot;
            this.CarrierNameAnnot = carrierNameAnnot;
            this.ParamSetAnnot = paramSetAnnot;
        }

        public double CarrierRefFreq { get; set; }

        public double CarrierOffset { get; set; }

        public double CarrierBW { get; set; }

        /// <summary>
        /// Carrier No.显示
        /// </summary>
        public string CarrierNumAnnnot
        {
            get
            {
                // The text lives only in the display object, so reading returns exactly what the
                // display holds.
                return _carrierNumText.FormatedString;
            }
            set
            {
                _carrierNumText.FormatedString = value;
            }
        }

        /// <summary>
        /// Carrier名称显示
        /// </summary>
        public string CarrierNameAnnot
        {
            get
            {
                return _carrierNameText.FormatedString;
            }
            set
            {
                _carrierNameText.FormatedString = value;
            }
        }

        /// <summary>
        /// Param Set名称显示
        /// </summary>
        public string ParamSetAnnot
        {
            get
            {
                return _paramNameText.FormatedString;
            }
            set
            {
                // For example, abc is stored as "abc" with the quotes included, and null becomes
                // an empty string. The getter returns the quoted form, so writing the read value
                // back adds a second pair of quotes.
                _paramNameText.FormatedString = (value == null) ? string.Empty : DOUBLE_QUOTATION + value + DOUBLE_QUOTATION;
            }
        }

        /// <summary>
        /// 画Carrier信息标注
        /// </summary>
        /// <param name="g">graphics</param>
        /// <param name="map">map</param>
        internal void Draw(Graphics g, CoordMap map, Color color)
        {
            // A non-finite offset cannot be placed on the axis, so the whole annotation, text
            // included, is skipped.
            if (double.IsNaN(this.CarrierOffset) || double.IsInfinity(this.CarrierOffset))
            {
                return;
            }

            // A zero or non-finite bandwidth would give edges with no width or with no position,
            // so nothing is drawn.
            if (double.IsNaN(this.CarrierBW) || double.IsInfinity(this.CarrierBW) || this.CarrierBW == 0F)
            {
                return;
            }

            if (double.IsNaN(this.CarrierRefFreq) || double.IsInfinity(this.CarrierRefFreq) || this.CarrierRefFreq == 0F)
            {
                return;
            }

            //边界线
            Pen p = PenBrushFontFactory.GetPen(color);
            // Square caps extend each boundary line slightly past its end points.
            p.StartCap = LineCap.Square;
            p.EndCap = LineCap.Square;

            // Absolute carrier centre. For example, reference 1 GHz plus offset 5 MHz gives 1.005
            // GHz, and a 10 MHz bandwidth puts the edges at 1.000 GHz and 1.010 GHz.
            double totalOffset = this.CarrierRefFreq + this.CarrierOffset;
            // xStart is the pixel of the upper-frequency edge and xEnd the pixel of the
            // lower-frequency edge.
            int xStart = map.XTransform(totalOffset + (this.CarrierBW / 2f));
            int xEnd = map.XTransform(totalOffset - (this.CarrierBW / 2f));
            // Pixel width of the carrier, reused for the arrow and text widths. For example, with
            // xEnd 100 and xStart 300 it is 200.
            int lineWidth = xStart - xEnd;

            // When the lower edge lies before the visible range, only the upper boundary is drawn.
            // This branch also wins when both edges are outside the range.
            if (totalOffset - (this.CarrierBW / 2f) < map.HorzDoubleRange.RangeBegin)
            {
                //Carrier左边有出界
                g.DrawLine(p, xEnd + lineWidth + p.Width - 1, map.VertIntRange.RangeBegin + 2, xEnd + lineWidth + p.Width - 1, map.VertIntRange.RangeEnd - 2);
            }
            else if (totalOffset + (this.CarrierBW / 2f) > map.HorzDoubleRange.RangeEnd)
            {
                //Carrier右边有出界
                g.DrawLine(p, xEnd - (int)System.Math.Ceiling(p.Width / 2f), map.VertIntRange.RangeBegin + 2, xEnd - (int)System.Math.Ceiling(p.Width / 2f), map.VertIntRange.RangeEnd - 2);
            }
            else
            {
                // xEnd + lineWidth equals xStart. The right line moves out by pen width minus one
                // and the left line by half the pen width rounded up. With a 3-pixel pen, xEnd 100
                // and xStart 300, the lines sit at 302 and 98. Both lines are inset 2 pixels from
                // the top and bottom of the plot.
                g.DrawLine(p, xEnd + lineWidth + p.Width - 1, map.VertIntRange.RangeBegin + 2, xEnd + lineWidth + p.Width - 1, map.VertIntRange.RangeEnd - 2);
                g.DrawLine(p, xEnd - (int)System.Math.Ceiling(p.Width / 2f), map.VertIntRange.RangeBegin + 2, xEnd - (int)System.Math.Ceiling(p.Width / 2f), map.VertIntRange.RangeEnd - 2);
            }

            //Arrow
            Pen penArrow = PenBrushFontFactory.GetPen(color);
            penArrow.StartCap = LineCap.ArrowAnchor;
            penArrow.EndCap = LineCap.ArrowAnchor;
            // The arrow sits 3% of the plot height below its top, using integer division; a
            // 400-pixel-high plot gives 12.
            int yOffSet = ((map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * 3) / 100;
            // The arrow spans the carrier from the lower-edge pixel to the upper-edge pixel at
            // that height.
            g.DrawLine(penArrow, xEnd, map.VertIntRange.RangeBegin + yOffSet, xEnd + lineWidth, map.VertIntRange.RangeBegin + yOffSet);

            //Carrier Num
            _carrierNumText.X = xEnd;
            // The three text lines are stacked 10, 25 and 40 pixels below the arrow.
            _carrierNumText.Y = map.VertIntRange.RangeBegin + yOffSet + 10;
            _carrierNumText.Width = lineWidth;
            _carrierNumText.Height = 50;
            // Text is shown only when the carrier is wider than 50 pixels; exactly 50 hides it.
            _carrierNumText.Visible = lineWidth > 50 ? true : false;

            //Carrier Name
            _carrierNameText.X = xEnd;
            _carrierNameText.Y = map.VertIntRange.RangeBegin + yOffSet + 25;
            _carrierNameText.Width = lineWidth;
            _carrierNameText.Height = 50;
            _carrierNameText.Visible = lineWidth > 50 ? true : false;

            //Param Set Name
            _paramNameText.X = xEnd;
            _paramNameText.Y = map.VertIntRange.RangeBegin + yOffSet + 40;
            _paramNameText.Width = lineWidth;
            _paramNameText.Height = 50;
            _paramNameText.Visible = lineWidth > 50 ? true : false;

            // The same font and a brush in the marker colour are used for all three text lines.
            Font f = PenBrushFontFactory.GetFont("Arial", 8F, System.Drawing.FontStyle.Regular);
            Brush b = PenBrushFontFactory.GetSolidBrush(color);
            _carrierNumText.DrawString(g, f, b, true);
            _carrierNameText.DrawString(g, f, b, true);
            _paramNameText.DrawString(g, f, b, true);
        }

    }
}
