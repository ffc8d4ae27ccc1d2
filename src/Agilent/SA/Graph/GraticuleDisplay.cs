/*
 * Lays out a rectangular plot area inside a parent of a given pixel size, keeps the coordinate
 * map's pixel ranges matched to it, and draws the border, grid lines, Y-axis side labels,
 * scale-per-division text and scale-type text. Sizing flows from the margin, histogram and
 * side-swap setters through UpdateDimension into the data-rectangle fields, which every draw
 * method reads. DrawYAnnotationAndCalcYScale fills the label values and widens the adjusted
 * margin, and DrawYAxisScale then places those labels, so it should run after it in each paint.
 * The hue ring classes precompute a table of colors and return an entry for a hue angle given in
 * degrees.
 */
using System.Drawing;
using Agilent.SA.Types;
using Xsa.Presentation.DrawEngineBase;
//-- Presentation Layer referencing
using WdiGrid = Xsa.Presentation.DrawEngineBase.Grid;
using WdiAnnotation = Xsa.Presentation.DrawEngineBase.Annotation;
using Rectangle = System.Drawing.Rectangle;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Owns the grid and annotation objects and a TextDisplay per Y division line. Layout state
    /// (margins, data rectangle, parent size and annotation flag) is cached so that any setter can
    /// call UpdateDimension again without the caller passing the sizes.
    /// </summary>
    public class GraticuleDisplay
    {
        /// <summary>
        /// Data rectangle in parent pixels. UpdateDimension rebuilds it, and the border, grid
        /// lines, log lines and label areas are all drawn from it.
        /// </summary>
        private int m_dataWidth;
        private int m_dataHeight;
        private int m_dataOrigX;
        private int m_dataOrigY;
        /// <summary>
        /// Base margins come from the properties. The Adjusted copies may be widened by
        /// DrawYAnnotationAndCalcYScale to fit the side labels, and the layout code reads only the
        /// adjusted left and right values.
        /// </summary>
        private int m_xMarginLeft;
        private int m_xMarginRight;
        private int m_xMarginLeftAdjusted;
        private int m_xMarginRightAdjusted;
        private int m_yMarginTop;
        private int m_yMarginBottom;
        /// <summary>
        /// Height reserved above the data area for the per-division text. It is added into the top
        /// margin only once, in the constructor.
        /// </summary>
        private int m_yScalePDivMargin;
        private int m_scalePDivYPos;
        private int m_logLinYPos;
        private bool m_visible = true;
        private int m_xDivision = 10;
        private int m_yDivision = 10;
        /// <summary>
        /// Number of decimals for the per-division value. A negative value means the value's
        /// default ToString form is used.
        /// </summary>
        private int m_yscalePdivFixedAccuracy = -1;
        private int m_parentWidth;
        private int m_parentHeight;
        private bool m_allAnnotationOn;
        private bool m_showScalePDiv = true;
        private bool m_showAnnot = true;
        private bool m_spectrogramOn;

        private bool m_histogramOn;
        /// <summary>
        /// Pixels taken off the data width while the histogram is on: 15 when on, 0 when off.
        /// </summary>
        private int m_histogramOffset;

        private bool m_showYType = true;
        private string m_annotUnit;
        private CoordMap m_map;
        /// <summary>
        /// Computed label values, one per Y division line. The user array, when set, overwrites
        /// them before they are handed to the labels.
        /// </summary>
        private double[] m_value;
        private double[] m_userValue;
        /// <summary>
        /// One label per horizontal line: index 0 is the top edge, index YDivision the bottom edge,
        /// and the indices between are the interior lines.
        /// </summary>
        private TextDisplay[] m_labelDisplay;
        private bool m_autoYAxisUnitConversion = false;
        /// <summary>
        /// Suffix appended to the numeric per-division value when no custom per-division string is
        /// set.
        /// </summary>
        private string m_customPDivUnit = " dB/div";
        private WdiGrid m_grid;
        private WdiAnnotation m_annot;
        private bool m_showYTop;
        private bool m_showYBottom;
        private bool m_showScalePDivWhenLin;
        private bool m_showYAnnotOnRight;
        private string m_customScalePDivString;
        private Font m_sideAnnotFont;
        private Font m_titleFont;
        private Color m_annotColor;

        /// <summary>
        /// Builds the label strings when automatic Y unit conversion is on, and writes each result
        /// into the matching side label.
        /// </summary>
        private YSideAnnotGenerator _ySideAnnotGenerator;


        public YSideAnnotGenerator YSideAnnotGenerator
        {
            get
            {
                return _ySideAnnotGenerator;
            }
        }

        /// <summary>
        /// Builds the labels from the map's division count and styles the grid. It lays out once
        /// with default margins and then derives the text positions from that layout. The grid tick
        /// counts come from the division fields, which start at 10, while the label array follows
        /// the map's own YDivision.
        /// </summary>
        public GraticuleDisplay(int parentWidth, int parentHeight, bool annotationOn,
                                CoordMap m, WdiGrid theGrid, WdiAnnotation theAnnotation,
                                UnitConversion yUnits)
        {

            this.m_annot = theAnnotation;
            this.m_annotColor = Color.Gray;
            this.m_map = m;
            // The label array gets one more slot than the value array, because N divisions have
            // N+1 boundary lines; UpdateYAnnotation enlarges the value array to N+1 before filling
            // it.
            this.m_value = new double[this.m_map.YDivision];
            this.m_labelDisplay = new TextDisplay[this.m_map.YDivision + 1];

            for (int i = 0; i <= this.m_map.YDivision; i++)
            {
                this.m_labelDisplay[i] = new TextDisplay("");
                this.m_labelDisplay[i].FormatType = "G3";
            }
            this.m_grid = theGrid;
            // The border is drawn at twice the width of the inner grid lines, and both start gray.
            this.m_grid.BorderLineWidth = 2.0f;
            this.m_grid.BorderColor = Color.Gray;
            this.m_grid.Color = Color.Gray;
            this.m_grid.LineWidth = 1.0f;
            this.m_grid.XTicks = (short)this.m_xDivision;
            this.m_grid.YTicks = (short)this.m_yDivision;
            this.m_grid.XLineType = (GridDrawType)DrawEngine.GridDrawType.DottedLine;
            this.m_grid.YLineType = (GridDrawType)DrawEngine.GridDrawType.DottedLine;
            this.m_grid.XMaxDecades = 10;
            // Default layout: a 30-pixel left margin for side labels and no right margin.
            this.m_xMarginLeftAdjusted = this.m_xMarginLeft = 30;
            this.m_xMarginRightAdjusted = this.m_xMarginRight = 0;
            this.m_yScalePDivMargin = 15;
            // The top margin is 35 plus the 15-pixel per-division band, giving 50; the bottom
            // margin copies this value.
            this.m_yMarginTop = 35 + this.m_yScalePDivMargin;
            this.m_yMarginBottom = this.m_yMarginTop;

            this.m_sideAnnotFont = PenBrushFontFactory.GetFont("Arial", 8.0f);
            this.m_titleFont = PenBrushFontFactory.GetFont("Arial", 10.0f, FontStyle.Bold);
            // Must run before the two position fields below, because they are derived from the
            // margins and from the data origin it sets.
            this.UpdateDimension(parentWidth , parentHeight , annotationOn);
            // The per-division text sits at the top of the reserved band: 50 - 15 = 35 with the
            // defaults. The scale-type text sits one pixel below the data origin.
            this.m_scalePDivYPos = this.m_yMarginTop - this.m_yScalePDivMargin;
            this.m_logLinYPos = this.m_dataOrigY + 1;

            // set YSideAnnot Update and Get functions
            _ySideAnnotGenerator = new YSideAnnotGenerator
            {
                UnitConversion = yUnits,
                GetYAnnotFunc = m_map.GetYAnnotVal,
                UpdateResultAction = (i, annot) =>
                {
                    // YSideAnnotation is read on each call, so results go into the current label
                    // array even after the YDivision setter has replaced it.
                    YSideAnnotation[i].FormatedString = annot;
                }
            };
        }

        /// <summary>
        /// The grid lines and the border change color together; assigning the current color writes
        /// nothing.
        /// </summary>
        public Color CurrentColor
        {
            get
            {
                return this.m_grid.Color;
            }
            set
            {
                if (value != this.m_grid.Color)
                {
                    this.m_grid.Color = value;
                    this.m_grid.BorderColor = value;
                }
            }
        }

        /// <summary>
        /// Converts between the two grid line enums by their underlying values. Only the X lines
        /// are exposed here; the Y line type stays as the constructor set it.
        /// </summary>
        public DrawEngine.GridDrawType XLineType
        {
            get
            {
                return (DrawEngine.GridDrawType)this.m_grid.XLineType;
            }
            set
            {
                if (value != (DrawEngine.GridDrawType)this.m_grid.XLineType)
                {
                    this.m_grid.XLineType = (GridDrawType)value;
                }
            }
        }

        public Color BackColor
        {
            get
            {
                return this.m_grid.BackColor;
            }
            set
            {
                if (value != this.m_grid.BackColor)
                {
                    this.m_grid.BackColor = value;
                }
            }
        }
        public Font TitleFont
        {
            set { 
                this.m_titleFont = value;
            }
            get { 
                return this.m_titleFont;
            } 
        }
        public Font SideFont
        {
            set { 
                this.m_sideAnnotFont = value;
            }
            get { 
                return this.m_sideAnnotFont;
            } 
        }
        /// <summary>
        /// Layout used when annotation is off. The data area spans nearly the full width, and its
        /// top and bottom gaps come from the map's clip percentages. It returns the bottom gap so
        /// that the annotation perimeter can use it.
        /// </summary>
        int UpdateWholeScreenSize(int parentWidth, int parentHeight, bool annotationOn)
        {
            this.m_dataOrigX = 1;
            
            // Scales the clip percentages so that the data area plus both clipped bands fill the
            // parent height. For example, top 10 and bottom 10 give 1/1.2 ≈ 0.833.
            double sclPercent = 1.0 / (1.0 + (this.m_map.TopClipPercent / 100.0) +
                                                            (this.m_map.BottomClipPercent / 100.0));
            
            // With a height of 400 and 10% clips: (int)(400 × 10 × 0.01 × 0.833) = 33 for the top,
            // 33 for the bottom, and a data height of 400 - 33 - 33 = 334.
            this.m_dataOrigY = (int)(parentHeight * this.m_map.TopClipPercent * 0.01 * sclPercent);
            int marginBottom = (int)(parentHeight * this.m_map.BottomClipPercent * 0.01 * sclPercent);
            // One pixel of left origin and 2 pixels of slack come off the width, plus the
            // histogram offset.
            this.m_dataWidth = parentWidth - this.m_dataOrigX - 2 - this.m_histogramOffset;
            this.m_dataHeight = (parentHeight - this.m_dataOrigY - marginBottom);

            return marginBottom;
        }

        /// <summary>
        /// Stores the parent size and annotation flag for later re-layout. It then rebuilds the
        /// data rectangle, pushes it into the map's pixel ranges, and sets the annotation perimeter
        /// from the leftover space.
        /// </summary>
        public void UpdateDimension(int parentWidth, int parentHeight, bool annotationOn)
        {

            this.m_parentWidth = parentWidth;
            this.m_parentHeight = parentHeight;
            this.m_allAnnotationOn = annotationOn;
            // Begins as the fixed bottom margin; only the annotation-off path replaces it with the
            // clip-based gap.
            int marginBottom = this.m_yMarginBottom;

            if (!annotationOn)
            {
                marginBottom = UpdateWholeScreenSize(parentWidth, parentHeight, annotationOn);
            }
            else
            {
                // Example with a 600×400 parent, the default margins and no histogram: origin (30,
                // 50), width 600 - 30 - 0 - 2 = 568, height 400 - 50 - 50 = 300.
                this.m_dataOrigX = this.m_xMarginLeftAdjusted;
                this.m_dataOrigY = this.m_yMarginTop;
                this.m_dataWidth = parentWidth - this.m_xMarginLeftAdjusted - this.m_xMarginRightAdjusted - 2 - this.m_histogramOffset;
                this.m_dataHeight = parentHeight - this.m_yMarginTop - this.m_yMarginBottom;
            }
            if (this.m_map != null)
            {
                // Inclusive pixel ranges: the example gives horizontal 30..597 and vertical
                // 50..349.
                this.m_map.HorzIntRange = new IntRange(this.m_dataOrigX, this.m_dataOrigX + this.m_dataWidth - 1);
                this.m_map.VertIntRange = new IntRange(this.m_dataOrigY, this.m_dataOrigY + this.m_dataHeight - 1);
            }
            // The right-hand value is the parent width left over to the right of the data area,
            // which is 600 - 30 - 568 = 2 in the example.
            this.m_annot.TextPerimeter = new DrawEngine.Perimeter(this.m_dataOrigX,
                                                        this.m_dataOrigY,
                                                        this.m_parentWidth - this.m_dataOrigX - this.m_dataWidth,
                                                        marginBottom,
                                                        DrawEngine.PerimeterUnit.Percentage);

            if (this.m_map != null)
            {
                int x;
                m_grid.GridRectangle.GetX(out x);
                int y;
                m_grid.GridRectangle.GetY(out y);
                int tmpHeight;
                m_grid.GridRectangle.GetHeight(out tmpHeight);
                int tmpWidth;
                m_grid.GridRectangle.GetWidth(out tmpWidth);
                // Replaces the ranges just set with the grid rectangle's current bounds, whose
                // ends are x + width and y + height.
                this.m_map.HorzIntRange = new IntRange(x, x + tmpWidth);
                this.m_map.VertIntRange = new IntRange(y, y + tmpHeight);

                // Assigns each clip percentage its own value, so the map's setters run once more
                // with unchanged values after the ranges have been replaced.
                this.m_map.TopClipPercent = this.m_map.TopClipPercent;
                this.m_map.BottomClipPercent = this.m_map.BottomClipPercent;
            }
        }
        /// <summary>
        /// Re-lays out with the cached parent size and annotation flag; setters use this when only
        /// an internal offset has changed.
        /// </summary>
        private void UpdateDimension()
        {
            UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
        }
        public Rectangle DrawArea
        {
            get {
                return this.m_grid.GridRectangle; 
            }
        }
        /// <summary>
        /// Reads the grid rectangle rather than the cached data origin. The setter changes both
        /// left margins but does not re-lay out, so the new value takes effect at the next
        /// UpdateDimension.
        /// </summary>
        public int Xorig
        {
            get 
            {
                int x;
                m_grid.GridRectangle.GetX(out x);
                return x; 
            }
            set 
            {
                this.m_xMarginLeftAdjusted = this.m_xMarginLeft = value;
            }
        }
        /// <summary>
        /// The setter changes the top margin without re-laying out, unlike YMarginTop, so the data
        /// rectangle keeps its old top until the next UpdateDimension.
        /// </summary>
        public int Yorig
        {
            get 
            {
                int y;
                m_grid.GridRectangle.GetY(out y);
                return y; 
            }
            set 
            { 
                this.m_yMarginTop = value; 
            }
        }
        public int Height
        {
            get
            {
                int tmpHeight;
                m_grid.GridRectangle.GetHeight(out tmpHeight);
                return tmpHeight;
            }
        }
        /// <summary>
        /// Hiding sets both grid tick counts to 0 and hides every label. Showing restores the tick
        /// counts from the division counts and shows every label again.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.m_visible;
            }
            set
            {
                this.m_visible = value;
                if (!this.m_visible)
                {
                    this.m_grid.YTicks = 0;
                    this.m_grid.XTicks = 0;
                    for (int i = 0; i < this.m_labelDisplay.Length; i++)
                    {
                        this.m_labelDisplay[i].Visible = false;
                    }
                }
                else
                {
                    this.m_grid.YTicks = (short)this.YDivision;
                    this.m_grid.XTicks = (short)this.XDivision;
                    for (int i = 0; i < this.m_labelDisplay.Length; i++)
                    {
                        this.m_labelDisplay[i].Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Zero or negative values are ignored. The count is stored as a short in the grid's tick
        /// field.
        /// </summary>
        public int XDivision
        {
            get
            {
                return this.m_xDivision;
            }
            set
            {
                if (value > 0)
                {
                    this.m_xDivision = value;
                    this.m_grid.XTicks = (short)this.m_xDivision;
                }
            }
        }
        public int YDivision
        {
            get
            {
                return this.m_yDivision;
            }
            set
            {
                // The rebuilt labels take the graticule's format type, unit conversion and
                // visibility, and the user values are resized to the new count. Settings put on
                // one label directly are not kept.
                if (value > 0 && this.m_yDivision != value)
                {
                    string formatType = this.YSideAnnotationFormatType;
                    this.m_yDivision = value;
                    this.m_map.YDivision = this.m_yDivision;
                    this.m_labelDisplay = new TextDisplay[this.m_yDivision + 1];
                    for (int i = 0; i <= this.m_yDivision; i++)
                    {
                        this.m_labelDisplay[i] = new TextDisplay("");
                        this.m_labelDisplay[i].FormatType = formatType;
                    }
                    if (this.m_userValue != null)
                        System.Array.Resize(ref this.m_userValue, this.m_yDivision + 1);
                    this.AutoYAxisUnitConversion = this.m_autoYAxisUnitConversion;
                    // Sets the grid's Y ticks from the new count, or keeps them at 0 when hidden.
                    this.Visible = this.m_visible;
                }
            }
        }
        /// <summary>
        /// Negative values are ignored. Setting the margin also resets the adjusted copy and
        /// re-lays out at once, which discards any widening from the last label measurement until
        /// the next measurement.
        /// </summary>
        public int XMarginLeft
        {
            get
            {
                return this.m_xMarginLeft;
            }
            set
            {
                if (value >= 0)
                {
                    this.m_xMarginLeftAdjusted = this.m_xMarginLeft = value;
                    UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
                }
            }
        }
        public int XMarginRight
        {
            get
            {
                return this.m_xMarginRight;
            }
            set
            {
                if (value >= 0)
                {
                    this.m_xMarginRightAdjusted = this.m_xMarginRight = value;
                    UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
                }
            }
        }
        /// <summary>
        /// Negative values are ignored, and the data height and the map's vertical range are
        /// recomputed at once.
        /// </summary>
        public int YMarginBottom
        {
            get
            {
                return this.m_yMarginBottom;
            }
            set
            {
                if (value >= 0)
                {
                    this.m_yMarginBottom = value;
                    UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
                }
            }
        }
        public int YMarginTop
        {
            get
            {
                return this.m_yMarginTop;
            }
            set
            {
                if (value >= 0)
                {
                    this.m_yMarginTop = value;
                    UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
                }
            }
        }
        /// <summary>
        /// Only the constructor folds this value into the top margin, so a later change does not
        /// move the layout.
        /// </summary>
        public int YScalePerDivMargin
        {
            get
            {
                return this.m_yScalePDivMargin;
            }
            set
            {
                this.m_yScalePDivMargin = value;
            }
        }
        /// <summary>
        /// For example, with 2 decimals a per-division value of 10 is shown as "10.00" followed by
        /// the unit suffix.
        /// </summary>
        public int YScalePerDivFixedAccuracy
        {
            get
            {
                return m_yscalePdivFixedAccuracy;
            }
            set
            {
                if (m_yscalePdivFixedAccuracy != value)
                {
                    m_yscalePdivFixedAccuracy = value;
                }
            }
        }
        public Color AnnotColor
        {
            get
            {
                return this.m_annotColor;
            }
            set
            {
                this.m_annotColor = value;
            }
        }
        public string AnnotUnit
        {
            get
            {
                return this.m_annotUnit;
            }
            set
            {
                this.m_annotUnit = value;
            }
        }
        public TextDisplay[] YSideAnnotation
        {
            get
            {
                return this.m_labelDisplay;
            }
        }
        /// <summary>
        /// Reads the format from the first label as representative of all of them; it returns null
        /// only when the label array is empty. The setter applies the value to every label.
        /// </summary>
        public string YSideAnnotationFormatType
        {
            get
            {
                if (this.m_labelDisplay.Length > 0)
                    return this.m_labelDisplay[0].FormatType;
                return null;
            }
            set
            {
                foreach (TextDisplay td in this.m_labelDisplay)
                    td.FormatType = value;
            }
        }
        /// <summary>
        /// When on, every label uses its external format, UpdateYAnnotation hands value building to
        /// the generator, and the drawing path stops writing numeric values into the interior
        /// labels.
        /// </summary>
        public bool AutoYAxisUnitConversion
        {
            get
            {
                return this.m_autoYAxisUnitConversion;
            }
            set
            {
                this.m_autoYAxisUnitConversion = value;
                foreach (TextDisplay td in this.m_labelDisplay)
                {
                    td.UseExternalFormat = value;
                }
            }
        }

        /// <summary>
        /// Spectrogram mode widens the left label area by 15 pixels and draws left labels without a
        /// background.
        /// </summary>
        public bool SpectrogramOn
        {
            set
            {
                this.m_spectrogramOn = value;
            }
        }

        /// <summary>
        /// Changing the histogram offset narrows or restores the data width, then re-lays out with
        /// the cached sizes.
        /// </summary>
        public bool HistogramOn
        {
            set
            {
                this.m_histogramOn = value;
                if (value)
                {
                    this.m_histogramOffset = 15;
                }
                else
                {
                    this.m_histogramOffset = 0;
                }
                UpdateDimension();
            }
        }

        
        /// <summary>
        /// Records the annotation flag for the annotation methods, draws the data-area border with
        /// a 2-pixel pen in the annotation color, and draws the inner grid only when visible. The
        /// border is drawn even when hidden.
        /// </summary>
        public void Draw(Graphics g, bool annotationOn)
        {
            this.m_allAnnotationOn = annotationOn;
            Pen p = PenBrushFontFactory.GetPen(m_annotColor, 2);
            g.DrawRectangle(p
                        , this.m_dataOrigX
                        , this.m_dataOrigY
                        , this.m_dataWidth
                        , this.m_dataHeight);
            if (this.m_visible)
            {
                DrawGraticule(g);
                return;
            }
        }
        /// <summary>
        /// Draws vertical lines at 1 through 10 times each decade's start across the horizontal
        /// range. It needs a positive range start and end for the logarithms.
        /// </summary>
        void DrawXLog(Graphics g)
        {
            int nLogFreq = 10;
            int tempDataPosX = 0;
            int previousDataPositionX = 0;

            double range1FreqBegin = System.Math.Log10(this.m_map.HorzDoubleRange.RangeBegin);
            double range1FreqEnd = System.Math.Log10(this.m_map.HorzDoubleRange.RangeEnd);

            // Whole decades, truncated; the loop runs one extra time so that a partial last decade
            // is still covered up to the right edge.
            int decadeNum = (int)(range1FreqEnd - range1FreqBegin);
            int diff = this.m_map.HorzIntRange.RangeEnd - this.m_map.HorzIntRange.RangeBegin;
            // Pixels per decade. For example, a range from 1e3 to 1e6 across 567 pixels gives 3
            // decades and 189 pixels per decade.
            int multiply = (int)(diff / (range1FreqEnd - range1FreqBegin));

            Pen p = PenBrushFontFactory.GetPen(m_annotColor, 2);
            for (int i = 0; i <= decadeNum; i++)
            {
                for (int j = 1; j <= nLogFreq; j++)
                {
                    // The offset within a decade follows log10(j). In the example, j = 2 gives
                    // (int)(189 × 0.301) = 56, and j = 10 lands on 189, the start of the next
                    // decade.
                    tempDataPosX = previousDataPositionX + (int)(multiply * System.Math.Log10(j));
                    // Stops drawing the current decade once a line would reach the data width.
                    // Later decades start even further right, so they draw nothing.
                    if (tempDataPosX >= this.m_dataWidth)
                    {
                        break;
                    }

                    g.DrawLine(p
                              , this.m_dataOrigX + tempDataPosX
                              , this.m_dataOrigY
                              , this.m_dataOrigX + tempDataPosX
                              , this.m_dataOrigY + this.m_dataHeight);
                }
                // The decade origin steps by whole pixels per decade.
                previousDataPositionX += multiply;
            }
        }
        public bool ShowAnnot
        {
            get
            {
                return this.m_showAnnot;
            }
            set
            {
                this.m_showAnnot = value;
            }
        }
        public bool ShowScalePDiv
        {
            get
            {
                return this.m_showScalePDiv;
            }
            set
            {
                this.m_showScalePDiv = value;
            }
        }
        public bool ShowScalePDivWhenLin
        {
            get
            {
                return this.m_showScalePDivWhenLin;
            }
            set
            {
                this.m_showScalePDivWhenLin = value;
            }
        }
        public string CustomPDivUnit
        {
            get
            {
                return this.m_customPDivUnit;
            }
            set
            {
                this.m_customPDivUnit = value;
            }
        }
        public string CustomScalePDivString
        {
            get
            {
                return this.m_customScalePDivString;
            }
            set
            {
                this.m_customScalePDivString = value;
            }
        }
        public bool ShowYTopAnnot
        {
            get
            {
                return this.m_showYTop;
            }
            set
            {
                this.m_showYTop = value;
            }
        }
        public bool ShowYBottomAnnot
        {
            get
            {
                return this.m_showYBottom;
            }
            set
            {
                this.m_showYBottom = value;
            }
        }
        public bool ShowYScaleType
        {
            get
            {
                return this.m_showYType;
            }
            set
            {
                this.m_showYType = value;
            }
        }
        /// <summary>
        /// Moving labels between sides swaps both the base and the adjusted left and right margins,
        /// then re-lays out. For example, left 30 and right 0 become left 0 and right 30. Assigning
        /// the current value does nothing, so the swap only happens on a real change.
        /// </summary>
        public bool ShowYAnnotOnRight
        {
            get
            {
                return this.m_showYAnnotOnRight;
            }
            set
            {
                if (this.m_showYAnnotOnRight != value)
                {
                    int temp = this.m_xMarginLeft;
                    this.m_xMarginLeft = this.m_xMarginRight;
                    this.m_xMarginRight = temp;
                    temp = this.m_xMarginLeftAdjusted;
                    this.m_xMarginLeftAdjusted = this.m_xMarginRightAdjusted;
                    this.m_xMarginRightAdjusted = temp;
                    UpdateDimension(this.m_parentWidth, this.m_parentHeight, this.m_allAnnotationOn);
                    this.m_showYAnnotOnRight = value;
                }
            }
        }
        /// <summary>
        /// Fills the computed value for each label line from the map's vertical range.
        /// Alternatively, it has the generator write formatted strings straight into the labels.
        /// </summary>
        public void UpdateYAnnotation()
        {
            if (this.m_yDivision <= 0)
            {
                return;
            }
            // Resizes the value array to one slot per boundary line, YDivision + 1.
            if (this.m_value.Length != (this.m_map.YDivision + 1))
            {
                this.m_value = new double[this.m_map.YDivision + 1];
            }
            DoubleRange r = this.m_map.VertDoubleRange;
            if (!this.m_autoYAxisUnitConversion)
            {
                for (int i = 0; i <= this.m_map.YDivision; i++)
                {
                    // Values run from the range end at the top down to the range begin at the
                    // bottom. For example, a range of -100..0 with 10 divisions gives 0, -10, ...,
                    // -100.
                    double ann = r.RangeEnd - (r.RangeEnd - r.RangeBegin) / this.m_yDivision * i;
                    // Rounds to 5 decimals with banker's rounding to remove floating noise from
                    // the repeated subtraction.
                    this.m_value[i] = System.Math.Round(ann, 5, System.MidpointRounding.ToEven);
                }
            }
            else //Units Display
            {
                // Asks for YDivision + 1 strings based on the map's scale per division and scale
                // type. Each result reaches a label through the UpdateResultAction set in the
                // constructor.
                _ySideAnnotGenerator.UpdateAnnotations(m_map.YScalePerDiv,
                                                        YDivision + 1,
                                                        m_map.YScale,
                                                        true,
                                                        false);
            }
        }
        public int ScalePDivYPos
        {
            get
            {
                return this.m_scalePDivYPos;
            }
            set
            {
                this.m_scalePDivYPos = value;
            }
        }
        public int LogLinYPos
        {
            get
            {
                return this.m_logLinYPos;
            }
            set
            {
                this.m_logLinYPos = value;
            }
        }
        /// <summary>
        /// Writes "Lin" or "Log" from the map's Y scale, at the left edge or just past the right
        /// side of the data area, at the LogLinYPos height.
        /// </summary>
        void DrawScaleType(Graphics g)
        {
            if (!this.ShowYScaleType)
                return;

            int pDivTypeXPos = 1;
            if (this.m_showYAnnotOnRight)
            {
                // Just right of the data area: left margin + data width + 2.
                pDivTypeXPos = this.m_xMarginLeftAdjusted + this.m_dataWidth + 2;
            }
            if (this.m_map.YScale == ScaleType.Lin)
            {
                g.DrawString("Lin", this.m_titleFont, PenBrushFontFactory.GetSolidBrush(this.m_annotColor), pDivTypeXPos, this.m_logLinYPos);
            }
            else
            {
                g.DrawString("Log", this.m_titleFont, PenBrushFontFactory.GetSolidBrush(this.m_annotColor), pDivTypeXPos, this.m_logLinYPos);
            }
        }
        /// <summary>
        /// Setting an array copies its first YDivision + 1 entries, so the array must have at least
        /// that many. Longer arrays are cut short, and null clears the override.
        /// </summary>
        public double[] YAnnotValues
        {
            get
            {
                return this.m_userValue;
            }
            set
            {
                if (value == null)
                {
                    this.m_userValue = value;
                }
                else
                {
                    this.m_userValue = new double[this.m_yDivision + 1];
                    for (int i = 0; i <= this.m_yDivision; i++)
                    {
                        this.m_userValue[i] = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Draws the per-division and scale-type text and fills the label values. It then measures
        /// the widest interior label and widens the adjusted margin on the label side to fit it.
        /// The widened margin only shapes the data rectangle at the next UpdateDimension, while
        /// DrawYAxisScale reads it directly.
        /// </summary>
        public void DrawYAnnotationAndCalcYScale(Graphics g)
        {
            int pDivXPos = 1;
            if (this.m_showYAnnotOnRight)
            {
                // The right-side x position is measured from the default per-division text even
                // when a custom string is used, and the text is placed 2 pixels from the parent's
                // right edge.
                SizeF annotSize = g.MeasureString(this.m_map.YScalePerDiv.ToString() + this.m_customPDivUnit, this.m_titleFont);
                pDivXPos = this.m_parentWidth - (int)annotSize.Width - 2;
            }

            if (this.m_allAnnotationOn && this.m_showAnnot)
            {
                string pDivString;
                // A custom per-division string takes priority over both numeric formats.
                if (this.m_customScalePDivString == null)
                {
                    if (this.m_yscalePdivFixedAccuracy >= 0)
                    {
                        pDivString = string.Format("{0:F" + this.m_yscalePdivFixedAccuracy + "}", this.m_map.YScalePerDiv) + this.m_customPDivUnit;
                    }
                    else
                    {
                        pDivString = this.m_map.YScalePerDiv.ToString() + this.m_customPDivUnit;
                    }
                }
                else
                {
                    pDivString = this.m_customScalePDivString;
                }
                // On a log scale, ShowScalePDiv alone controls the per-division text; on a linear
                // scale, ShowScalePDivWhenLin must also be set.
                if (this.m_map.YScale == ScaleType.Log)
                {
                    if (this.m_showScalePDiv)
                    {
                        g.DrawString(pDivString, this.m_titleFont, PenBrushFontFactory.GetSolidBrush(this.m_annotColor), pDivXPos, this.m_scalePDivYPos);
                    }
                }
                else
                {
                    if (this.m_showScalePDiv && this.m_showScalePDivWhenLin)
                        g.DrawString(pDivString, this.m_titleFont, PenBrushFontFactory.GetSolidBrush(this.m_annotColor), pDivXPos, this.m_scalePDivYPos);
                }

                this.DrawScaleType(g);
                // Runs before the user override so that the computed values exist for any entry
                // the user array does not replace.
                this.UpdateYAnnotation();
                // User values overwrite the computed ones by index before they reach the labels.
                if (this.m_userValue != null)
                {
                    for (int j = 0; j < this.m_userValue.Length; j++)
                    {
                        this.m_value[j] = this.m_userValue[j];
                    }
                }
                if (this.m_annotUnit != null)
                {
                    for (int j = 0; j < this.m_labelDisplay.Length; j++)
                    {
                        this.m_labelDisplay[j].Unit = this.m_annotUnit;
                    }
                }
                // Only interior labels, 1 to YDivision - 1, get values here. DrawYAxisScale sets
                // the top and bottom labels when those are shown.
                if (!this.m_autoYAxisUnitConversion)
                {
                    for (int j = 1; j < this.m_yDivision; j++)
                    {
                        this.m_labelDisplay[j].Value = this.m_value[j];
                    }
                }

                // Finds the widest interior label string in the side font, rounding each width up
                // to whole pixels.
                int maxWidth = 0;
                for (int i = 1; i < this.m_yDivision; i++)
                {
                    SizeF size = g.MeasureString(this.m_labelDisplay[i].FormatedString, this.m_sideAnnotFont);
                    int width = (int)System.Math.Ceiling((double)size.Width);
                    if (maxWidth < width)
                    {
                        maxWidth = width;
                    }
                }
                // Widest 42.3 pixels gives 43, then 41 after the 2-pixel trim. The trim is clamped
                // at 0, and spectrogram mode adds 15, giving 56.
                maxWidth -= 2;
                maxWidth = System.Math.Max(maxWidth, 0);
                if (this.m_spectrogramOn)
                {
                    maxWidth += 15;
                }
                // Starts from the base margins so that a narrower label set can shrink a
                // previously widened margin.
                this.m_xMarginLeftAdjusted = this.m_xMarginLeft;
                this.m_xMarginRightAdjusted = this.m_xMarginRight;
                // Only the margin on the side holding the labels grows, and only when the label
                // width exceeds the base margin.
                if (this.m_showYAnnotOnRight)
                {
                    if (this.m_xMarginRightAdjusted < maxWidth)
                    {
                        this.m_xMarginRightAdjusted = maxWidth;
                    }
                }
                else
                {
                    if (this.m_xMarginLeftAdjusted < maxWidth)
                    {
                        this.m_xMarginLeftAdjusted = maxWidth;
                    }
                }
            }
        }
        /// <summary>
        /// Positions each label's draw rectangle against the grid rectangle and draws it. The
        /// interior labels always appear; the top and bottom labels appear only when enabled.
        /// </summary>
        public void DrawYAxisScale(Graphics g)
        {
            if (this.m_allAnnotationOn && this.m_showAnnot)
            {
                Brush brshAnnot = PenBrushFontFactory.GetSolidBrush(this.m_annotColor);
                int useInLength = 0;
                // In spectrogram mode the left label box is 15 pixels wider, matching the extra
                // room added while measuring.
                if (this.m_spectrogramOn)
                {
                    useInLength = 15;
                }
                for (int i = 1; i < this.m_yDivision; i++)
                {
                    int gridTop;
                    m_grid.GridRectangle.GetY(out gridTop);
                    int tmpHeight;
                    m_grid.GridRectangle.GetHeight(out tmpHeight);
                    // Centers the text on its grid line. For example, top 50, height 300, 10
                    // divisions and a 12-pixel font put label 1 at 50 + 30 - 6 = 74.
                    int tmpExtY = gridTop + tmpHeight * i / this.m_yDivision - this.m_sideAnnotFont.Height / 2;
                    if (this.m_showYAnnotOnRight)
                    {
                        // Right-side labels start 3 pixels inside the data area's right edge and
                        // take the adjusted right margin as their width. The box height is one
                        // division, 300 / 10 = 30 in the example.
                        this.m_labelDisplay[i].DrawArea = new Rectangle(this.m_xMarginLeftAdjusted + this.m_dataWidth - 3,
                                                                    tmpExtY,
                                                                    this.m_xMarginRightAdjusted,
                                                                    this.m_dataHeight / this.m_yDivision);
                        this.m_labelDisplay[i].DrawString(g, m_sideAnnotFont, brshAnnot, true);
                    }
                    else
                    {
                        // Left-side labels span from x = 1 to just short of the grid's left edge.
                        this.m_labelDisplay[i].DrawArea = new Rectangle(1,
                                                                        tmpExtY,
                                                                        this.Xorig - 2 + useInLength,
                                                                        this.m_dataHeight / this.m_yDivision);
                        // Left labels are drawn without a background in spectrogram mode and with
                        // one otherwise.
                        if (this.m_spectrogramOn)
                        {
                            this.m_labelDisplay[i].DrawString(g, m_sideAnnotFont, brshAnnot, true);
                        }
                        else
                        {
                            this.m_labelDisplay[i].DrawStringBack(g, m_sideAnnotFont, brshAnnot, true);
                        }
                    }
                }
                // The top label takes value 0 here and is centered on the grid's top edge.
                if (this.ShowYTopAnnot)
                {
                    int visibleYOrig;
                    m_grid.GridRectangle.GetY(out visibleYOrig);
                    int y = visibleYOrig - this.m_sideAnnotFont.Height / 2;
                    // Assigns the numeric value even when auto conversion is on, whereas interior
                    // labels receive only generator strings in that mode.
                    this.m_labelDisplay[0].Value = this.m_value[0];
                    if (this.m_showYAnnotOnRight)
                    {
                        this.m_labelDisplay[0].DrawArea = new Rectangle(this.m_xMarginLeftAdjusted + this.m_dataWidth + 2,
                                                                    y,
                                                                    this.m_xMarginRightAdjusted - 2,
                                                                    this.m_dataHeight / this.m_yDivision);
                    }
                    else
                    {
                        this.m_labelDisplay[0].DrawArea = new Rectangle(1,
                                                                    y,
                                                                    this.Xorig - 2,
                                                                    this.m_dataHeight / this.m_yDivision);
                    }
                    this.m_labelDisplay[0].DrawStringBack(g, m_sideAnnotFont, brshAnnot, true);
                }
                // The bottom label, index YDivision, is centered on the grid's bottom edge.
                if (this.ShowYBottomAnnot)
                {
                    int visibleYOrig;
                    m_grid.GridRectangle.GetY(out visibleYOrig);
                    int visibleHeight;
                    m_grid.GridRectangle.GetHeight(out visibleHeight);
                    int y = visibleYOrig + visibleHeight - this.m_sideAnnotFont.Height / 2;
                    // Requires the value array to hold YDivision + 1 entries, as UpdateYAnnotation
                    // ensures.
                    this.m_labelDisplay[this.m_yDivision].Value = this.m_value[this.m_yDivision];
                    if (this.m_showYAnnotOnRight)
                    {
                        this.m_labelDisplay[this.m_yDivision].DrawArea = new Rectangle(this.m_xMarginLeftAdjusted + this.m_dataWidth + 2,
                                                                    y,
                                                                    this.m_xMarginRightAdjusted - 2,
                                                                    this.m_dataHeight / this.m_yDivision);
                    }
                    else
                    {
                        this.m_labelDisplay[this.m_yDivision].DrawArea = new Rectangle(1,
                                                                    y,
                                                                    this.Xorig - 2,
                                                                    this.m_dataHeight / this.m_yDivision);
                    }
                    this.m_labelDisplay[this.m_yDivision].DrawStringBack(g, m_sideAnnotFont, brshAnnot, true);
                }
            }
        }
        /// <summary>
        /// Draws the interior horizontal lines from the map's division count, then linear vertical
        /// lines or log decade lines depending on the X scale. Derived classes can replace the
        /// whole grid.
        /// </summary>
        public virtual void DrawGraticule(Graphics g)
        {
            Pen p = PenBrushFontFactory.GetPen(this.m_annotColor);
            // Multiplies before dividing to keep integer precision: with a height of 300 and 10
            // divisions, line i sits 30 × i pixels below the top.
            for (int i = 1; i < this.m_map.YDivision; i++)
            {
                g.DrawLine(p
                    , this.m_dataOrigX
                    , this.m_dataOrigY + this.m_dataHeight * i / this.m_map.YDivision
                    , this.m_dataOrigX + this.m_dataWidth
                    , this.m_dataOrigY + this.m_dataHeight * i / this.m_map.YDivision
                    );
            }
            // Linear X uses XDivision evenly spaced lines; any other scale type goes to the log
            // decade drawing.
            if (this.m_map.XScale == ScaleType.Lin)
            {//normal display
                for (int i = 1; i < this.m_xDivision; i++)
                {
                    g.DrawLine(p
                                      , this.m_dataOrigX + this.m_dataWidth * i / this.m_xDivision
                                      , this.m_dataOrigY
                                      , this.m_dataOrigX + this.m_dataWidth * i / this.m_xDivision
                                      , this.m_dataOrigY + this.m_dataHeight
                                      );
                }
            }
            else
            {
                //LogScale
                this.DrawXLog(g);
            }
        }
    }

    /// <summary>
    /// Shared base for color tables indexed by hue angle. Subclasses fill the ring in their
    /// constructors with the index range, ring size and degrees per entry, and
    /// GetColorAtHueInDegrees looks a color up from it.
    /// </summary>
    public abstract class HueColorRings
    {
        /// <summary>
        /// Channel limits, the modulus for raw color indices, the number of stored entries, and the
        /// hue step between entries. For the gray rings, the ring size and the modulus differ.
        /// </summary>
        protected int m_colorIndexMax;
        protected int m_colorIndexMin;
        protected int m_maxColorsInRing;
        protected int m_hueColorRingSize;
        protected double m_degreePerHueIndex;
        protected Color[] m_hueColorRing;

        public int HueColorRingSize { get { return this.m_hueColorRingSize; } }

        public HueColorRings()
        {
            return;
        }
        /// <summary>
        /// Converts degrees to the nearest entry and wraps it with the ring size. For example, 360
        /// degrees in the 1530-entry ring gives index 1530, which wraps to entry 0.
        /// </summary>
        public virtual Color GetColorAtHueInDegrees(double hue)
        {
            int index = GetIndexFromHueDegrees(hue) % this.m_hueColorRingSize;
            return this.m_hueColorRing[index];
        }
        /// <summary>
        /// Walks six equal segments of m_colorIndexMax steps, raising or lowering one channel at a
        /// time: red to yellow, green, cyan, blue, magenta, and back toward red. Each else-if test
        /// increments rangeIndex first, so it holds the current segment number inside each branch.
        /// </summary>
        public virtual void GetRGBFromIndex(int index, out int red, out int green, out int blue)
        {
            int scaledIndex = index % this.m_maxColorsInRing;
            int rangeIndex = 0;
            // First segment: red is full and green rises with the index, from 0 to 254.
            if (scaledIndex < this.m_colorIndexMax * ++rangeIndex)
            {
                red = this.m_colorIndexMax;
                green = scaledIndex - this.m_colorIndexMax * (rangeIndex - 1);
                blue = this.m_colorIndexMin;
            }
            else if (scaledIndex < this.m_colorIndexMax * ++rangeIndex)
            {
                // Second segment: red falls as green stays full. For example, index 300 gives red
                // 510 - 300 = 210, green 255 and blue 0.
                red = (this.m_colorIndexMax * rangeIndex) - scaledIndex;
                green = this.m_colorIndexMax;
                blue = this.m_colorIndexMin;
            }
            else if (scaledIndex < this.m_colorIndexMax * ++rangeIndex)
            {
                red = this.m_colorIndexMin; ;
                green = this.m_colorIndexMax;
                blue = scaledIndex - this.m_colorIndexMax * (rangeIndex - 1);
            }
            else if (scaledIndex < this.m_colorIndexMax * ++rangeIndex)
            {
                red = this.m_colorIndexMin;
                green = this.m_colorIndexMax * rangeIndex - scaledIndex;
                blue = this.m_colorIndexMax;
            }
            else if (scaledIndex < this.m_colorIndexMax * ++rangeIndex)
            {
                red = scaledIndex - this.m_colorIndexMax * (rangeIndex - 1);
                green = this.m_colorIndexMin;
                blue = this.m_colorIndexMax;
            }
            else
            {
                // After five failed tests rangeIndex is 5; incrementing it to 6 makes blue fall
                // from 1530 - 1275 = 255 down to 1 at index 1529.
                rangeIndex++;
                red = this.m_colorIndexMax;
                green = this.m_colorIndexMin;
                blue = (this.m_colorIndexMax * rangeIndex) - scaledIndex;
            }

        }
        /// <summary>
        /// Maps a hue angle to the nearest ring index. With the 1530-entry hue ring, 90 degrees
        /// gives pos 382.5, fraction 0.5 &gt;= 0.5, so the result is 383.
        /// </summary>
        public virtual int GetIndexFromHueDegrees(double hue)
        {
            // The floor gives the whole entry index and the remainder lies in [0, 1), so
            // remainders of one half or more round up.
            double pos = hue / this.m_degreePerHueIndex;
            double fractional = System.Math.Floor(pos);
            double outVal = pos - fractional;
            int retval = (int)fractional;

            if (outVal >= 0.5)
            {
                retval++;
            }
            return retval;
        }
        /// <summary>
        /// Does nothing in the base class; the subclasses rebuild their rings with the new alpha.
        /// </summary>
        public virtual void UpdateOpacity(double opacity) { }
    }
    /// <summary>
    /// Full-saturation hue ring of 6 × 255 = 1530 entries, built by stepping through the base
    /// six-segment color walk.
    /// </summary>
    public class ThreeDHueColorRing : HueColorRings
    {
        /// Notes:
        /// Hue colors sweep from red back to red around the full 360 degrees of hue.
        /// For suggested reading on how to manipulate HSV color, see http://en.wikipedia.org/wiki/HSL_and_HSV 
        /// 
        /// The ring holds six transitions of 255 steps each (red, yellow, green, cyan, blue, magenta),
        /// so every index advances the hue by 360 / (6 * 255) degrees.
        public int m_red;
        public int m_green;
        public int m_blue;
        public double m_alpha;
        /// <summary>
        /// Starts fully opaque. It fills every entry through the virtual GetRGBFromIndex, so a
        /// subclass override shapes the ring built here.
        /// </summary>
        public ThreeDHueColorRing()
            : base()
        {
            this.m_alpha = 255;
            this.m_colorIndexMax = 255;
            this.m_colorIndexMin = 0;

            //6 colors, one transition between each group in ring
            this.m_maxColorsInRing = m_colorIndexMax * 6;
            // Every raw color index maps to one stored entry, so indices and entries coincide.
            this.m_hueColorRingSize = m_maxColorsInRing; //total number of entries for the hue color ring

            // 360 / 1530 ≈ 0.235 degrees per entry.
            this.m_degreePerHueIndex = 360.0 / ((double)this.m_hueColorRingSize);//how many degrees traversed per index of hue color ring
            this.m_hueColorRing = new Color[this.m_hueColorRingSize];

            //transition from red to red around the hue color ring.
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                // The public channel fields serve as scratch out targets and keep the last entry
                // written.
                GetRGBFromIndex(count, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
        }
        /// <summary>
        /// Rebuilds every entry with the new alpha. Opacity is a percentage and must stay within 0
        /// to 100, or Color.FromArgb rejects the alpha.
        /// </summary>
        public override void UpdateOpacity(double opacity)
        {
            // For example, 50 percent gives 127.5, which Convert.ToInt32 rounds to even, giving
            // 128.
            this.m_alpha = (opacity / 100.0) * this.m_colorIndexMax;
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                GetRGBFromIndex(count, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
        }
    }
    /// <summary>
    /// Same ring rotated by 510 entries, so entry 0 is pure green: index 510 falls at the start of
    /// the third segment with red 0, green 255 and blue 0.
    /// </summary>
    public class FlatHueColorRing : ThreeDHueColorRing
    {
        /// <summary>
        /// Field initializers run before the base constructor, so the offset is already set when
        /// the base constructor calls the override to fill the ring.
        /// </summary>
        protected int m_colorOffset = 2 * 255;
        public FlatHueColorRing()
            : base()
        {
            return;
        }
        /// <summary>
        /// The base color walk wraps the shifted index by the ring size, so entry 1529 maps to 509,
        /// giving red 1, green 255 and blue 0.
        /// </summary>
        public override void GetRGBFromIndex(int index, out int red, out int green, out int blue)
        {
            base.GetRGBFromIndex(index + m_colorOffset, out red, out green, out blue);
        }
    }
    /// <summary>
    /// Gray ring with equal red, green and blue channels.
    /// </summary>
    public class MonoColorRing : HueColorRings
    {
        /// Notes:
        /// Color ring will go from dark to light gray.
        /// 
        /// The ring holds the gray levels from 21 to 214, spread over 360 degrees of hue.
        private int m_red;
        private int m_green;
        private int m_blue;
        private int m_insertionIndex;
        private double m_alpha;
        /// <summary>
        /// The ring has 214 - 21 + 1 = 194 entries, about 1.856 degrees each. For example, 180
        /// degrees picks entry 97, which is gray 21 + 97 = 118.
        /// </summary>
        public MonoColorRing()
            : base()
        {
            this.m_alpha = 255;
            this.m_colorIndexMax = 214;
            this.m_colorIndexMin = 21;

            // Serves only as the modulus for raw gray levels; it is not the ring length.
            this.m_maxColorsInRing = 256;
            this.m_hueColorRingSize = m_colorIndexMax - m_colorIndexMin + 1;

            this.m_degreePerHueIndex = 360.0 / ((double)this.m_hueColorRingSize);//how many degrees traversed per index of hue color ring
            this.m_hueColorRing = new Color[this.m_hueColorRingSize];

            // Entry k gets gray level 21 + k; the counter is reset before each fill.
            m_insertionIndex = m_colorIndexMin;
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                GetRGBFromIndex(m_insertionIndex++, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
        }
        /// <summary>
        /// Returns the index as an equal gray on all three channels, wrapped to 0..255.
        /// </summary>
        public override void GetRGBFromIndex(int index, out int red, out int green, out int blue)
        {
            int scaledIndex = index % this.m_maxColorsInRing;
            red = scaledIndex;
            green = scaledIndex;
            blue = scaledIndex;
            return;
        }
        /// <summary>
        /// Refills the whole ring with the new alpha, restarting the gray counter at the minimum
        /// level.
        /// </summary>
        public override void UpdateOpacity(double opacity)
        {
            this.m_alpha = (opacity / 100.0) * 255.0;
            this.m_insertionIndex = this.m_colorIndexMin;
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                GetRGBFromIndex(this.m_insertionIndex++, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
        }
    }
    /// <summary>
    /// Reversed gray ring: same 194 levels and hue step as the dark-to-light ring, filled from the
    /// maximum level down. For example, 180 degrees picks entry 97, which is gray 214 - 97 = 117.
    /// </summary>
    public class MonoDColorRing : HueColorRings
    {
        /// Notes:
        /// Gray levels like the monochrome ring, only the range runs from light to dark.
        /// 
        /// 
        private int m_red;
        private int m_green;
        private int m_blue;
        /// <summary>
        /// Counts down from 214 while the ring is filled; it is reset before each fill.
        /// </summary>
        private int m_reverseIndex;
        private double m_alpha;
        public MonoDColorRing()
            : base()
        {
            this.m_alpha = 255;
            this.m_colorIndexMax = 214;
            this.m_colorIndexMin = 21;

            this.m_maxColorsInRing = 256;
            this.m_hueColorRingSize = (this.m_colorIndexMax - this.m_colorIndexMin + 1);

            this.m_degreePerHueIndex = 360.0 / ((double)this.m_hueColorRingSize);//how many degrees traversed per index of hue color ring
            this.m_hueColorRing = new Color[this.m_hueColorRingSize];

            // Entry 0 gets grey 214 and the last entry gets grey 21.
            this.m_reverseIndex = m_colorIndexMax;
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                GetRGBFromIndex(m_reverseIndex--, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
        }
        /// <summary>
        /// Returns the index as an equal gray on all three channels, wrapped to 0..255.
        /// </summary>
        public override void GetRGBFromIndex(int index, out int red, out int green, out int blue)
        {
            int scaledIndex = index % this.m_maxColorsInRing;
            red = scaledIndex;
            green = scaledIndex;
            blue = scaledIndex;
            return;
        }
        /// <summary>
        /// Rebuilds the ring top-down with the new alpha; opacity is a percentage that must stay
        /// within 0 to 100.
        /// </summary>
        public override void UpdateOpacity(double opacity)
        {
            this.m_alpha = (opacity / 100.0) * 255.0;
            this.m_reverseIndex = m_colorIndexMax;
            for (int count = 0; count < this.m_hueColorRingSize; count++)
            {
                GetRGBFromIndex(m_reverseIndex--, out this.m_red, out this.m_green, out this.m_blue);
                this.m_hueColorRing[count] = Color.FromArgb(System.Convert.ToInt32(this.m_alpha), this.m_red, this.m_green, this.m_blue);
            }
            return;
        }
    }
}
