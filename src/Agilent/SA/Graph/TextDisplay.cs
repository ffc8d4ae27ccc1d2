/*
 * Text labels that show a titled numeric value with a unit on a graph and draw it in several
 * placements. TextDisplay builds "Name value Unit" through the virtual FormatValue; YDisplay,
 * FreqDisplay and TimeDisplay override it to pick a unit string or rescale the value into
 * engineering units. When UseExternalFormat is false, every read of FormatedString rebuilds the
 * text, so draw calls show the current Value. When it is true, the string the caller set is drawn
 * as is. Each draw method does nothing unless annotationOn and the inherited visibility flag are
 * both set.
 */
using System;
using System.Collections;
using System.Drawing;
using Agilent.SA.Utils;

namespace Agilent.SA.Graph
{
    //-------------------------------------------
    public class TextDisplay : SimpleTextDisplay
    {
        /// <summary>
        /// Raw value as set by the caller; subclasses derive a scaled DisplayValue from it inside
        /// FormatValue.
        /// </summary>
        private double m_value;
        private volatile string m_unit;
        private double m_displayValue;

        //use of this string is NOT thread safe.
        private volatile string m_formatedString;
        private volatile string m_formatedType;

        /// <summary>
        /// When true, FormatedString returns the caller-set string instead of rebuilding it, and
        /// the two-font draw paths draw that string after the title.
        /// </summary>
        private bool m_useExt;

        /// <summary>
        /// The format defaults to "G4": 1234.567 shows as "1235" and 12345.6 as "1.235E+04".
        /// </summary>
        public TextDisplay(string title, string unit, int x, int y, int width, int height) : base(title, x, y, width, height)
        {
            m_unit = unit;
            m_formatedString = string.Empty;
            m_formatedType = "G4";
        }
        public TextDisplay(string title, string unit) : this(title, unit, 0, 0, 0, 0)
        {
        }
        public TextDisplay(string title) : this(title, string.Empty)
        {
        }
        public TextDisplay(string title, string unit, Rectangle rec) : this(title, unit, rec.X, rec.Y, rec.Width, rec.Height)
        {
        }

        public bool UseExternalFormat
        {
            get { return m_useExt; }
            set { m_useExt = value; }
        }

        /// <summary>
        /// This method can be overwritten to provide custom formatting
        /// </summary>
        public virtual string FormatValue()
        {
            // No scaling here: Value is formatted directly with FormatType and Unit is left
            // untouched.
            return m_value.ToString(FormatType);
        }

        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        public double DisplayValue
        {
            get { return m_displayValue; }
            set { m_displayValue = value; }
        }
        /// <summary>
        /// Joins Name, value and Unit with single spaces and stores the result. The value part is
        /// evaluated before Unit is read, which matters for subclasses whose FormatValue rewrites
        /// Unit; for example, FreqDisplay with 2.5e9 gives "Name 2.5 GHz".
        /// </summary>
        public virtual void FormatText()
        {
            // NaN and either infinity show as "---". FormatValue is not called on this path, so
            // Unit keeps whatever it was last set to.
            if (double.IsNaN(Value) || double.IsNegativeInfinity(Value) || double.IsPositiveInfinity(Value))
            {
                FormatedString = Name + " " + "---" + " " + Unit;
            }
            else
            {
                FormatedString = Name + " " + FormatValue() + " " + Unit;
            }
        }

        /// <summary>
        /// Draws the stored or rebuilt text inside DrawArea using the inherited alignment.
        /// </summary>
        override public void DrawString(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = m_textAlign;
                    g.DrawString(FormatedString, theFont, theBrush, DrawArea, format);
                }
            }
        }

        /// <summary>
        /// Draws the label so it reads vertically; passing topToBottom as false turns it 180
        /// degrees so it reads the other way.
        /// </summary>
        override public void DrawVerticalString(Graphics g, Font theTitleFont, Brush theBrush, bool annotationOn, bool topToBottom = true)
        {
            if (annotationOn && m_visible)
            {
                StringFormatFlags flag = StringFormatFlags.DirectionVertical;
                Size titleSize = g.MeasureString(Name, theTitleFont).ToSize();
                using (StringFormat format = new StringFormat(flag))
                {
                    format.Alignment = m_textAlign;

                    //Flip the letters 180 degree if drawing to left
                    if (!topToBottom)
                    {
                        // Rotating 180 degrees about the centre of DrawArea maps it back onto
                        // itself, so the same rectangle can be reused and the text reads bottom to
                        // top.
                        g.TranslateTransform(DrawArea.Left + DrawArea.Right, DrawArea.Top + DrawArea.Bottom);
                        g.RotateTransform(180.0f);
                    }

                    string label;
                    // Unlike FormatedString, this path builds the text directly without storing
                    // it. With the external format on, the title is put in front of the stored
                    // string.
                    if (!m_useExt)
                        label = Name + " " + FormatValue() + " " + Unit;
                    else
                        label =  Name + " " + FormatedString;
                    g.DrawString(label, theTitleFont, theBrush, DrawArea, format);

                    // ResetTransform returns g to identity, so any transform g carried before this
                    // call is dropped as well.
                    g.ResetTransform();
                }

            }
        }

        /// <summary>
        /// Measures with ControlsHelper rather than Graphics.MeasureString; the Accurate draw
        /// methods use this.
        /// </summary>
        static protected SizeF MeasureString(Graphics g, string text, Font f)
        {
            return ControlsHelper.MeasureStringSize(g, text, f);
        }

        /// <summary>
        /// This is draw the string in a much accurate way. The method takes longer to run.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="theFont"></param>
        /// <param name="annotationOn"></param>
        public void DrawStringBackAccurate(Graphics g, Font theFont, bool annotationOn)
        {
            DrawStringBackAccurate(g, theFont, PenBrushFontFactory.GetSolidBrush(TextColor), annotationOn);
        }

        /// <summary>
        /// This is draw the string in a much accurate way. The method takes longer to run.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="theFont"></param>
        /// <param name="theBrush"></param>
        /// <param name="annotationOn"></param>
        public void DrawStringBackAccurate(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                SizeF size = MeasureString(g, FormatedString, theFont);
                // Right-aligns the text with a 6 pixel gap from DrawArea's right edge: X 100,
                // width 200 and a text 50 wide give x 244.
                float strPosX = DrawArea.X + DrawArea.Width - size.Width - 6;
                g.DrawString(FormatedString, theFont, theBrush, strPosX, DrawArea.Y);
            }
        }

        override public void DrawStringBack(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                SizeF size = g.MeasureString(FormatedString, theFont);
                // Uses Graphics.MeasureString, whose width includes some padding, and shifts 2
                // pixels right so the text ends near DrawArea's right edge.
                float strPosX = DrawArea.X + DrawArea.Width - size.Width + 2;
                g.DrawString(FormatedString, theFont, theBrush, strPosX, DrawArea.Y);
            }
        }

        public void DrawStringBack(Graphics g, Font theTitleFont, Font theValueFont, bool annotationOn)
        {
            DrawStringBack(g, theTitleFont, theValueFont, PenBrushFontFactory.GetSolidBrush(TextColor), annotationOn);
        }

        public void DrawStringBack(Graphics g, Font theTitleFont, Font theValueFont, Brush theBrush, bool annotationOn)
        {
            // When both fonts match in size and style, the single-font path is used with the title
            // font only; font family is not compared.
            if (theValueFont.Size == theTitleFont.Size && theValueFont.Style == theTitleFont.Style)
            {
                DrawStringBack(g, theTitleFont, theBrush, annotationOn);
                return;
            }

            if (annotationOn && m_visible)
            {
                // Title and value are laid out as one block ending at DrawArea's right edge: the
                // title starts at the right edge minus both widths, and the value follows right
                // after it. ToSize truncates the measured sizes to whole pixels.
                SizeF size = g.MeasureString(Name + " ", theTitleFont);
                Size titleSize = size.ToSize();

                Size szSize;
                if (m_useExt)
                {
                    size = g.MeasureString(FormatedString, theValueFont);
                    szSize = size.ToSize();

                    int strPosX;
                    strPosX = DrawArea.X + DrawArea.Width - titleSize.Width - szSize.Width;

                    g.DrawString(Name + " ", theTitleFont, theBrush, strPosX, DrawArea.Y);

                    g.DrawString(FormatedString, theValueFont, theBrush, strPosX + titleSize.Width, DrawArea.Y);
                }
                else
                {
                    // FormatValue runs before Unit is read here, and again when drawing, so any
                    // subclass rescaling updates Unit before it is measured.
                    size = g.MeasureString(FormatValue() + " " + Unit, theValueFont);

                    szSize = size.ToSize();
                    int strPosX;
                    strPosX = DrawArea.X + DrawArea.Width - titleSize.Width - szSize.Width;

                    g.DrawString(Name + " ", theTitleFont, theBrush, strPosX, DrawArea.Y);
                    g.DrawString(FormatValue() + " " + Unit, theValueFont, theBrush, strPosX + titleSize.Width, DrawArea.Y);
                }
            }
        }

        public void DrawString(Graphics g, Font theTitleFont, Font theValueFont, bool annotationOn)
        {
            DrawString(g, theTitleFont, theValueFont, PenBrushFontFactory.GetSolidBrush(TextColor), annotationOn);
        }

        public void DrawString(Graphics g, Font theTitleFont, Font theValueFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                // The title is drawn into DrawArea with the inherited alignment, but the value is
                // placed at DrawArea.X plus the title width. The two therefore line up when the
                // title sits at the left edge.
                Size titleSize = g.MeasureString(Name, theTitleFont).ToSize();
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = m_textAlign;
                    g.DrawString(Name, theTitleFont, theBrush, DrawArea, format);
                }

                int posX = DrawArea.X;
                int posY = DrawArea.Y;

                if (!m_useExt)
                    g.DrawString(" " + FormatValue() + " " + Unit, theValueFont, theBrush, posX + titleSize.Width, posY);
                else
                    g.DrawString(FormatedString, theValueFont, theBrush, posX + titleSize.Width, posY);
            }
        }

        public string FormatedString
        {
            get
            {
                // With the external format on, this returns the last assigned string, which starts
                // out empty.
                if (! m_useExt)
                {
                    FormatText();
                }
                return m_formatedString;
            }
            set { m_formatedString = value; }
        }
        public string FormatType
        {
            get { return m_formatedType; }
            set { m_formatedType = value; }
        }
        public void DrawStringCenterBackAccurate(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                SizeF size = MeasureString(g, FormatedString, theFont);
                // Centres the text in DrawArea, then shifts it 6 pixels left.
                float strPosX = DrawArea.X + (DrawArea.Width-size.Width)/2 - 6;
                g.DrawString(FormatedString, theFont, theBrush, strPosX, DrawArea.Y);
            }
        }
        public void DrawStringLeftBackAccurate(Graphics g, Font theFont, Brush theBrush, bool annotationOn)
        {
            if (annotationOn && m_visible)
            {
                // Fixed 3 pixel inset from the left edge, so no measuring is needed.
                float strPosX = DrawArea.X + 3;
                g.DrawString(FormatedString, theFont, theBrush, strPosX, DrawArea.Y);
            }
        }
    }

    //-------------------------------------------
    public class YDisplay : TextDisplay
    {
        /// <summary>
        /// Maps each YUnitType to its display string; a type missing from the table would set Unit
        /// to null.
        /// </summary>
        private Hashtable m_units;
        private Agilent.SA.Types.YUnitType m_type;

        public YDisplay(string title, int x, int y, int wid, int hgt)
            : base(title, "dBm", x, y, wid, hgt)
        {
            Init();
        }
        public YDisplay(string title, Rectangle area)
            : base(title, "dBm", area.X, area.Y, area.Width, area.Height)
        {
            Init();
        }

        private void Init()
        {
            m_units = new Hashtable();
            m_units[Agilent.SA.Types.YUnitType.A] = "A";
            m_units[Agilent.SA.Types.YUnitType.DbG] = "dBG";
            m_units[Agilent.SA.Types.YUnitType.DbM] = "dBm";
            m_units[Agilent.SA.Types.YUnitType.DbmAm] = "dBmA/m";
            m_units[Agilent.SA.Types.YUnitType.DbmV] = "dBmV";
            m_units[Agilent.SA.Types.YUnitType.DBmÀ] = "dBmA";
            m_units[Agilent.SA.Types.YUnitType.DbmVm] = "dBmV/m";
            m_units[Agilent.SA.Types.YUnitType.DbPt] = "dBpT";
            m_units[Agilent.SA.Types.YUnitType.DbÌA] = "dBµA";
            m_units[Agilent.SA.Types.YUnitType.DbÌV] = "dBµV";
            m_units[Agilent.SA.Types.YUnitType.DbpW] = "dBpW";
            m_units[Agilent.SA.Types.YUnitType.DbuAm] = "dBµA/m";
            m_units[Agilent.SA.Types.YUnitType.DbuVm] = "dBµV/m";
            m_units[Agilent.SA.Types.YUnitType.mAm] = "mA/m";
            m_units[Agilent.SA.Types.YUnitType.mVm] = "mV/m";
            m_units[Agilent.SA.Types.YUnitType.V] = "V";
            m_units[Agilent.SA.Types.YUnitType.W] = "W";
            m_units[Agilent.SA.Types.YUnitType.Null] = "";
            m_units[Agilent.SA.Types.YUnitType.Invalid] = "";
            m_units[Agilent.SA.Types.YUnitType.Percent] = "%";
            m_units[Agilent.SA.Types.YUnitType.DEG] = "°";
            m_units[Agilent.SA.Types.YUnitType.DB] = "dB";
            m_units[Agilent.SA.Types.YUnitType.HZ] = "Hz";
            m_units[Agilent.SA.Types.YUnitType.DbÌpA] = "dBµA";

            // The constructor already set Unit to "dBm" while the type starts as Null. Because the
            // UnitType setter acts only on a change, assigning Null first leaves "dBm" in place.
            m_type = Agilent.SA.Types.YUnitType.Null;
            // G6 here instead of the base G4, so 12.3456789 shows as "12.3457".
            FormatType = "G6";
        }

        public Agilent.SA.Types.YUnitType UnitType
        {
            get { return m_type; }
            set
            {
                // Unit is looked up only when the type actually changes.
                if (m_type != value)
                {
                    m_type = value;
                    Unit = (string)m_units[m_type];
                }
            }
        }

        /// <summary>
        /// Y values are shown without rescaling; DisplayValue just mirrors Value.
        /// </summary>
        public override string FormatValue()
        {
            DisplayValue = Value;
            return DisplayValue.ToString(FormatType);
        }
    }
    //-------------------------------
    public class FreqDisplay : TextDisplay
    {
        /// <summary>
        /// Hz through THz, each a factor of 1000 above the previous one; the index equals the
        /// number of divisions by 1000.
        /// </summary>
        private string[] m_units;

        public FreqDisplay(string title, int x, int y, int wid, int hgt)
            : base(title, "Hz", x, y, wid, hgt)
        {
            Init();
        }
        public FreqDisplay(string title)
            : base(title, "Hz")
        {
            Init();
        }

        private void Init()
        {
            m_units = new string[5];
            m_units[0] = "Hz";
            m_units[1] = "kHz";
            m_units[2] = "MHz";
            m_units[3] = "GHz";
            m_units[4] = "THz";
        }

        public override string FormatValue()
        {
            int depth = 0;
            double base1000 = 1000.0;

            DisplayValue = Value;
            // Divides by 1000 until the magnitude drops below 1000 or THz is reached. For example,
            // 2.5e9 takes three steps to 2.5 "GHz", and 5e15 stops at 5000 "THz". Values below
            // 1000, fractions included, stay in Hz. Unit is overwritten on every call.
            while (System.Math.Abs(DisplayValue) >= base1000 && depth < (m_units.Length - 1))
            {
                DisplayValue /= base1000;
                depth++;
            }

            Unit = m_units[depth];
            return DisplayValue.ToString(FormatType);
        }
    }

    //--------------------------------------------
    public class TimeDisplay : TextDisplay
    {
        private string[] m_units;

        public TimeDisplay(string title, int x, int y, int wid, int hgt)
            : base(title, "s", x, y, wid, hgt)
        {
            Init();
        }
        public TimeDisplay(string title)
            : base(title, "s", 0, 0, 0, 0)
        {
            Init();
        }

        private void Init()
        {
            m_units = new string[5];
            m_units[0] = "ns";
            m_units[1] = "μs";
            m_units[2] = "ms";
            m_units[3] = "s";
            m_units[4] = "ks";
        }

        public override string FormatValue()
        {
            int depth = 0;
            double base1000 = 1000.0;

            // Seconds are first turned into nanoseconds and then scaled up by 1000 per step:
            // 0.0025 s becomes 2.5e6, then 2500 μs, then 2.5 ms. Anything under 1 ns stays in ns,
            // and the scale stops at ks.
            DisplayValue = Value * 1e9;
            while (System.Math.Abs(DisplayValue) >= base1000 && depth < (m_units.Length-1))
            {
                DisplayValue /= base1000;
                depth++;
            }

            Unit = m_units[depth];
            return DisplayValue.ToString(FormatType);
        }
    }
}
