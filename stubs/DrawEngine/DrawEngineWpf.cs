// Stand-in for the WPF draw engine (Agilent.SA.Graph.DrawEngine.Wpf). WPF does not run here, so this
// is only the surface that the library's WPF path compiles against: the same type names and
// members as the WinForms stand-in, as plain classes. DrawEngineCtl derives from no WPF class (Mono
// cannot load a class whose fields are WPF types) and itself declares the WPF members that
// GTCDrawEngineWpf and the adapter use; WPF-typed values are held in object fields. Every enum
// repeats the WinForms numbering, because the wrappers convert by number.
using System;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MediaColor = System.Windows.Media.Color;

namespace Agilent.SA.Graph.DrawEngine.Wpf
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
        public Graphics Graphics { get; set; }
        public Font Font { get; set; }
        public Font ScaleFont { get; set; }
        public bool Printing { get; set; }
        public int Index { get; set; }
    }

    public class Trace
    {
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
        public int Count { get; private set; }
        public double[] DataAsSet { get; private set; }
        public bool IsComplex { get; private set; }
        public bool IsX { get; private set; }
        public void Clear() { Count = 0; }
        public void DataSet(Array arrData, bool bComplex, bool bX, int nCnt, int nOffset) { Count = nCnt; }
        public void DataXYSet(Array arrX, Array arrYReal, Array arrYImag, int nCnt, int nOffset) { Count = nCnt; }
        public void DataXScrollSet(Array arrData, bool bComplex, bool bX, int nCnt, bool bScroll) { Count = nCnt; }
    }

    public class Data
    {
        private readonly System.Collections.Generic.List<Trace> m_traces = new System.Collections.Generic.List<Trace>();
        public Trace this[int index]
        {
            get
            {
                while (m_traces.Count <= index) m_traces.Add(new Trace());
                return m_traces[index];
            }
        }
        public int Count { get; set; }
        public bool IsDrawOnDataSet { get; set; }
        public double XFirst { get; set; }
        public double XDelta { get; set; }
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
        public void Clear() { m_traces.Clear(); }
        public void DataSet(Array arrData, bool bComplex, bool bX, int nCnt, int nOffset) { this[0].DataSet(arrData, bComplex, bX, nCnt, nOffset); }
        public void DataXYSet(double[] arrX, Array arrYReal, Array arrYImag, int nCnt, int nOffset) { this[0].DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset); }
    }

    public class Draw
    {
        public MediaColor[] AltColor { get; set; }
        public MediaColor[] BarColors { get; set; }
        public MediaColor[] Color { get; set; }
        public MediaColor[] SegColors { get; set; }
        public MediaColor[] SymColors { get; set; }
        public MediaColor[] MgnColor { get; set; }
        public GraphDrawType[] GraphType { get; set; }
        public LineType[] LineTypes { get; set; }
        public SymbolDrawType[] SymTypes { get; set; }
        public DrawLimitType DrawLimit { get; set; }
        public int[] Order { get; set; }
        public MediaColor AvgColor { get; set; }
        public MediaColor SymColor { get; set; }
        public float AvgLineWidth { get; set; }
        public float SymPilotSize { get; set; }
        public float SymStateSize { get; set; }
        public BarDrawType BarType { get; set; }
        public bool IsMinMaxConnect { get; set; }
        public bool IsOnlySymbols { get; set; }
        public bool Visible { get; set; }
        public float[] LineWidth { get; set; }
        public int ShapeSize { get; set; }
        public StateType SymPilotShape { get; set; }
        public StateType SymStateShape { get; set; }
        public SymbolDrawType SymType { get; set; }
    }

    public class Grid
    {
        public MediaColor BackColor { get; set; }
        public MediaColor BorderColor { get; set; }
        public MediaColor Color { get; set; }
        public float BorderLineWidth { get; set; }
        public float LineWidth { get; set; }
        public Rect ClientRectangle { get; set; }
        public Rect GridRectangle { get; set; }
        public Perimeter DataPerimeter { get; set; }
        public bool Visible { get; set; }
        public GridDrawType XLineType { get; set; }
        public GridDrawType YLineType { get; set; }
        public double XMaxDecades { get; set; }
        public short XTicks { get; set; }
        public short YTicks { get; set; }
    }

    public class Annotation
    {
        public bool XVisible { get; set; }
        public bool YVisible { get; set; }
        public MediaColor Color { get; set; }
        public bool IsLinesTopAuto { get; set; }
        public Perimeter TextPerimeter { get; set; }
    }

    public class Map
    {
        public MapType Appearance { get; set; }
        public MediaColor[] Colors { get; set; } = new MediaColor[0];
        public MediaColor[] UserColors { get; set; } = new MediaColor[0];
        public int FirstScan { get; set; }
        public int LastScan { get; set; }
        public int MaxScans { get; set; }
        public bool IsFirstScanFixed { get; set; }
        public bool IsHeightFixed { get; set; }
        public MapColorType ColorType { get; set; }
        public bool IsSumContinuous { get; set; }
        public bool IsSumScaleAuto { get; set; }
        public short SumDataBytes { get; set; }
        public int SumScaleMax { get; set; }
        public int SumScaleMin { get; set; }
        public double Threshold { get; set; }
        public void Clear() { FirstScan = LastScan = 0; }
    }

    public class Marker
    {
        public MediaColor Color { get; set; }
        public bool IsOnDataPoint { get; set; }
        public bool Visible { get; set; }
        public MkrShapeType Shape { get; set; }
        public string Text { get; set; }
        public int Trace { get; set; }
    }

    public class Markers
    {
        public int Count { get; set; }
        public bool IsCustom { get; set; }
        public int Active { get; set; }
        public MediaColor Color { get; set; }
        public MediaColor CrossHairColor { get; set; }
        public bool IsAnnotVisible { get; set; }
        public bool IsBarConsolidate { get; set; }
        public bool IsKeyEnable { get; set; }
        public bool IsMouseEnable { get; set; }
        public float LineWidth { get; set; }
    }

    public class Scale
    {
        public double XAxisMax { get; set; }
        public double XAxisMin { get; set; }
        public XCoordType XCoordinate { get; set; }
        public XAxisType XStyle { get; set; }
        public YAxisType YStyle { get; set; }
        public double XDataMax { get; set; }
        public double XDataMin { get; set; }
        public double YMax { get; set; }
        public double YMin { get; set; }
        public double InputImpedance { get; set; }
        public double YScaleFactor { get; set; }
        public bool IsAvgCalc { get; set; }
        public ScaleLimitType LimitData { get; set; }
        public BaseType YBaseStyle { get; set; }
        public YCoordType YCoordinate { get; set; }
        public PeakType YPeakStyle { get; set; }
    }

    public class DrawEngineCtl
    {
        private object m_background, m_foreground, m_fontFamily, m_margin, m_visibility;
        private Delegate m_mouseDown, m_dragEnter, m_dragOver, m_drop, m_sizeChanged;

        public Data CData { get; } = new Data();
        public Draw CDraw { get; } = new Draw();
        public Grid CGrid { get; } = new Grid();
        public Map CMap { get; } = new Map();
        public Markers CMarkers { get; } = new Markers();
        public Scale CScale { get; } = new Scale();
        public Annotation CAnnotation { get; } = new Annotation();
        public IDataScan DataScan { get; set; }
        public string Title { get; set; }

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
        public MediaColor AnnXColor { get; set; }
        public MediaColor AnnYColor { get; set; }
        public NumberType AnnXNumberType { get; set; }
        public NumberType AnnYNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnYVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public bool AnnIsLinesTopAuto { get; set; }
        public BorderType BorderStyle { get; set; }
        public string[] DataAsStrings { get; set; }
        public int DataCount { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public MediaColor DrawAltColor { get; set; }
        public MediaColor DrawColor { get; set; }
        public MediaColor DrawSymColor { get; set; }
        public BarDrawType DrawBarType { get; set; }
        public GraphDrawType DrawGraphType { get; set; }
        public DrawLimitType DrawLimit { get; set; }
        public float DrawLineWidth { get; set; }
        public int DrawMutex { get { return 0; } }
        public PointDrawType DrawPointType { get; set; }
        public int DrawShapeSize { get; set; }
        public ShapeDrawType DrawShapeType { get; set; }
        public StateType DrawSymPilotShape { get; set; }
        public StateType DrawSymStateShape { get; set; }
        public float DrawSymPilotSize { get; set; }
        public float DrawSymStateSize { get; set; }
        public SymbolDrawType DrawSymType { get; set; }
        public MediaColor GridBackColor { get; set; }
        public MediaColor GridBorderColor { get; set; }
        public MediaColor GridColor { get; set; }
        public float GridBorderLineWidth { get; set; }
        public float GridLineWidth { get; set; }
        public BorderType GridBorderStyle { get; set; }
        public string[] GridText { get; set; }
        public bool GridVisible { get; set; }
        public GridDrawType GridXLineType { get; set; }
        public GridDrawType GridYLineType { get; set; }
        public double GridXMaxDecades { get; set; }
        public short GridXTicks { get; set; }
        public short GridYTicks { get; set; }
        public bool IsChanged { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public bool IsRefreshOnChanged { get; set; }
        public bool IsTopWindowVisible { get { return Visibility == Visibility.Visible; } }
        public bool ITraceAbove_IsTopWindowVisible { get { return Visibility == Visibility.Visible; } }
        public MediaColor MkrColor { get; set; }
        public int MkrsCount { get; set; }
        public MkrShapeType MkrShape { get; set; }
        public float MkrsLineWidth { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsCustom { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public bool MkrVisible { get; set; }
        public ReflectToObjectsType ReflectToObjects { get; set; }
        public XCoordType SclXCoordinate { get; set; }
        public XAxisType SclXStyle { get; set; }
        public YCoordType SclYCoordinate { get; set; }
        public YAxisType SclYStyle { get; set; }
        public double SclXDataMax { get; set; }
        public double SclXDataMin { get; set; }
        public double SclYMax { get; set; }
        public double SclYMin { get; set; }
        #endregion

        #region The WPF control members that the library uses
        public Brush Background { get { return (Brush)m_background; } set { m_background = value; } }
        public Brush Foreground { get { return (Brush)m_foreground; } set { m_foreground = value; } }
        public FontFamily FontFamily { get { return (FontFamily)m_fontFamily; } set { m_fontFamily = value; } }
        public System.Windows.Thickness Margin { get { return m_margin == null ? new System.Windows.Thickness() : (System.Windows.Thickness)m_margin; } set { m_margin = value; } }
        public Visibility Visibility { get { return m_visibility == null ? Visibility.Visible : (Visibility)m_visibility; } set { m_visibility = value; } }
        public double FontSize { get; set; }
        public int TabIndex { get; set; }
        public double MaxWidth { get; set; }
        public double MaxHeight { get; set; }
        /// <summary>
        /// In WPF, ActualWidth and ActualHeight are read-only and set by layout. In this stub they
        /// are plain properties that stay 0 until assigned.
        /// </summary>
        public double ActualWidth { get; set; }
        public double ActualHeight { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// In WPF, IsLoaded is read-only and becomes true once the element is loaded into an
        /// element tree. Here it stays false unless assigned.
        /// </summary>
        public bool IsLoaded { get; set; }
        public string Name { get; set; }
        public bool AllowDrop { get; set; }
        /// <summary>
        /// WPF's DispatcherObject.Dispatcher returns the dispatcher of the thread that created the
        /// object. This stub returns Dispatcher.CurrentDispatcher, the dispatcher of whichever
        /// thread reads the property, created for that thread if it has none.
        /// </summary>
        public Dispatcher Dispatcher { get { return Dispatcher.CurrentDispatcher; } }
        /// <summary>
        /// This body is empty in the stub. In WPF, UIElement.InvalidateVisual marks the rendering
        /// invalid and schedules a new layout and render pass. As a result, every Refresh and
        /// marker method below that calls it redraws nothing here.
        /// </summary>
        public void InvalidateVisual() { }
        /// <summary>
        /// This body is empty in the stub. In WPF, UpdateLayout runs a layout pass at once, which
        /// updates sizes such as ActualWidth.
        /// </summary>
        public void UpdateLayout() { }
        public void ITraceAbove_Refresh(RefreshType type) { InvalidateVisual(); }
        public void Refresh(RefreshType type) { InvalidateVisual(); }
        public void RefreshIfChanged() { InvalidateVisual(); }
        public void ScrollRefresh() { InvalidateVisual(); }
        public void ITraceAbove_InvalidateControl() { InvalidateVisual(); }
        public void ITraceAbove_RefreshMoveMarker() { InvalidateVisual(); }
        public void ITraceBelow_RefreshMoveMarker() { InvalidateVisual(); }
        public void IMarkerLink_MoveMarker(int marker, double x, string xText, double y, string yText) { InvalidateVisual(); }

        /// <summary>
        /// These five events store the added handlers but never invoke them in this stub. WPF
        /// raises MouseDown, DragEnter, DragOver, Drop and SizeChanged from input and layout.
        /// </summary>
        public event MouseButtonEventHandler MouseDown { add { m_mouseDown = Delegate.Combine(m_mouseDown, value); } remove { m_mouseDown = Delegate.Remove(m_mouseDown, value); } }
        public event DragEventHandler DragEnter { add { m_dragEnter = Delegate.Combine(m_dragEnter, value); } remove { m_dragEnter = Delegate.Remove(m_dragEnter, value); } }
        public event DragEventHandler DragOver { add { m_dragOver = Delegate.Combine(m_dragOver, value); } remove { m_dragOver = Delegate.Remove(m_dragOver, value); } }
        public event DragEventHandler Drop { add { m_drop = Delegate.Combine(m_drop, value); } remove { m_drop = Delegate.Remove(m_drop, value); } }
        public event SizeChangedEventHandler SizeChanged { add { m_sizeChanged = Delegate.Combine(m_sizeChanged, value); } remove { m_sizeChanged = Delegate.Remove(m_sizeChanged, value); } }

        /// <summary>
        /// Nothing in this stub calls this method. WPF calls OnRenderSizeChanged after layout
        /// changes an element's rendered size.
        /// </summary>
        protected virtual void OnRenderSizeChanged(SizeChangedInfo sizeInfo) { }
        protected virtual void Dispose(bool disposing) { }
        public void Dispose() { Dispose(true); }

        /// <summary>This stand-in is no WPF element: WPF does not run here.</summary>
        public static explicit operator FrameworkElement(DrawEngineCtl control)
        {
            throw new NotSupportedException("The WPF draw engine does not run here.");
        }
        #endregion
    }
}
