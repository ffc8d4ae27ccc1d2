/*
 * Draws one frequency sub-block on a spectrum plot. The block's edges are center frequency ± half
 * the bandwidth, converted to pixel columns by the map's X transform. Draw adds vertical edge
 * lines, chosen by where the block sits against the visible frequency range. It also draws a
 * filled or outlined rectangle picked by the current theme, a double-headed arrow across the block
 * and the block's name centered beneath the arrow. ChangeColorTheme records the theme and the
 * block color that later Draw calls use.
 */
using System;
using System.Drawing;
using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum
{
    public class SubBlockAnnotation
    {
        #region Definations
        private Agilent.SA.Graph.ColorThemes.Type _currentTheme;
        #endregion

        #region public Properties
        public double SubBlockCenterFreq { get; set; }
        public double SubBlockBW { get; set; }
        /// <summary>
        /// Kept in the TextDisplay's formatted string, which Draw also reads to lower the arrow for
        /// a name ending in "2".
        /// </summary>
        public string SubBlockNameAnnot
        {
            get
            {
                return _subBlockNameText.FormatedString;
            }
            set
            {
                _subBlockNameText.FormatedString = value;
            }
        }

        #endregion

        #region Constants
        private TextDisplay _subBlockNameText;
        private Color _subBlock1Color;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of SubBlock class
        /// </summary>
        /// <param name="subBlockCenterFreq">SubBlock Center frequency</param>
        /// <param name="subBlockBW">SubBlock BW</param>
        /// <param name="subBlockAnnot">SubBlock string Annotation</param>
        public SubBlockAnnotation(double subBlockCenterFreq, double subBlockBW, string subBlockAnnot)
        {
            _subBlockNameText = new TextDisplay("", "");
            _subBlockNameText.TextAlign = StringAlignment.Center;
            _subBlockNameText.UseExternalFormat = true;
            _subBlock1Color = Color.FromArgb(100, Color.YellowGreen);

            SubBlockCenterFreq = subBlockCenterFreq;
            SubBlockBW = subBlockBW;
            SubBlockNameAnnot = subBlockAnnot;
        }
        #endregion

        #region public functions
        internal void Draw(Graphics g, CoordMap map, Color color)
        {
            //Valid freq check
            if (double.IsNaN(SubBlockCenterFreq) || double.IsInfinity(SubBlockCenterFreq))
            {
                return;
            }
            //Valid BW check
            if (double.IsNaN(SubBlockBW) || double.IsInfinity(SubBlockBW))
            {
                return;
            }

            Pen blockPen = PenBrushFontFactory.GetPen(color);

            // Set LineCap to Square, so the line width don't have to do added in calculation
            blockPen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
            blockPen.EndCap = System.Drawing.Drawing2D.LineCap.Square;

            //Calculate the Pos pixel 
            var xOnScreenRight = map.XTransform(SubBlockCenterFreq + SubBlockBW / 2);
            var xOnScreenLeft = map.XTransform(SubBlockCenterFreq - SubBlockBW / 2);
            var widthOnScreen = xOnScreenRight - xOnScreenLeft;
            // With a 1-px pen this is 1, so the lower-edge line sits one pixel left of
            // xOnScreenLeft, while the upper-edge line is drawn at xOnScreenLeft + widthOnScreen +
            // pen width - 1. If the lower edge is below the visible start, only the upper-edge
            // line is drawn; if the upper edge is past the visible end, only the lower-edge line
            // is drawn; otherwise both. Each line runs from 2 px below the plot top to 2 px above
            // its bottom.
            var halfLineWidth = (int)Math.Ceiling(blockPen.Width / 2);

            //Draw Hardware Block
            if (SubBlockCenterFreq - SubBlockBW / 2 < map.HorzDoubleRange.RangeBegin)
            {
                //Left
                g.DrawLine(blockPen, xOnScreenLeft + widthOnScreen + blockPen.Width - 1, map.VertIntRange.RangeBegin + 2,
                    xOnScreenLeft + widthOnScreen + blockPen.Width - 1, map.VertIntRange.RangeEnd - 2);
            }
            else if (SubBlockCenterFreq + SubBlockBW / 2 > map.HorzDoubleRange.RangeEnd)
            {
                //Right
                g.DrawLine(blockPen, xOnScreenLeft - halfLineWidth, map.VertIntRange.RangeBegin + 2,
                    xOnScreenLeft - halfLineWidth, map.VertIntRange.RangeEnd - 2);
            }
            else
            {
                //Middle
                //Left
                g.DrawLine(blockPen, xOnScreenLeft + widthOnScreen + blockPen.Width - 1, map.VertIntRange.RangeBegin + 2,
                    xOnScreenLeft + widthOnScreen + blockPen.Width - 1, map.VertIntRange.RangeEnd - 2);
                //Right
                g.DrawLine(blockPen, xOnScreenLeft - halfLineWidth, map.VertIntRange.RangeBegin + 2,
                    xOnScreenLeft - halfLineWidth, map.VertIntRange.RangeEnd - 2);
            }

            // The 3D themes fill the block with the translucent block color, the flat themes
            // outline it with a 2-px pen, and any other theme draws neither.
            int heightInPixel = map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin;
            switch (_currentTheme)
            {
                case Graph.ColorThemes.Type.ThreeD:
                case Graph.ColorThemes.Type.ThreeDM:
                    Brush brush = PenBrushFontFactory.GetSolidBrush(_subBlock1Color);
                    g.FillRectangle(brush, xOnScreenLeft, map.VertIntRange.RangeBegin, widthOnScreen, heightInPixel);
                    break;

                case Graph.ColorThemes.Type.Flat:
                case Graph.ColorThemes.Type.FlatM:
                    Pen rectPen = PenBrushFontFactory.GetPen(_subBlock1Color, 2);
                    g.DrawRectangle(rectPen, xOnScreenLeft, map.VertIntRange.RangeBegin, widthOnScreen, heightInPixel);
                    break;
            }

            //Draw Annotation Arrow
            Pen pen = PenBrushFontFactory.GetPen(color);
            // Arrow anchors on both caps make the single line below a double-headed arrow spanning
            // the block width.
            pen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;

            // The arrow sits 30% of the plot height below its top, in integer pixels, and a name
            // ending in "2" moves it a further 30 px down; e.g. a 400-px plot gives 120, or 150
            // for such a name.
            int ofst = (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * 30 / 100;
            //--Assume blockname *1 *2
            if (SubBlockNameAnnot.EndsWith("2"))
            {
                ofst += 30;
            }

            //Left
            g.DrawLine(pen, xOnScreenLeft, map.VertIntRange.RangeBegin + ofst, xOnScreenLeft + widthOnScreen, map.VertIntRange.RangeBegin + ofst); 
            //Text
            _subBlockNameText.X = xOnScreenLeft;
            // The label box starts 10 px below the arrow and is as wide as the block and 50 px
            // tall; the constructor set its text to center.
            _subBlockNameText.Y = map.VertIntRange.RangeBegin + ofst + 10;
            _subBlockNameText.Width = widthOnScreen;
            _subBlockNameText.Height = 50;

            // A block 50 px wide or narrower gets no label.
            _subBlockNameText.Visible = widthOnScreen > 50;

            Font font = PenBrushFontFactory.GetFont("Arial", 8, FontStyle.Regular);

            Brush textBrush = PenBrushFontFactory.GetSolidBrush(color);
            _subBlockNameText.DrawString(g, font, textBrush, true);

        }

        /// <summary>
        /// Changes the color scheme
        /// </summary>
        public void ChangeColorTheme(ColorThemes themes)
        {
            // The theme is recorded even when the switch below does not handle it; such a theme
            // keeps the previous block color and, in Draw, gets no rectangle.
            _currentTheme = themes.CurrentValue;
            switch (themes.CurrentValue)
            {
                case Graph.ColorThemes.Type.ThreeD:
                case Graph.ColorThemes.Type.ThreeDM:
                    _subBlock1Color = Color.FromArgb(100, Color.YellowGreen);
                    break;
                case Graph.ColorThemes.Type.Flat:
                case Graph.ColorThemes.Type.FlatM:
                    _subBlock1Color = Color.Gray;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
