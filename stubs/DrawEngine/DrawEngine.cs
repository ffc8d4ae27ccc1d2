// Stand-in for the WinForms draw-engine control library (Agilent.SA.Graph.DrawEngine), a renderer
// that cannot be had here. It is a plain engine that lets the library's code run: DrawEngineCtl keeps
// every setting it is given, and its OnPaint fills the background, draws the grid inside
// CGrid.GridRectangle and each trace of CData as lines scaled by CScale in the CDraw colours, and
// raises the OnDraw* stages around them (after background, before/after each trace, after data,
// custom marker) that the library draws its overlays in. Enum numbering is repeated by the Wpf
// stand-in (DrawEngineWpf.cs), since the wrappers convert between the two by number.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine
{
    public enum RefreshType { All, Only, ForceRefresh, TraceUpdate, EraseBackPartials, PartialData, PartialPaint }
    public enum GraphDrawType { Lines, LinesStep, BarsOpt, Auto }
    public enum GridDrawType { SolidLine, DottedLine }
    public enum DrawLimitType { None, LabelsDlines }
    public enum ReflectToObjectsType { None, MainShared }
    public enum MapType { Height, Width }
    public enum PerimeterUnit { Pixel, Percentage }
    public enum XAxisType { Linear, Log }
    public enum XCoordType { Linear, Logarithmic }
    public enum YAxisType { Linear, Log }
    public enum NumberType { NRML, ENG }
    public enum BorderType { None, OneColor }
    public enum BarDrawType { None, Bars }
    public enum BaseType { Zero, Min }
    public enum LineType { Solid, Dash, Dot }
    public enum MapColorType { Auto, User }
    public enum MkrShapeType { Diamond, Arrow }
    public enum PeakType { None, Peak }
    public enum PointDrawType { None, Point }
    public enum ScaleLimitType { None, Limit }
    public enum ShapeDrawType { None, Shape }
    public enum StateType { None, State }
    public enum SymbolDrawType { None, Symbol }
    public enum YCoordType { Linear, Logarithmic }

    public interface IDataScan
    {
        Array DataAtScan(int iScan);
        int ScanAtId(int iScanId);
        double TimeAtScan(int iScan);
        int ScanAtTime(double time);
        int ScanAtTimeNear(double time, int iScan, int iScanFirst, int iScanLast);
        double DurationScans(int iScanFirst, int iScanLast);
        int ScanAtDuration(ref double duration, int iScanFirst, int iScanLast);
        int Scans { get; }
        int Scan { get; }
        int ScanId { get; }
    }

    /// <summary>Sides of an area; the graph passes them as (left, top, right, bottom).</summary>
    public class Perimeter
    {
        public Perimeter(double left, double top, double right, double bottom, PerimeterUnit unit)
        {
            Left = left; Top = top; Right = right; Bottom = bottom; Unit = unit;
        }
        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Right { get; private set; }
        public double Bottom { get; private set; }
        public PerimeterUnit Unit { get; private set; }
    }

    public class DrawTraceEventArgs : EventArgs
    {
        public DrawTraceEventArgs(Graphics g, Font font, Font scaleFont, bool printing, int index)
        {
            Graphics = g; Font = font; ScaleFont = scaleFont; Printing = printing; Index = index;
        }
        public Graphics Graphics { get; private set; }
        public Font Font { get; private set; }
        public Font ScaleFont { get; private set; }
        public bool Printing { get; private set; }
        public int Index { get; private set; }
        /// <summary>The Graphics belongs to the painter, so nothing is disposed here.</summary>
        public void Dispose() { }
    }

    /// <summary>One trace: Y values with X from XFirst/XDelta, or X/Y pairs.</summary>
    public class Trace
    {
        private double[] m_x;
        private double[] m_y = new double[0];
        private double[] m_imag;

        public int AltLimitTraceLower { get; set; }
        public int AltLimitTraceUpper { get; set; }
        public int CordMask { get; set; }
        public int MgnTraceLower { get; set; }
        public int MgnTraceUpper { get; set; }
        public int SegCount { get; set; }
        public int[] AltRegions { get; set; }
        public int[] MgnRegions { get; set; }
        public int[] DispRegions { get; set; }
        public bool CanBeAutoScaled { get; set; }
        public bool IsMinMax { get; set; }
        public bool IsXScaled { get; set; }
        public double XFirst { get; set; }
        public double XDelta { get; set; }
        public int Count { get { return m_y.Length; } }
        public double[] DataAsSet { get { return m_y; } }
        public bool IsComplex { get { return m_imag != null; } }
        public bool IsX { get { return m_x != null; } }

        public void Clear()
        {
            m_x = null; m_imag = null; m_y = new double[0];
        }

        /// <summary>Takes nCnt Y values (any numeric array) from arrData starting at nOffset.</summary>
        public void DataSet(Array arrData, bool bComplex, bool bX, int nCnt, int nOffset)
        {
            m_x = null; m_imag = null;
            m_y = Take(arrData, nCnt, nOffset);
        }

        public void DataXScrollSet(Array arrData, bool bComplex, bool bX, int nCnt, bool bScroll)
        {
            DataSet(arrData, bComplex, bX, nCnt, 0);
        }

        /// <summary>X/Y pairs; a null X keeps X at XFirst + i * XDelta.</summary>
        public void DataXYSet(Array arrX, Array arrYReal, Array arrYImag, int nCnt, int nOffset)
        {
            m_x = arrX == null ? null : Take(arrX, nCnt, nOffset);
            m_y = Take(arrYReal, nCnt, nOffset);
            m_imag = arrYImag == null ? null : Take(arrYImag, nCnt, nOffset);
        }

        public double XAt(int i)
        {
            return m_x != null ? m_x[i] : XFirst + i * XDelta;
        }

        public double YAt(int i)
        {
            return m_y[i];
        }

        private static double[] Take(Array source, int count, int offset)
        {
            if (source == null)
            {
                return new double[0];
            }
            count = Math.Max(0, Math.Min(count, source.Length - offset));
            double[] values = new double[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = Convert.ToDouble(source.GetValue(offset + i));
            }
            return values;
        }
    }

    /// <summary>The engine's traces; CData[i] exists for every index below Count.</summary>
    public class Data
    {
        private readonly List<Trace> m_traces = new List<Trace>();

        public Trace this[int index]
        {
            get
            {
                if (index >= Count)
                {
                    Count = index + 1;
                }
                return m_traces[index];
            }
        }

        public int Count
        {
            get { return m_traces.Count; }
            set
            {
                while (m_traces.Count < value)
                {
                    m_traces.Add(new Trace());
                }
                m_traces.RemoveRange(value, m_traces.Count - value);
            }
        }

        public bool IsDrawOnDataSet { get; set; }
        public short BarBase { get; set; }
        public short[] Bars { get; set; }
        public int[] BarToColors { get; set; }
        public short PointsPerSymbol { get; set; }
        public int SegCount { get; set; }
        public short[] Segs { get; set; }
        public float[] SymStates { get; set; }
        public short XPointsPerSymbol { get; set; }
        public string XUnit { get; set; }
        public string YUnit { get; set; }
        public double XFirst { get { return this[0].XFirst; } set { this[0].XFirst = value; } }
        public double XDelta { get { return this[0].XDelta; } set { this[0].XDelta = value; } }

        public void DataSet(Array arrData, bool bComplex, bool bX, int nCnt, int nOffset)
        {
            this[0].DataSet(arrData, bComplex, bX, nCnt, nOffset);
        }

        public void DataXYSet(double[] arrX, Array arrYReal, Array arrYImag, int nCnt, int nOffset)
        {
            this[0].DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
        }

        public void Clear()
        {
            foreach (Trace trace in m_traces)
            {
                trace.Clear();
            }
        }
    }

    public class Draw
    {
        public Color[] AltColor { get; set; } = new Color[0];
        public Color[] BarColors { get; set; } = new Color[0];
        public Color[] Color { get; set; } = new Color[0];
        public Color[] SegColors { get; set; } = new Color[0];
        public Color[] SymColors { get; set; } = new Color[0];
        public Color[] MgnColor { get; set; } = new Color[0];
        public GraphDrawType[] GraphType { get; set; } = new GraphDrawType[0];
        public LineType[] LineTypes { get; set; } = new LineType[0];
        public SymbolDrawType[] SymTypes { get; set; } = new SymbolDrawType[0];
        public Color AvgColor { get; set; }
        public Color SymColor { get; set; }
        public float AvgLineWidth { get; set; }
        public float SymPilotSize { get; set; }
        public float SymStateSize { get; set; }
        public BarDrawType BarType { get; set; }
        public DrawLimitType DrawLimit { get; set; }
        public bool IsMinMaxConnect { get; set; }
        public bool IsOnlySymbols { get; set; }
        public bool Visible { get; set; } = true;
        public float[] LineWidth { get; set; }
        public int[] Order { get; set; }
        public int ShapeSize { get; set; }
        public StateType SymPilotShape { get; set; }
        public StateType SymStateShape { get; set; }
        public SymbolDrawType SymType { get; set; }
    }

    public class Grid
    {
        internal event EventHandler Changed;
        private Perimeter m_dataPerimeter = new Perimeter(0, 0, 0, 0, PerimeterUnit.Percentage);

        public Color BackColor { get; set; } = System.Drawing.Color.Black;
        public Color BorderColor { get; set; } = System.Drawing.Color.Gray;
        public Color Color { get; set; } = System.Drawing.Color.Gray;
        public float BorderLineWidth { get; set; } = 1;
        public float LineWidth { get; set; } = 1;
        public Rectangle ClientRectangle { get; internal set; }
        public Rectangle GridRectangle { get; internal set; }
        public bool Visible { get; set; } = true;
        public GridDrawType XLineType { get; set; }
        public GridDrawType YLineType { get; set; }
        public double XMaxDecades { get; set; }
        public short XTicks { get; set; } = 10;
        public short YTicks { get; set; } = 10;

        public Perimeter DataPerimeter
        {
            get { return m_dataPerimeter; }
            set { m_dataPerimeter = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class Annotation
    {
        internal event EventHandler Changed;
        private Perimeter m_textPerimeter = new Perimeter(0, 0, 0, 0, PerimeterUnit.Pixel);

        public bool XVisible { get; set; } = true;
        public bool YVisible { get; set; } = true;
        public Color Color { get; set; }
        public bool IsLinesTopAuto { get; set; }

        /// <summary>The margins (in pixels) around the grid; the grid rectangle follows them.</summary>
        public Perimeter TextPerimeter
        {
            get { return m_textPerimeter; }
            set { m_textPerimeter = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class Map
    {
        public MapType Appearance { get; set; }
        public Color[] Colors { get; set; } = new Color[0];
        public Color[] UserColors { get; set; } = new Color[0];
        public MapColorType ColorType { get; set; }
        public int FirstScan { get; set; }
        public int LastScan { get; set; }
        public int MaxScans { get; set; }
        public bool IsFirstScanFixed { get; set; }
        public bool IsHeightFixed { get; set; }
        public bool IsSumContinuous { get; set; }
        public bool IsSumScaleAuto { get; set; }
        public short SumDataBytes { get; set; }
        public int SumScaleMax { get; set; }
        public int SumScaleMin { get; set; }
        public double Threshold { get; set; }

        public void Clear()
        {
            FirstScan = LastScan = 0;
        }
    }

    public class Marker
    {
        public Color Color { get; set; }
        public bool IsOnDataPoint { get; set; }
        public bool Visible { get; set; }
        public MkrShapeType Shape { get; set; }
        public string Text { get; set; }
        public int Trace { get; set; }
    }

    public class Markers
    {
        private readonly List<Marker> m_markers = new List<Marker>();

        public int Active { get; set; }
        public int Count { get; set; }
        public Color Color { get; set; }
        public Color CrossHairColor { get; set; }
        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public bool IsCustom { get; set; }
        public float LineWidth { get; set; }

        public Marker this[int index]
        {
            get
            {
                while (m_markers.Count <= index)
                {
                    m_markers.Add(new Marker());
                }
                return m_markers[index];
            }
        }
    }

    public class Scale
    {
        public double InputImpedance { get; set; } = 50;
        public double YScaleFactor { get; set; } = 1;
        public bool IsAvgCalc { get; set; }
        public ScaleLimitType LimitData { get; set; }
        public BaseType YBaseStyle { get; set; }
        public YCoordType YCoordinate { get; set; }
        public PeakType YPeakStyle { get; set; }
        public double XAxisMax { get; set; } = 1;
        public double XAxisMin { get; set; }
        public XCoordType XCoordinate { get; set; }
        public XAxisType XStyle { get; set; }
        public YAxisType YStyle { get; set; }
        public double XDataMax { get; set; } = 1;
        public double XDataMin { get; set; }
        public double YMax { get; set; } = 1;
        public double YMin { get; set; }
    }

    /// <summary>
    /// The WinForms engine control. It paints everything in OnPaint, calling its protected OnDraw*
    /// stages (each raises its Draw* event) so that a derived control draws its overlays.
    /// </summary>
    public class DrawEngineCtl : UserControl
    {
        public DrawEngineCtl()
        {
            CGrid.Changed += (s, e) => UpdateGridRectangle();
            CAnnotation.Changed += (s, e) => UpdateGridRectangle();
            UpdateGridRectangle();
        }

        public Data CData { get; } = new Data();
        public Draw CDraw { get; } = new Draw();
        public Grid CGrid { get; } = new Grid();
        public Map CMap { get; } = new Map();
        public Markers CMarkers { get; } = new Markers();
        public Scale CScale { get; } = new Scale();
        public Annotation CAnnotation { get; } = new Annotation();
        public IDataScan DataScan { get; set; }

        public event EventHandler<DrawTraceEventArgs> DrawAfterBackground;
        public event EventHandler<DrawTraceEventArgs> DrawAfterData;
        public event EventHandler<DrawTraceEventArgs> DrawAfterDataTrace;
        public event EventHandler<DrawTraceEventArgs> DrawAfterMarker;
        public event EventHandler<DrawTraceEventArgs> DrawAfterMarkerInx;
        public event EventHandler<DrawTraceEventArgs> DrawBeforeBackground;
        public event EventHandler<DrawTraceEventArgs> DrawBeforeData;
        public event EventHandler<DrawTraceEventArgs> DrawBeforeDataTrace;
        public event EventHandler<DrawTraceEventArgs> DrawBeforeMarker;
        public event EventHandler<DrawTraceEventArgs> DrawBeforeMarkerInx;
        public event EventHandler<DrawTraceEventArgs> DrawCustomMarker;
        public event EventHandler<DrawTraceEventArgs> DrawMoveMarkerInx;

        protected virtual void OnDrawAfterBackground(DrawTraceEventArgs e) { DrawAfterBackground?.Invoke(this, e); }
        protected virtual void OnDrawAfterData(DrawTraceEventArgs e) { DrawAfterData?.Invoke(this, e); }
        protected virtual void OnDrawAfterDataTrace(DrawTraceEventArgs e) { DrawAfterDataTrace?.Invoke(this, e); }
        protected virtual void OnDrawAfterMarker(DrawTraceEventArgs e) { DrawAfterMarker?.Invoke(this, e); }
        protected virtual void OnDrawAfterMarkerInx(DrawTraceEventArgs e) { DrawAfterMarkerInx?.Invoke(this, e); }
        protected virtual void OnDrawBeforeBackground(DrawTraceEventArgs e) { DrawBeforeBackground?.Invoke(this, e); }
        protected virtual void OnDrawBeforeData(DrawTraceEventArgs e) { DrawBeforeData?.Invoke(this, e); }
        protected virtual void OnDrawBeforeDataTrace(DrawTraceEventArgs e) { DrawBeforeDataTrace?.Invoke(this, e); }
        protected virtual void OnDrawBeforeMarker(DrawTraceEventArgs e) { DrawBeforeMarker?.Invoke(this, e); }
        protected virtual void OnDrawBeforeMarkerInx(DrawTraceEventArgs e) { DrawBeforeMarkerInx?.Invoke(this, e); }
        protected virtual void OnDrawCustomMarker(DrawTraceEventArgs e) { DrawCustomMarker?.Invoke(this, e); }
        protected virtual void OnDrawMoveMarkerInx(DrawTraceEventArgs e) { DrawMoveMarkerInx?.Invoke(this, e); }

        #region Pass-through settings
        public Color AnnXColor { get; set; }
        public Color AnnYColor { get; set; }
        public NumberType AnnXNumberType { get; set; }
        public NumberType AnnYNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnXVisible { get { return CAnnotation.XVisible; } set { CAnnotation.XVisible = value; } }
        public bool AnnYVisible { get { return CAnnotation.YVisible; } set { CAnnotation.YVisible = value; } }
        public bool AnnXYIsForeColor { get; set; }
        public bool AnnIsLinesTopAuto { get { return CAnnotation.IsLinesTopAuto; } set { CAnnotation.IsLinesTopAuto = value; } }
        public new BorderType BorderStyle { get; set; }
        public string[] DataAsStrings { get; set; }
        public int DataCount { get { return CData.Count; } set { CData.Count = value; } }
        public string DataXUnit { get { return CData.XUnit; } set { CData.XUnit = value; } }
        public string DataYUnit { get { return CData.YUnit; } set { CData.YUnit = value; } }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public Color DrawAltColor { get; set; }
        public Color DrawColor { get; set; }
        public Color DrawSymColor { get { return CDraw.SymColor; } set { CDraw.SymColor = value; } }
        public BarDrawType DrawBarType { get { return CDraw.BarType; } set { CDraw.BarType = value; } }
        public GraphDrawType DrawGraphType { get; set; }
        public DrawLimitType DrawLimit { get { return CDraw.DrawLimit; } set { CDraw.DrawLimit = value; } }
        public float DrawLineWidth { get; set; } = 1;
        public int DrawMutex { get { return 0; } }
        public PointDrawType DrawPointType { get; set; }
        public int DrawShapeSize { get { return CDraw.ShapeSize; } set { CDraw.ShapeSize = value; } }
        public ShapeDrawType DrawShapeType { get; set; }
        public StateType DrawSymPilotShape { get { return CDraw.SymPilotShape; } set { CDraw.SymPilotShape = value; } }
        public StateType DrawSymStateShape { get { return CDraw.SymStateShape; } set { CDraw.SymStateShape = value; } }
        public float DrawSymPilotSize { get { return CDraw.SymPilotSize; } set { CDraw.SymPilotSize = value; } }
        public float DrawSymStateSize { get { return CDraw.SymStateSize; } set { CDraw.SymStateSize = value; } }
        public SymbolDrawType DrawSymType { get { return CDraw.SymType; } set { CDraw.SymType = value; } }
        public Color GridBackColor { get { return CGrid.BackColor; } set { CGrid.BackColor = value; } }
        public Color GridBorderColor { get { return CGrid.BorderColor; } set { CGrid.BorderColor = value; } }
        public Color GridColor { get { return CGrid.Color; } set { CGrid.Color = value; } }
        public float GridBorderLineWidth { get { return CGrid.BorderLineWidth; } set { CGrid.BorderLineWidth = value; } }
        public float GridLineWidth { get { return CGrid.LineWidth; } set { CGrid.LineWidth = value; } }
        public BorderType GridBorderStyle { get; set; }
        public string[] GridText { get; set; }
        public bool GridVisible { get { return CGrid.Visible; } set { CGrid.Visible = value; } }
        public GridDrawType GridXLineType { get { return CGrid.XLineType; } set { CGrid.XLineType = value; } }
        public GridDrawType GridYLineType { get { return CGrid.YLineType; } set { CGrid.YLineType = value; } }
        public double GridXMaxDecades { get { return CGrid.XMaxDecades; } set { CGrid.XMaxDecades = value; } }
        public short GridXTicks { get { return CGrid.XTicks; } set { CGrid.XTicks = value; } }
        public short GridYTicks { get { return CGrid.YTicks; } set { CGrid.YTicks = value; } }
        public bool IsChanged { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public bool IsTopWindowVisible { get { return Visible; } }
        public bool ITraceAbove_IsTopWindowVisible { get { return Visible; } }
        public Color MkrColor { get { return CMarkers.Color; } set { CMarkers.Color = value; } }
        public int MkrsCount { get { return CMarkers.Count; } set { CMarkers.Count = value; } }
        public MkrShapeType MkrShape { get; set; }
        public float MkrsLineWidth { get { return CMarkers.LineWidth; } set { CMarkers.LineWidth = value; } }
        public bool MkrIsOnDataPoint { get; set; }
        public bool MkrsIsAnnotVisible { get { return CMarkers.IsAnnotVisible; } set { CMarkers.IsAnnotVisible = value; } }
        public bool MkrsIsCustom { get { return CMarkers.IsCustom; } set { CMarkers.IsCustom = value; } }
        public bool MkrsIsKeyEnable { get { return CMarkers.IsKeyEnable; } set { CMarkers.IsKeyEnable = value; } }
        public bool MkrsIsMouseEnable { get { return CMarkers.IsMouseEnable; } set { CMarkers.IsMouseEnable = value; } }
        public bool MkrVisible { get; set; }
        public ReflectToObjectsType ReflectToObjects { get; set; }
        public XCoordType SclXCoordinate { get { return CScale.XCoordinate; } set { CScale.XCoordinate = value; } }
        public XAxisType SclXStyle { get { return CScale.XStyle; } set { CScale.XStyle = value; } }
        public YCoordType SclYCoordinate { get { return CScale.YCoordinate; } set { CScale.YCoordinate = value; } }
        public YAxisType SclYStyle { get { return CScale.YStyle; } set { CScale.YStyle = value; } }
        public double SclXDataMax { get { return CScale.XDataMax; } set { CScale.XDataMax = value; } }
        public double SclXDataMin { get { return CScale.XDataMin; } set { CScale.XDataMin = value; } }
        public double SclYMax { get { return CScale.YMax; } set { CScale.YMax = value; } }
        public double SclYMin { get { return CScale.YMin; } set { CScale.YMin = value; } }
        #endregion

        #region Refresh
        public void Refresh(RefreshType type)
        {
            Refresh();
        }

        public void RefreshIfChanged()
        {
            if (IsChanged) { IsChanged = false; Refresh(); }
        }

        public void ScrollRefresh() { Refresh(); }
        public void ITraceAbove_Refresh(RefreshType type) { Refresh(); }
        public void ITraceAbove_InvalidateControl() { Invalidate(); }
        public void ITraceAbove_RefreshMoveMarker() { Invalidate(); }
        public void ITraceBelow_RefreshMoveMarker() { Invalidate(); }

        public void IMarkerLink_MoveMarker(int marker, double x, string xText, double y, string yText)
        {
            CMarkers[marker].Text = xText + " " + yText;
            Invalidate();
        }
        #endregion

        #region Layout and painting
        protected override void OnResize(EventArgs e)
        {
            UpdateGridRectangle();
            base.OnResize(e);
        }

        private void UpdateGridRectangle()
        {
            Perimeter p = CAnnotation.TextPerimeter;
            int left = (int)p.Left, top = (int)p.Top;
            CGrid.ClientRectangle = new Rectangle(0, 0, Width, Height);
            CGrid.GridRectangle = new Rectangle(left, top,
                Math.Max(0, Width - left - (int)p.Right), Math.Max(0, Height - top - (int)p.Bottom));
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle grid = CGrid.GridRectangle;
            g.Clear(BackColor);
            using (Brush back = new SolidBrush(CGrid.BackColor))
            {
                g.FillRectangle(back, grid);
            }
            if (CGrid.Visible)
            {
                DrawGrid(g, grid);
            }
            OnDrawAfterBackground(new DrawTraceEventArgs(g, Font, Font, false, 0));

            int count = CData.Count;
            int[] order = CDraw.Order;
            for (int k = 0; k < count; k++)
            {
                int i = (order != null && order.Length == count) ? order[k] : k;
                OnDrawBeforeDataTrace(new DrawTraceEventArgs(g, Font, Font, false, i));
                if (CDraw.Visible)
                {
                    DrawTrace(g, grid, CData[i], i);
                }
                OnDrawAfterDataTrace(new DrawTraceEventArgs(g, Font, Font, false, i));
            }
            OnDrawAfterData(new DrawTraceEventArgs(g, Font, Font, false, 0));
            if (CMarkers.IsCustom)
            {
                OnDrawCustomMarker(new DrawTraceEventArgs(g, Font, Font, false, 0));
            }
            base.OnPaint(e);
        }

        private void DrawGrid(Graphics g, Rectangle grid)
        {
            using (Pen pen = new Pen(CGrid.Color, CGrid.LineWidth))
            using (Pen border = new Pen(CGrid.BorderColor, CGrid.BorderLineWidth))
            {
                for (int i = 1; i < CGrid.XTicks; i++)
                {
                    pen.DashStyle = CGrid.XLineType == GridDrawType.DottedLine ? DashStyle.Dot : DashStyle.Solid;
                    int x = grid.Left + grid.Width * i / CGrid.XTicks;
                    g.DrawLine(pen, x, grid.Top, x, grid.Bottom);
                }
                for (int i = 1; i < CGrid.YTicks; i++)
                {
                    pen.DashStyle = CGrid.YLineType == GridDrawType.DottedLine ? DashStyle.Dot : DashStyle.Solid;
                    int y = grid.Top + grid.Height * i / CGrid.YTicks;
                    g.DrawLine(pen, grid.Left, y, grid.Right, y);
                }
                g.DrawRectangle(border, grid);
            }
        }

        private void DrawTrace(Graphics g, Rectangle grid, Trace trace, int index)
        {
            Color[] colors = CDraw.Color;
            if (trace.Count < 2 || colors == null || index >= colors.Length)
            {
                return;
            }
            double xSpan = CScale.XDataMax - CScale.XDataMin;
            double ySpan = CScale.YMax - CScale.YMin;
            if (xSpan == 0 || ySpan == 0)
            {
                return;
            }
            PointF[] points = new PointF[trace.Count];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointF(
                    (float)(grid.Left + (trace.XAt(i) - CScale.XDataMin) / xSpan * grid.Width),
                    (float)(grid.Bottom - (trace.YAt(i) - CScale.YMin) / ySpan * grid.Height));
            }
            float[] widths = CDraw.LineWidth;
            float width = (widths != null && index < widths.Length) ? widths[index] : DrawLineWidth;
            GraphicsState state = g.Save();
            g.IntersectClip(grid);
            using (Pen pen = new Pen(colors[index], width))
            {
                g.DrawLines(pen, points);
            }
            g.Restore(state);
        }
        #endregion
    }
}
