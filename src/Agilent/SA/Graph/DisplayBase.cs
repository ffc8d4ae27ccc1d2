/*
 * Draws a graph control of traces, markers, display lines and text annotation on top of a
 * draw-engine adapter that can be backed by a WinForms or a WPF engine. Initialize builds the
 * shared coordinate map, the graticule, the annotation texts, the trace and marker containers and
 * every display line, then wires mouse and drag handlers. The base engine then calls back in a
 * fixed order: after the background (graticule and annotation), before and after each trace, after
 * the data (display lines and indicators), and for custom markers (clipped marker drawing, then
 * readout text). Axis setters write ranges into the shared coordinate map and raise DirtyFlag,
 * which RefreshPaint consumes under a lock. Refresh requests go through SafeBeginInvoke, and they
 * are dropped once Dispose has set the shutdown flag. Mouse-down on the selected marker starts a
 * drag whose drag-over events move that marker along the trace.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.BaseColor;
using Xsa.Presentation.DrawEngineBase;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
using ReflectToObjectsType = Agilent.SA.Graph.DrawEngine.ReflectToObjectsType;
using DrawLimitType = Agilent.SA.Graph.DrawEngine.DrawLimitType;
using DrawTraceEventArgs = Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs;
using BaseRefreshType = Xsa.Presentation.DrawEngineBase.RefreshType;
using Rectangle = System.Drawing.Rectangle;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Every constructor ends in Initialize. The WinForms constructors create their own engine and
    /// pass true to the base, while the WPF constructors take an engine from the caller and pass
    /// false.
    /// </summary>
    public class DisplayBase : GTCDrawEngineAdapter
    {

        #region delegate

        public delegate void RefreshDelegate(RefreshType rType);

        public delegate void UpdateDelegate();

        #endregion

        #region private_members

        /// <summary>
        /// Designer container created in InitializeComponent and disposed in Dispose when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Coordinate map shared with the graticule and exposed through Coordinate. The axis
        /// setters write their ranges into it, and every draw call maps positions through it.
        /// </summary>
        private CoordMap m_transform;
        private GraticuleDisplay m_graticule;
        /// <summary>
        /// Y unit converter handed at start-up to the coordinate map, the graticule and the marker
        /// readout.
        /// </summary>
        private UnitConversion m_yunits;
        /// <summary>
        /// Effective annotation state read by every draw call. It is held false while
        /// ShowGraphMarginAnnotation is off (see the AnnotationOn setter).
        /// </summary>
        private bool m_annotationOn;

        protected SimpleTextDisplay m_title;

        private YDisplay m_yRef;
        private TextDisplay m_yCenterLabel;
        private TextDisplay m_xLeft;
        private TextDisplay m_xRight;
        /// <summary>
        /// Annotation texts in insertion order. Initialize adds five, and the YRef, YCenter,
        /// XLeftText and XRightText setters swap their entry by remove-then-add, so a replaced
        /// entry moves to the end of the list.
        /// </summary>
        protected ArrayList m_annotList;

        /// <summary>
        /// Set by the axis setters, then cleared by RefreshPaint just before it redraws; Dispose
        /// also clears it.
        /// </summary>
        private bool m_dirty;

        private TraceDisplay m_traceDisplay;
        private MarkerDisplay m_markerDisplay;
        private MarkerResults m_markerResults;

        /// <summary>
        /// Horizontal display lines drawn on every paint, with no state flags; Initialize creates
        /// two.
        /// </summary>
        private DisplayLine[] m_horzDL;

        private NdBDisplay m_ndbDisplay;

        private bool m_isCustomerMarker;

        protected Font m_annotTitleFont;
        protected Font m_annotValueFont;

        private RefPositionArrow m_refPosSymbols;
        /// <summary>
        /// Set only by Dispose. Afterwards Refresh and RefreshPaint return without requesting a
        /// redraw.
        /// </summary>
        private bool m_shutdown = false;
        private ColorThemes m_colorThemes;
        /// <summary>
        /// Mode handed to IndexFromPointPos when a drag moves the selected marker; it defaults to
        /// Delta.
        /// </summary>
        private MkrDragMode m_dragMode = MkrDragMode.Delta;

        private SimpleTextDisplay m_dirtyMarker;
        private Font m_dirtyMarkerFont;

        private TraceIndicator m_indicator;

        private DisplayLine[] m_extraDispHorzDL;
        /// <summary>
        /// Each state array runs parallel to its line array, and a line is drawn only when the flag
        /// at the same index is true.
        /// </summary>
        private bool[] m_extraDispHorzDLState;

        private DisplayLine[] m_extraDispVertDL;
        private bool[] m_extraDispVertDLState;

        private DisplayLine[] m_extraDispVertZeroSpanDL;
        private bool[] m_extraDispVertZeroSpanDLState;

        private DisplayLine m_pnoiseHorzDL;
        private DisplayLine m_pnoiseVertDL;
        /// <summary>
        /// Holds two flags, horizontal at index 0 and vertical at index 1. Both pnoise lines are
        /// drawn only when both flags are true.
        /// </summary>
        private bool[] m_pnoiseHorzVertState;

        // MultiDisplays related
        private DisplayLine[] m_extraDispVertDLForMainCH;
        /// <summary>
        /// The main-channel lines hold two lines per channel while this state array holds one flag
        /// per channel. OnDrawAfterData draws every main-channel line without reading these flags.
        /// </summary>
        private bool[] m_extraDispVertDLForMainCHState;

        private DisplayLine[] m_extraDispVertDLForSubCH;
        /// <summary>
        /// The sub-channel lines hold four lines per channel with one flag per channel; these are
        /// also drawn without reading the flags.
        /// </summary>
        private bool[] m_extraDispVertDLForSubCHState;

        /// <summary>
        /// Line flags of the selected marker, saved when a drag starts and written back on drop,
        /// because OnDragOver forces the lines on while dragging.
        /// </summary>
        private bool m_vline;
        private bool m_hline;

        /// <summary>
        /// While false, AnnotationOn can only store false.
        /// </summary>
        private bool m_ShowGraphMarginAnnotation = true;

        #endregion

        #region CTR

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayBase(int numTraces)
            : base(new GTCDrawEngineWinform(), true)
        {
            Initialize(numTraces);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayBase()
            : base(new GTCDrawEngineWinform(), true)
        {
            // Constructors without a trace count use 18 traces.
            Initialize(18);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayBase(int numTraces, GTCDrawEngineWpf wpfEngine)
            : base(wpfEngine, false)
        {
            Initialize(numTraces);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayBase(GTCDrawEngineWpf wpfEngine)
            : base(wpfEngine, false)
        {
            // WPF variant with the default count of 18 traces; the engine comes from the caller.
            Initialize(18);
        }

        /// <summary>
        /// Order matters here: the coordinate map needs m_yunits, the graticule needs the
        /// coordinate map, and the marker readout needs the marker display and YRef. ConnectEvents
        /// runs last, once every member exists.
        /// </summary>
        private void Initialize(int numTraces)
        {
            InitializeComponent();

            AutoDecimationOn = false;
            // Converts between two same-named enum types in different namespaces by their
            // underlying numeric value, so the two enums must keep matching values.
            ReflectToObjects = (Xsa.Presentation.DrawEngineBase.ReflectToObjectsType)ReflectToObjectsType.MainShared;
            DirtyFlag = false;

            BackColor = System.Drawing.Color.Black;
            // User paint, double buffering and painting only in WM_PAINT together stop the
            // background from being erased as a separate step before each paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);

            // The engine's own X and Y annotation is hidden; this class draws axis text through
            // the graticule and its text displays instead.
            CAnnotation.XVisible = false;
            CAnnotation.YVisible = false;
            m_annotationOn = true;

            m_yunits = new UnitConversion();
            // Starting ranges for the coordinate map, used until a caller sets the axes.
            m_transform = new CoordMap(1e6, 1e7, 0, -120, CScale, m_yunits, CGrid);
            // The graticule is sized to the control's current Width and Height; OnResize and the
            // AnnotationOn setter keep that size up to date.
            m_graticule = new GraticuleDisplay(Width, Height, true, m_transform, CGrid, CAnnotation, m_yunits);

            m_title = new SimpleTextDisplay("", 0, 0, 0, 30);
            m_yRef = new YDisplay("YRef", 0, 20, 0, 30);
            m_yRef.UnitType = YUnitType.Dbm;
            m_yCenterLabel = new TextDisplay("YCenter", "", 120, 35, 0, 30);
            m_xLeft = new TextDisplay("", "");
            m_xRight = new TextDisplay("", "");

            CData.IsDrawOnDataSet = false;
            // Created only when absent, so a trace display that already exists keeps its count.
            if (m_traceDisplay == null)
            {
                m_traceDisplay = new TraceDisplay(numTraces, this);
            }

            if (m_markerDisplay == null)
            {
                m_markerDisplay = new MarkerDisplay(12);
                // The NdB display is sized from Markers.Count, so it starts with the same count
                // (12) as the marker display it sits beside.
                m_ndbDisplay = new NdBDisplay(Markers.Count);
            }
            // The marker readout is built only after both the marker display and YRef exist,
            // because it takes both.
            m_markerResults = new MarkerResults(YUnitConversion, m_markerDisplay, YRef);
            // AllowDrop makes this control the drop target for the marker drag it starts itself in
            // OnMouseDown.
            AllowDrop = true;
            MouseDown += OnMouseDown;
            DragEnter += OnDragEnter;
            DragOver += OnDragOver;
            DragDrop += OnDragDrop;

            CMarkers.IsCustom = true;

            CDraw.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)DrawLimitType.LabelsDlines;

            // Creates the two fixed horizontal lines, then NumExtraDisplayLines() lines in each
            // extra group, then the channel lines for 4 main and 3 sub channels.
            InitDisplayLines(2);

            // NumExtraDisplayLines is virtual and is called during construction, so an override
            // runs before the derived constructor body and must not depend on fields that body
            // sets.
            InitExtraDisplayLines(NumExtraDisplayLines());

            InitExtraCHDisplayLines(4, 3);

            m_annotTitleFont = PenBrushFontFactory.GetFont("Arial", 10, System.Drawing.FontStyle.Bold);
            m_annotValueFont = PenBrushFontFactory.GetFont("Arial", 10);

            this.IsRefreshOnChanged = true;

            // The order of the five texts in this list is the order UpdateColors walks them.
            m_annotList = new ArrayList();
            m_annotList.Add(m_title);
            m_annotList.Add(m_yRef);
            m_annotList.Add(m_yCenterLabel);
            m_annotList.Add(m_xLeft);
            m_annotList.Add(m_xRight);

            m_refPosSymbols = new RefPositionArrow();
            m_indicator = new TraceIndicator();

            m_colorThemes = new ColorThemes(this);

            // The dirty marker text is created hidden.
            m_dirtyMarker = new SimpleTextDisplay("*", 0, 0, 0, 0);
            m_dirtyMarker.Visible = false;

            // Initial indicator colour taken from the theme; UpdateColors overwrites it later.
            m_indicator.SymbolColor = m_colorThemes.SelectColor;

            ConnectEvents();
        }
        #endregion
        // End CTR

        #region public_method
        /// <summary>
        /// Update the display onto screen
        /// </summary>
        public void Refresh(BaseRefreshType rtype)
        {
            // Once Dispose has set m_shutdown, the refresh request is dropped.
            if (m_shutdown)
            {
                return;
            }


            // Nothing happens before the control is loaded. After that, the base refresh is
            // wrapped in a delegate and handed to SafeBeginInvoke.
            if (IsControlLoaded())
            {
                SafeBeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        // Only a NullReferenceException from the base refresh is caught and
                        // discarded; any other exception leaves the delegate.
                        base.Refresh(rtype);
                    }
                    catch (NullReferenceException)
                    {
                    }
                }));
            }
        }
        #endregion

        #region public_property
        public RefPositionArrow RefPosSymbols
        {
            get
            {
                // Returns the live arrow object, not a copy.
                return m_refPosSymbols;
            }
        }
        public ArrayList TextDisplayList
        {
            get
            {
                // Returns the live list, not a copy, so changes made through it alter what
                // UpdateColors recolours.
                return m_annotList;
            }
        }
        #endregion

        #region private/protected_method
        
        /// <summary>
        /// Scans markers in index order and selects the first marker that is not Off, whose symbol
        /// contains the point and that is not already selected. It returns true only when the
        /// selection changed. Marker numbers are 1-based, so index i is marker i+1. Example:
        /// markers 2 and 5 overlap the point and marker 2 is selected, so the loop passes marker 2
        /// and selects marker 5.
        /// </summary>
        private bool AnotherMarkerSelected(Point mPosition)
        {
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers.Items[i].WithinSymbol(mPosition, Coordinate)
                && Markers.Items[i].Mode != MarkerMode.Off)
                {
                    if (Markers.SelectedMarkerNum != (i + 1))
                    {
                        Markers.SelectedMarkerNum = i + 1;
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Forwards to the MouseEventArgs overload only when the args really are mouse args; other
        /// args are ignored.
        /// </summary>
        protected virtual void OnMouseDown(Object sender, System.EventArgs e)
        {
            if (e is MouseEventArgs)
                OnMouseDown(sender, e as MouseEventArgs);
        }
        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnMouseDown(Object sender, MouseEventArgs e)
        {
            // Left single and double clicks are reported to the container-form service with the
            // parent control, and only when that service is a presentation form. The marker
            // handling below runs for every button.
            IFormsPresentation cf = InstrumentServiceProvider.GetService<IContainerForm>() as IFormsPresentation;
            if (cf != null && e.Button == MouseButtons.Left)
            {
                if (e.Clicks == 1)
                {
                    cf.ControlClicked(Parent, e);
                }
                else if (e.Clicks == 2)
                {
                    cf.ControlDoubleClicked(Parent, e);
                }
            }


            Point mousePosition = new Point(e.X, e.Y);

            // A press on the selected marker's own symbol starts a drag unless that marker is
            // Fixed. Otherwise a press on another marker's symbol changes the selection and raises
            // SelectMarkerNumChanged with null args.
            if (SelectedMarkerData.WithinSymbol(mousePosition, Coordinate)
                && SelectedMarkerData.Mode != MarkerMode.Fixed)
            {
                // Saved before OnDragOver forces the vertical line (and the horizontal line in
                // polar scale) on, so OnDragDrop can put them back.
                m_hline = SelectedMarkerData.DrawHLine;
                m_vline = SelectedMarkerData.DrawVLine;

                // Control.DoDragDrop runs a modal loop and returns only when the drag ends.
                // Meanwhile OnDragEnter and OnDragDrop act only when the data object offers the
                // Bitmap format.
                DoDragDrop(SelectedMarkerData.Symbol, DragDropEffects.Copy);
            }
            else if (AnotherMarkerSelected(mousePosition))
            {
                if (this.SelectMarkerNumChanged != null)
                {
                    this.SelectMarkerNumChanged(this, null);
                }
            }
        }
        protected virtual void OnDragEnter(Object sender, System.EventArgs e)
        {
            // Forwards to the DragEventArgs overload only when the args are drag args.
            if (e is DragEventArgs)
                OnDragEnter(sender, e as DragEventArgs);
        }
        protected virtual void OnDragEnter(Object sender, DragEventArgs e)
        {
            // Sets the Copy effect only for Bitmap data when the source's allowed effect is
            // exactly Copy; in every other case the effect is left unchanged.
            if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                if (e.AllowedEffect == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }
        protected virtual void OnDragOver(Object sender, System.EventArgs e)
        {
            // Forwards to the DragEventArgs overload only when the args are drag args.
            if (e is DragEventArgs)
                OnDragOver(sender, e as DragEventArgs);
        }
        protected virtual void OnDragOver(Object sender, DragEventArgs e)
        {
            // Drag coordinates arrive in screen space and are converted to client space before
            // they are mapped to a trace index.
            Point relPt = PointToClient(new Point(e.X, e.Y));

            // Each drag-over moves the selected marker to the index under the pointer, using
            // DragMode. It then forces the marker's vertical line on, and its horizontal line too
            // in polar scale, redraws partial data and raises SelectMarkerXChanged with null args.
            SelectedMarkerData.XIndex = SelectedMarkerData.IndexFromPointPos(relPt, Coordinate, DragMode);
            SelectedMarkerData.DrawVLine = true;
            if (Coordinate.XScale == ScaleType.Polar)
            {
                SelectedMarkerData.DrawHLine = true;
            }
            Refresh((BaseRefreshType)RefreshType.PartialData);

            if (this.SelectMarkerXChanged != null)
            {
                this.SelectMarkerXChanged(this, null);
            }
        }
        protected virtual void OnDragDrop(Object sender, System.EventArgs e) 
        {
            // Forwards to the DragEventArgs overload only when the args are drag args.
            if (e is DragEventArgs)
                OnDragDrop(sender, e as DragEventArgs);
        }
        protected virtual void OnDragDrop(Object sender, DragEventArgs e)
        {
            // Writes back the line flags saved when the drag started, so lines that were forced on
            // only for the drag are hidden again.
            if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                SelectedMarkerData.DrawVLine = m_vline;
                SelectedMarkerData.DrawHLine = m_hline;
                Refresh((BaseRefreshType)RefreshType.PartialData);
            }
        }

        #endregion
        // End

        #region public_properties

        [Category("DisplayBase Properties"),
            Description("Specifies max. num of traces"),
            DefaultValue(6)]
        public int NumOfTraces
        {
            get
            {
                // Reports 0 while no trace display exists.
                if (m_traceDisplay != null)
                    return m_traceDisplay.Count;
                else
                    return 0;
            }
            set
            {
                // Negative counts are ignored. An unchanged count skips the assignment, and the
                // trace display is created here if it is missing.
                if (value < 0)
                    return;

                if (m_traceDisplay == null)
                {
                    m_traceDisplay = new TraceDisplay(value, this);
                }
                else
                {
                    if (m_traceDisplay.Count != value)
                        m_traceDisplay.Count = value;
                }
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Size of each extra display-line group, 2 here, read once during construction. Derived
        /// classes can override it.
        /// </summary>
        protected virtual int NumExtraDisplayLines()
        {
            return 2;
        }

        /// <summary>
        /// Unlike Refresh, this reads Visible inside the delegate handed to SafeBeginInvoke, so
        /// visibility is checked when the delegate runs. Refresh then goes through SafeBeginInvoke
        /// again.
        /// </summary>
        public void RefreshDisplay(RefreshType eType)
        {
  
            SafeBeginInvoke(new MethodInvoker(() =>
            {
                if (Visible)
                {
                    Refresh((BaseRefreshType)eType);
                }
            }));

        }

    
        /// <summary>
        /// Passed to the marker readout when markers and their text are updated.
        /// </summary>
        public bool IsCustomerMarker
        {
            get
            {
                return m_isCustomerMarker;
            }
            set
            {
                m_isCustomerMarker = value;
            }
        }

        /// <summary>
        /// Marks that the axes changed; RefreshPaint redraws only while it is set.
        /// </summary>
        [Category("DisplayBase Properties"),
        Description("Specifies dirty marker used by the refresh paint"),
        DefaultValue(false)]
        public bool DirtyFlag
        {
            get
            {
                return m_dirty;
            }
            set
            {
                m_dirty = value;
            }
        }

        /// <summary>
        /// Read on every drag-over to map the pointer onto a marker index.
        /// </summary>
        public MkrDragMode DragMode
        {
            get
            {
                return m_dragMode;
            }
            set
            {
                m_dragMode = value;
            }
        }

        /// <summary>
        /// The setter pushes the new value into AnnotationOn only while annotation is currently on.
        /// Example: with annotation on, setting this false turns annotation off; setting it true
        /// again leaves annotation off, because AnnotationOn is now false.
        /// </summary>
        public virtual bool ShowGraphMarginAnnotation
        {
            get
            {
                return m_ShowGraphMarginAnnotation;
            }
            set
            {
                m_ShowGraphMarginAnnotation = value;
                if(this.AnnotationOn)
                {
                    // Called AnnotationOn (to force an immediate UI reflection) if the state is different
                    // See AnnotationOn.set
                    // The following results in AnnotationOn being updated
                    AnnotationOn = m_ShowGraphMarginAnnotation;
                }
            }
        }

        /// <summary>
        /// Locks on the control so that two callers cannot both see the flag set and both redraw.
        /// The flag is cleared before the refresh is requested.
        /// </summary>
        private void RefreshPaint(RefreshType rType)
        {
            lock (this)
            {
                if ((m_shutdown == false) &&
                    (m_dirty == true))
                {
                    m_dirty = false;
                    Refresh((BaseRefreshType)rType);
                }
            }
        }

        #region override
        /// <summary>
        /// Runs after the base background and before the data. It draws the Y annotation and
        /// computes the Y scale, updates the graticule to the current size and annotation state,
        /// draws the Y axis scale, and then draws the text annotation.
        /// </summary>
        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            base.OnDrawAfterBackground(e);
            
            m_graticule.DrawYAnnotationAndCalcYScale(e.Graphics);
            
            m_graticule.UpdateDimension(this.Width, this.Height, AnnotationOn);
            
            m_graticule.DrawYAxisScale(e.Graphics);

            UpdateAnnotation(e.Graphics);
        }

        /// <summary>
        /// Paints on top of the data in this order: reference arrows, the fixed horizontal lines,
        /// enabled extra lines, the pnoise pair, the channel lines and finally the trace indicator.
        /// </summary>
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);
            m_refPosSymbols.Draw(Coordinate, e.Graphics, AnnotationOn);

            for (int i = 0; i < m_horzDL.Length; i++)
            {
                m_horzDL[i].Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }

            for (int i = 0; i < m_extraDispHorzDL.Length; i++)
            {
                if (m_extraDispHorzDLState[i])
                {
                    m_extraDispHorzDL[i].Draw(Coordinate, e.Graphics, AnnotationOn, -1);
                }
            }

            for (int i = 0; i < m_extraDispVertDL.Length; i++)
            {
                if (m_extraDispVertDLState[i])
                {
                    // The last argument is -1 when VertDisplayLinesLabelOnLine is set, the same
                    // value the horizontal lines always pass, and the line's index otherwise.
                    m_extraDispVertDL[i].Draw(Coordinate, e.Graphics, AnnotationOn, VertDisplayLinesLabelOnLine ? -1 : i);
                }
            }

            for (int i = 0; i < m_extraDispVertZeroSpanDL.Length; i++)
            {
                if (m_extraDispVertZeroSpanDLState[i])
                {
                    m_extraDispVertZeroSpanDL[i].Draw(Coordinate, e.Graphics, AnnotationOn, VertDisplayLinesLabelOnLine ? -1 : i);
                }
            }

            // The pnoise pair is drawn only when both flags are set; the vertical line always
            // passes 2 as its last argument.
            if ((m_pnoiseHorzVertState[0] == true) && (m_pnoiseHorzVertState[1] == true))
            {
                m_pnoiseHorzDL.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
                m_pnoiseVertDL.Draw(Coordinate, e.Graphics, AnnotationOn, 2);
            }

            // Main-channel and sub-channel lines are drawn for every entry, whatever their state
            // arrays hold, each passing its own index.
            for (int i = 0; i < m_extraDispVertDLForMainCH.Length; i++)
            {
                m_extraDispVertDLForMainCH[i].Draw(Coordinate, e.Graphics, AnnotationOn, i);
            }

            for (int i = 0; i < m_extraDispVertDLForSubCH.Length; i++)
            {
                m_extraDispVertDLForSubCH[i].Draw(Coordinate, e.Graphics, AnnotationOn, i);
            }

            // The indicator is skipped when the trace count is zero.
            if (this.NumOfTraces > 0)
            {
                m_indicator.Draw(e.Graphics,this.Graticule, this.Traces);
            }
        }

        /// <summary>
        /// Does not call the base; it draws the label of the trace at e.Index before that trace's
        /// data.
        /// </summary>
        protected override void OnDrawBeforeDataTrace(DrawTraceEventArgs e)
        {
            Traces[e.Index].DrawLabel(e.Graphics, AnnotationOn, Width);
        }
        protected override void OnDrawAfterDataTrace(DrawTraceEventArgs e)
        {
            // After the base draws the trace, the view-trace overlay for the same index is drawn
            // on top.
            base.OnDrawAfterDataTrace(e);
            Traces.DrawViewTrace(e.Graphics, AnnotationOn, e.Index);
        }

        protected override void OnDrawCustomMarker(DrawTraceEventArgs e)
        {
            base.OnDrawCustomMarker(e);
            // The marker and NdB drawing is clipped to the graticule area, which is widened by one
            // pixel on the right. The saved clip is put back before both regions are disposed.
            // Marker text is drawn afterwards with the original clip, so readouts can fall outside
            // the grid.
            Region sav = e.Graphics.Clip;

            Rectangle r = new Rectangle(m_graticule.DrawArea.X, m_graticule.DrawArea.Y, m_graticule.DrawArea.Width+1,
                                        m_graticule.DrawArea.Height);
            using (Region region = new Region(r))
            {
                e.Graphics.Clip = region;

                m_markerDisplay.Draw(Coordinate, e.Graphics, AnnotationOn, m_colorThemes);

                m_ndbDisplay.Draw(Coordinate, e.Graphics);

                e.Graphics.Clip = sav;
            }
            sav.Dispose();
            UpdateMarkerText(e.Graphics);
        }

        /// <summary>
        /// The graticule is resized before the base resize handling runs, so any layout or redraw
        /// it triggers uses the new size.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            Graticule.UpdateDimension(this.Width, this.Height, AnnotationOn);

            base.OnResize(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the control releases trace resources; becoming visible does nothing extra
            // here.
            if (!Visible)
            {
                Traces.ReleaseResources();
            }
        }
        #endregion

        #region annotation

        [Category("DisplayBase Properties"),
            Description("Specifies Annotation title font")]
        public Font TitleFont
        {
            get
            {
                return m_annotTitleFont;
            }
            // Only the reference is swapped and no refresh is requested, so a new font shows at
            // the next paint. The same holds for ValueFont.
            set
            {
                m_annotTitleFont = value;
            }
        }

        [Category("DisplayBase Properties"),
            Description("Specifies Annotation value font")]
        public Font ValueFont
        {
            get
            {
                return m_annotValueFont;
            }
            set
            {
                m_annotValueFont = value;
            }
        }


        [Category("DisplayBase Properties"),
            Description("Specifies Unit Conversion")]
        public UnitConversion YUnitConversion
        {
            get
            {
                return m_yunits;
            }
            // The setter replaces only this field; it does not pass the new converter to the
            // coordinate map, the graticule or the marker readout.
            set
            {
                m_yunits = value;
            }
        }

        [Category("DisplayBase Properties"),
            Description("Specifies graticule on or off")]
        public bool GraticuleOn
        {
            get
            {
                return m_graticule.Visible;
            }
            set
            {
                // Repaints only when the graticule's visibility actually changes.
                if (m_graticule.Visible != value)
                {
                    m_graticule.Visible = value;
                    RefreshDisplay(RefreshType.PartialPaint);
                }
            }
        }

        [Category("DisplayBase Properties"),
            Description("The Graticule object")]
        public GraticuleDisplay Graticule
        {
            get
            {
                return m_graticule;
            }
        }

        [Category("DisplayBase Properties"),
            Description("The Coordinate object")]
        public CoordMap Coordinate
        {
            get
            {
                return m_transform;
            }
        }

        [Category("DisplayBase Properties"),
            Description("Indicates whether annotation is on")]
        public override bool AnnotationOn
        {
            get
            {
                return m_annotationOn;
            }
            set
            {
                // Acts only on a real change. With margin annotation hidden, any change stores
                // false, yet the graticule layout is still recomputed and a partial repaint
                // requested. Example: margin off and AnnotationOn set true leaves it false but
                // still repaints.
                if (m_annotationOn != value)
                {
                    if (!m_ShowGraphMarginAnnotation)
                    {
                        // Decouple internal state from immediate UI setting state
                        this.m_annotationOn = false;
                    }

                    else
                    {
                        m_annotationOn = value;
                    }

                    m_graticule.UpdateDimension(this.Width, this.Height, m_annotationOn);
                    Refresh((BaseRefreshType)RefreshType.PartialPaint);
                }
            }
        }

        /// <summary>
        /// Draws the five annotation texts with the current fonts, skipping any that are null. The
        /// X label rectangles are recomputed from the graticule on every paint.
        /// </summary>
        private void UpdateAnnotation(Graphics g)
        {
            if (m_title != null)
            {
                m_title.DrawString(g, m_annotTitleFont, AnnotationOn);
            }

            if (m_yRef != null)
            {
                m_yRef.DrawString(g, m_annotTitleFont, m_annotValueFont, AnnotationOn);
            }

            if (m_yCenterLabel != null)
            {
                m_yCenterLabel.DrawString(g, m_annotTitleFont, m_annotValueFont, AnnotationOn);
            }

            if (m_xLeft != null)
            {
                // The left X label starts at the control's left edge, unless the graticule shows
                // bottom Y annotation; then it starts 4 pixels left of the graticule's X origin.
                int annotationLeft = 0;
                if (Graticule.ShowYBottomAnnot)
                {
                    annotationLeft = Graticule.Xorig - 4;
                }

                // Both X labels sit 2 pixels below the graticule's bottom and are 30 pixels tall.
                m_xLeft.DrawArea = new Rectangle(annotationLeft, Graticule.Yorig + Graticule.Height + 2, 0, 30);
                m_xLeft.DrawString(g, m_annotTitleFont,
                                    m_annotValueFont, AnnotationOn);
            }
            if (m_xRight != null)
            {
                // The right label fills the last third of the width. Example: Width 900 gives X =
                // 300*2-1 = 599 and width 300 minus GridBorderLineWidth, and it is drawn with
                // DrawStringBack.
                m_xRight.DrawArea = new Rectangle((Width / 3) * 2 - 1, Graticule.Yorig + Graticule.Height + 2,
                    (int)(Width / 3 - GridBorderLineWidth), 30);
                m_xRight.DrawStringBack(g, m_annotTitleFont, m_annotValueFont, AnnotationOn);
            }
        }

        [Category("DisplayBase Properties"), Description("Title of the graph")]
        public string Title
        {
            get
            {
                // The title text is stored as the Name of the title display.
                return m_title.Name;
            }
            set
            {
                m_title.Name = value;
            }
        }

        [Category("DisplayBase Properties"),
        Description("Text Display Object at the top-level corner")]
        public YDisplay YRef
        {
            get
            {
                return m_yRef;
            }
            set
            {
                // The YRef, YCenter, XLeftText and XRightText setters remove the old object and
                // add the new one to the annotation list. A null value is added as a null entry,
                // which UpdateAnnotation and UpdateColors both skip.
                m_annotList.Remove(m_yRef);
                m_yRef = value;
                m_annotList.Add(m_yRef);
            }
        }

        [Category("DisplayBase Properties"),
        Description("Text Display Object at the top-center")]
        public TextDisplay YCenter
        {
            get
            {
                return m_yCenterLabel;
            }
            set
            {
                m_annotList.Remove(m_yCenterLabel);
                m_yCenterLabel = value;
                m_annotList.Add(m_yCenterLabel);
            }
        }

        [Category("DisplayBase Properties"),
                Description("Text Display Object at the bottom left")]
        public TextDisplay XLeftText
        {
            get
            {
                return m_xLeft;
            }

            set
            {
                m_annotList.Remove(m_xLeft);
                m_xLeft = value;
                m_annotList.Add(m_xLeft);
            }

        }

        [
        Category("DisplayBase Properties"),
                Description("Text Display Object at the bottom right")]
        public TextDisplay XRightText
        {
            get
            {
                return m_xRight;
            }

            set
            {
                m_annotList.Remove(m_xRight);
                m_xRight = value;
                m_annotList.Add(m_xRight);
            }

        }
        #endregion

        #region axis

        /// <summary>
        /// The axis backing fields hold the last value set, and their getters return that value
        /// without reading Coordinate. SetUpYRange therefore changes the range without changing
        /// YMin or YRange.
        /// </summary>
        private double _yMin;
        [Category("DisplayBase Properties"),
            Description("min of Y axis")]
        public double YMin
        {
            get { return _yMin; }
            set { _yMin = value;
            // Copies the current vertical range, replaces only its start and keeps its end, so the
            // span changes. Example: 10..50 with YMin = 20 becomes 20..50.
            DoubleRange rg = new DoubleRange(Coordinate.VertDoubleRange.RangeBegin, Coordinate.VertDoubleRange.RangeEnd) ;
                rg.RangeBegin = value;
                Coordinate.VertDoubleRange = rg;
                DirtyFlag = true;
            }
        }

        private double _yRange;
        [Category("DisplayBase Properties"),
            Description("Range of Y axis")]
        public double YRange
        {
            get { return _yRange; }
            set { _yRange = value;
            // Sets end = start + value on the current start. Example: start 20 and YRange 60 give
            // 20..80, so YMin must be set before YRange.
            DoubleRange rg = new DoubleRange(Coordinate.VertDoubleRange.RangeBegin, Coordinate.VertDoubleRange.RangeEnd) ;
                rg.RangeEnd = rg.RangeBegin + value;
                Coordinate.VertDoubleRange = rg;
                DirtyFlag = true;
            }
        }

        private double _xMin;
        [Category("DisplayBase Properties"),
         Description("min of X axis")]
        public double XMin
        {
            get { return _xMin; }
            set { _xMin = value; 
            // Same pattern as YMin on the horizontal range: only the start is replaced.
            DoubleRange rg = new DoubleRange(Coordinate.HorzDoubleRange.RangeBegin, Coordinate.HorzDoubleRange.RangeEnd);
                rg.RangeBegin = value;
                Coordinate.HorzDoubleRange = rg;
                DirtyFlag = true;
            }
        }

        private double _xRange;
        [Category("DisplayBase Properties"),
        Description("range of X axis")]
        public double XRange
        {
            get { return _xRange; }
            set { _xRange = value;
            // The end becomes the current start plus the value, so XMin must be set first.
            DoubleRange rg = new DoubleRange(Coordinate.HorzDoubleRange.RangeBegin, Coordinate.HorzDoubleRange.RangeEnd);
                rg.RangeEnd = rg.RangeBegin + value;
                Coordinate.HorzDoubleRange = rg;
                DirtyFlag = true;
            }
        }

        /// <summary>
        /// XMin is set first so that XRange adds to the new start. Example: xStart 2e6 and xStop
        /// 3e6 give start 2e6, span 1e6 and end 3e6. XRangeChanged is raised afterwards with empty
        /// args.
        /// </summary>
        public virtual void SetUpXRange(double xStart, double xStop)
        {
            XMin = xStart;
            XRange = (xStop - xStart);

            if (this.XRangeChanged != null)
            {
                this.XRangeChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the X range like SetUpXRange but raises no event. It then pushes the horizontal
        /// range and X scale into each listed trace, skipping indices outside the trace array.
        /// </summary>
        public void UpdateXCoordinate(double xStart, double xStop, int[] traceList)
        {
            XMin = xStart;
            XRange = (xStop - xStart);
            foreach (int index in traceList)
            {
                if (index >= 0 && index < Traces.Items.Length)
                {
                    Traces.Items[index].UpdateXCoordinate(Coordinate.HorzDoubleRange, Coordinate.XScale);
                }
            }
        }
        /// <summary>
        /// Sets both ends directly and raises YRangeChanged; the YMin and YRange fields and
        /// DirtyFlag are left as they were.
        /// </summary>
        public virtual void SetUpYRange(double yMin, double yMax)
        {
            Coordinate.VertDoubleRange = new DoubleRange(yMin, yMax);
            if (this.YRangeChanged != null)
            {
                this.YRangeChanged(this, System.EventArgs.Empty);
            }
        }
        #endregion

        #region traces
        [Category("DisplayBase Properties"),
        Description("Selected trace data object")]
        public BasicTrace SelectedTraceData
        {
            get
            {
                // The selected trace number is 1-based, so trace n is Traces[n-1]. Null is
                // returned only when there are no traces.
                if (Traces.Count > 0)
                {
                    return Traces[SelectedTrace - 1];
                }
                else
                {
                    return null;
                }
            }
        }
        [Category("DisplayBase Properties"),
        Description("Selected trace number")]
        public int SelectedTrace
        {
            get
            {
                // Delegates to the trace display, which holds the 1-based selection.
                return m_traceDisplay.SelectedTrace;
            }
            set
            {
                m_traceDisplay.SelectedTrace = value;
            }
        }

        [Category("DisplayBase Properties"),
        Description("Traces object")]
        public TraceDisplay Traces
        {
            get { return m_traceDisplay; }
        }
        #endregion

        #region markers
        [Category("DisplayBase Properties"),
        Description("max. number of markers"),
        DefaultValue(12)]
        public virtual int NumOfMarkers
        {
            get
            {
                // Reports 0 while no marker display exists.
                if (m_markerDisplay != null)
                    return m_markerDisplay.Count;
                else
                    return 0;
            }
            set
            {
                // The marker and NdB displays are created or resized together, so their counts
                // stay equal. Negative values are ignored.
                if (value < 0)
                    return;

                if (m_markerDisplay == null)
                {
                    m_markerDisplay = new MarkerDisplay(value);
                    m_ndbDisplay = new NdBDisplay(value);
                }
                else
                {
                    if (m_markerDisplay.Count != value)
                    {
                        m_markerDisplay.Count = value;
                        m_ndbDisplay.Count = value;
                    }
                }
            }
        }

        [Category("DisplayBase Properties"),
        Description("Selected marker object")]
        public DynamicMarker SelectedMarkerData
        {
            get
            {
                // Marker numbers are 1-based: selected marker 1 maps to Markers[0]. Null is
                // returned when the marker array is empty.
                if (Markers.Items.Length > 0)
                {
                    return Markers[SelectedMarker - 1];
                }
                else
                {
                    return null;
                }
            }
        }

        [Category("DisplayBase Properties"),
        Description("Selected marker's reference marker object")]
        public DynamicMarker RefMarkerData
        {
            get
            {
                // The reference number is 1-based as well. Example: RefNumber 3 returns
                // Markers[2].
                int refMkr = SelectedMarkerData.RefNumber;
                return Markers[refMkr - 1];
            }
        }

        /// <summary>
        /// Thin virtual forwards to the marker readout, so derived displays can replace how delta
        /// and normal readouts are computed.
        /// </summary>
        protected virtual void UpdateDeltaMarkerRes()
        {
            m_markerResults.UpdateDeltaMarkerRes();
        }

        protected virtual void UpdateMarkerRes()
        {
            m_markerResults.UpdateMarkerRes();
        }

        protected virtual void UpdateMarkers()
        {
            m_markerResults.UpdateMarkers(m_isCustomerMarker);
        }

        /// <summary>
        /// Called from OnDrawCustomMarker after the clip is restored, passing the current
        /// annotation state, the width and the customer-marker flag.
        /// </summary>
        protected virtual void UpdateMarkerText(Graphics g)
        {
            m_markerResults.UpdateMarkerText(g, AnnotationOn, Width, m_isCustomerMarker);

        }


        [Category("DisplayBase Properties"),
        Description("Selected marker number")]
        public int SelectedMarker
        {
            get
            {
                // Delegates to the marker display, which holds the 1-based selection that
                // AnotherMarkerSelected compares against.
                return m_markerDisplay.SelectedMarkerNum;
            }
            set
            {
                m_markerDisplay.SelectedMarkerNum = value;
            }
        }

        [Category("DisplayBase Properties"),
        Description("Markers object")]
        public MarkerDisplay Markers
        {
            get { return m_markerDisplay; }
        }

        [Category("DisplayBase Properties"),
        Description("Marker readout Result object")]
        public MarkerResults MarkerReadOut
        {
            get
            {
                return m_markerResults;
            }
        }
        #endregion

        #region display lines


        /// <summary>
        /// Fills the fixed horizontal group with numDL new horizontal lines.
        /// </summary>
        private void InitDisplayLines(int numDL)
        {
            m_horzDL = new DisplayLine[numDL];
            for (int i = 0; i < m_horzDL.Length; i++)
            {
                m_horzDL[i] = new HorizDisplayLine();
            }
        }


        public DisplayLine[] HDisplayLines
        {
            get
            {
                // Returns the live array; UpdateColors and OnDrawAfterData walk it.
                return m_horzDL;
            }
        }

        /// <summary>
        /// Read by UpdateColors: when false the extra lines are coloured dark red, when true they
        /// take the theme's select colour.
        /// </summary>
        public bool ExtraDisplayLinesGreen { get; set; }

        /// <summary>
        /// Read on each paint to choose the last argument for the extra vertical lines.
        /// </summary>
        public bool VertDisplayLinesLabelOnLine { get; set; }

        /// <summary>
        /// Builds three groups of numDL lines (horizontal, vertical and zero-span vertical), each
        /// with flags that all start false, plus the pnoise pair, so every extra line starts
        /// hidden.
        /// </summary>
        private void InitExtraDisplayLines(int numDL)
        {
            m_extraDispHorzDL = new DisplayLine[numDL];
            for (int i = 0; i < m_extraDispHorzDL.Length; i++)
            {
                m_extraDispHorzDL[i] = new HorizDisplayLine();
            }

            m_extraDispHorzDLState = new bool[numDL];
            for (int i = 0; i < m_extraDispHorzDLState.Length; i++)
            {
                m_extraDispHorzDLState[i] = false;
            }

            m_extraDispVertDL = new DisplayLine[numDL];
            for (int i = 0; i < m_extraDispVertDL.Length; i++)
            {
                m_extraDispVertDL[i] = new VertDisplayLine();
            }

            m_extraDispVertDLState = new bool[numDL];
            for (int i = 0; i < m_extraDispVertDLState.Length; i++)
            {
                m_extraDispVertDLState[i] = false;
            }

            m_extraDispVertZeroSpanDL = new DisplayLine[numDL];
            for (int i = 0; i < m_extraDispVertZeroSpanDL.Length; i++)
            {
                m_extraDispVertZeroSpanDL[i] = new VertDisplayLine();
            }

            m_extraDispVertZeroSpanDLState = new bool[numDL];
            for (int i = 0; i < m_extraDispVertZeroSpanDLState.Length; i++)
            {
                m_extraDispVertZeroSpanDLState[i] = false;
            }

            // Both pnoise flags start false, so the pair stays hidden until a caller sets both.
            m_pnoiseHorzVertState = new bool[2] { false, false }; 

            m_pnoiseHorzDL = new HorizDisplayLine();
            m_pnoiseVertDL = new VertDisplayLine();
        }


        public DisplayLine PnoiseHorzDisplayLine
        {
            get
            {
                return m_pnoiseHorzDL;
            }
        }

        public DisplayLine PnoiseVertDisplayLine
        {
            get
            {
                return m_pnoiseVertDL;
            }
        }

        public bool[] PnoiseHorzVertDisplayLinesStates
        {
            get
            {
                // Returns the live flag array: writing index 0 and 1 here is how callers show the
                // pnoise pair.
                return m_pnoiseHorzVertState;
            }
        }


        public DisplayLine[] ExtraHDisplayLines
        {
            get
            {
                return m_extraDispHorzDL;
            }
        }

        public bool[] ExtraHDisplayLinesStates
        {
            get
            {
                // Callers show or hide an extra line by writing into this live array at the same
                // index as the line; the same holds for the vertical and zero-span state arrays.
                return m_extraDispHorzDLState;
            }
        }

        public DisplayLine[] ExtraVDisplayLines
        {
            get
            {
                return m_extraDispVertDL;
            }
        }

        public bool[] ExtraVDisplayLinesStates
        {
            get
            {
                return m_extraDispVertDLState;
            }
        }

        public DisplayLine[] ExtraVZeroSpanDisplayLines
        {
            get
            {
                return m_extraDispVertZeroSpanDL;
            }
        }

        public bool[] ExtraVZeroSpanDisplayLinesStates
        {
            get
            {
                return m_extraDispVertZeroSpanDLState;
            }
        }

        /// <summary>
        /// Allocates two lines per main channel and four per sub channel: 4 main channels give 8
        /// lines and 3 sub channels give 12, with one flag per channel. The arrays are created as
        /// VertDisplayLine[] behind DisplayLine[] fields, so by array covariance storing any other
        /// DisplayLine into them throws ArrayTypeMismatchException.
        /// </summary>
        private void InitExtraCHDisplayLines(int numMainCH, int numSubCH)
        {
            this.m_extraDispVertDLForMainCH = new VertDisplayLine[numMainCH*2];
            for (int i = 0; i < m_extraDispVertDLForMainCH.Length; i++)
            {
                m_extraDispVertDLForMainCH[i] = new VertDisplayLine();
            }

            this.m_extraDispVertDLForSubCH = new VertDisplayLine[numSubCH*2*2];
            for (int i = 0; i < m_extraDispVertDLForSubCH.Length; i++)
            {
                m_extraDispVertDLForSubCH[i] = new VertDisplayLine();
            }

            m_extraDispVertDLForMainCHState = new bool[numMainCH];
            for (int i = 0; i < m_extraDispVertDLForMainCHState.Length; i++)
            {
                m_extraDispVertDLForMainCHState[i] = false;
            }

            m_extraDispVertDLForSubCHState = new bool[numSubCH];
            for (int i = 0; i < m_extraDispVertDLForSubCHState.Length; i++)
            {
                m_extraDispVertDLForSubCHState[i] = false;
            }

        }
        public DisplayLine[] ExtraVMainCHDisplayLines
        {
            get
            {
                return m_extraDispVertDLForMainCH;
            }
        }

        public bool[] ExtraVMainCHDisplayLineStates
        {
            get
            {
                return m_extraDispVertDLForMainCHState;
            }

        }

        public DisplayLine[] ExtraVSubCHDisplayLines
        {
            get
            {
                return m_extraDispVertDLForSubCH;
            }
        }

        public bool[] ExtraVSubCHDisplayLineStates
        {
            get
            {
                return m_extraDispVertDLForSubCHState;
            }
        }

        [Category("DisplayBase Properties"),
        Description("Number of horizontal display lines ")]
        public int NumHDisplayLines
        {
            get
            {
                // Reports the fixed horizontal line count, 2 after Initialize.
                return m_horzDL.Length;
            }
            set
            {
            }
        }

        #endregion

        #region Ndb points

        public NdBDisplay NdBPts
        {
            get
            {
                // Returns the live NdB display, kept the same size as the marker display.
                return m_ndbDisplay;
            }
        }
        #endregion

        #region ColorThemes

        public ColorThemes Themes
        {
            get
            {
                return m_colorThemes;
            }
            set
            {
                // Replaces only the field; colours applied earlier from the previous theme stay
                // until UpdateColors runs.
                m_colorThemes = value;
            }
        }
        

        /// <summary>
        /// Applies one colour set to the background, graticule, markers, readout, horizontal lines,
        /// text annotation and traces, then to the extra, pnoise and channel lines, NdB labels,
        /// alternate and margin colours, reference arrows and indicator. If either trace colour
        /// array is empty, it returns right after the text annotation, so the later parts and the
        /// final refresh are skipped.
        /// </summary>
        public virtual void UpdateColors(CommonColorMetrics colorMetrics, bool needRefresh)
        {
            BackColor = colorMetrics.BackColor;
            Graticule.BackColor = colorMetrics.BackColor;
            Graticule.AnnotColor = colorMetrics.GraticuleAnnotationColor;
            Graticule.CurrentColor = colorMetrics.GraticuleCurrentColor;

            for (int i = 0; i < Markers.Count; i++)
            {
                Markers[i].BackColor = colorMetrics.BackColor;
                Markers[i].SymbolColor = colorMetrics.SelectColor;
                Markers[i].VertLine.LineColor = colorMetrics.EditColor;
                Markers[i].HorizLine.LineColor = colorMetrics.EditColor;
            }

            MarkerReadOut.ResColor = colorMetrics.SelectColor;

            for (int i = 0; i < HDisplayLines.Length; i++)
            {
                HDisplayLines[i].LineColor = colorMetrics.SelectColor;
            }

            for (int i = 0; i < TextDisplayList.Count; i++)
            {
                // The list is ArrayList, so entries that are null or not SimpleTextDisplay are
                // skipped by the as-cast.
                SimpleTextDisplay st = TextDisplayList[i] as SimpleTextDisplay;
                if (st != null)
                {
                    st.TextColor = colorMetrics.NormalAnnotColor;
                }
            }

            // Traces beyond the shorter colour array take the first colour. Example: 6 traces with
            // 4 normal and 4 dim colours means traces 4 and 5 use index 0.
            int trc = Math.Min(colorMetrics.TraceDimColors.Length, colorMetrics.TraceColors.Length);
            if (trc <= 0)
            {
                return;
            }

            for (int i = 0; i < Traces.Count; i++)
            {
                if (i < trc)
                {
                    Traces[i].NormalColor = colorMetrics.TraceColors[i];
                    Traces[i].ViewColor = colorMetrics.TraceDimColors[i];
                }
                else
                {
                    if (colorMetrics.TraceColors.Length > 0)
                    {
                        Traces[i].NormalColor = colorMetrics.TraceColors[0];
                    }
                    Traces[i].ViewColor = colorMetrics.TraceDimColors[0];
                }
            }

            // Extra lines default to dark red; ExtraDisplayLinesGreen switches them to the theme's
            // select colour.
            System.Drawing.Color extraDispLineColor = System.Drawing.Color.DarkRed;
            if (this.ExtraDisplayLinesGreen)
            {
                extraDispLineColor = colorMetrics.SelectColor;
            }

            for (int i = 0; i < ExtraHDisplayLines.Length; i++)
            {
                ExtraHDisplayLines[i].LineColor = extraDispLineColor;
            }

            for (int i = 0; i < ExtraVDisplayLines.Length; i++)
            {
                ExtraVDisplayLines[i].LineColor = extraDispLineColor;
            }

            for (int i = 0; i < ExtraVZeroSpanDisplayLines.Length; i++)
            {
                ExtraVZeroSpanDisplayLines[i].LineColor = extraDispLineColor;
            }

            // The pnoise and channel lines use fixed colours that do not depend on colorMetrics.
            PnoiseHorzDisplayLine.LineColor = System.Drawing.Color.DarkOrange;
            PnoiseVertDisplayLine.LineColor = System.Drawing.Color.DarkOrange;

            for (int i = 0; i < ExtraVMainCHDisplayLines.Length; i++)
            {
                ExtraVMainCHDisplayLines[i].LineColor = System.Drawing.Color.Red;
            }

            for (int i = 0; i < ExtraVSubCHDisplayLines.Length; i++)
            {
                ExtraVSubCHDisplayLines[i].LineColor = System.Drawing.Color.SpringGreen;
            }

            // Each NdB point gets both labels in the select colour and its symbol in the normal
            // annotation colour.
            for (int i = 0; i < NdBPts.Count; i++)
            {
                NdBPts.Items[i].Label1.TextColor = colorMetrics.SelectColor;
                NdBPts.Items[i].Label2.TextColor = colorMetrics.SelectColor;
                NdBPts.Items[i].SymbolColor = colorMetrics.NormalAnnotColor;
            }

            // The alternate and margin colour arrays are created only when missing, sized to the
            // trace count at that moment. Existing arrays keep their length, and every entry is
            // overwritten. The getters return copies, so the filled arrays are handed back.
            Xsa.Presentation.BaseColor.Color[] altColors = CDraw.AltColor ?? new Xsa.Presentation.BaseColor.Color[Traces.Count];
            for (int i = 0; i < altColors.Length; i++)
            {
                altColors[i] = colorMetrics.FailColor;
            }
            CDraw.SetAltColors(altColors);

            Xsa.Presentation.BaseColor.Color[] mgnColors = CDraw.MgnColor ?? new Xsa.Presentation.BaseColor.Color[Traces.Count];
            for (int i = 0; i < mgnColors.Length; i++)
            {
                mgnColors[i] = colorMetrics.MarginColor;
            }
            CDraw.SetMgnColors(mgnColors);

            RefPosSymbols.SymColor = colorMetrics.NormalAnnotColor;
            Indicator.SymbolColor = colorMetrics.SelectColor;
            // The erase-background partial refresh is requested only when the caller asks for it.
            if (needRefresh)
            {
                Refresh((BaseRefreshType)RefreshType.EraseBackPartials);
            }
        }

        #endregion

        #region Trace_Dirty_Marker

        public SimpleTextDisplay DirtyMarker
        {
            get
            {
                // Hidden "*" text created in Initialize; the font property beside it starts null
                // until a caller sets it.
                return m_dirtyMarker;
            }
        }


        public Font DirtyMarkerFont
        {
            get
            {
                return m_dirtyMarkerFont;
            }
            set
            {
                m_dirtyMarkerFont = value;
            }
        }
        #endregion

        public TraceIndicator Indicator
        {
            get
            {
                // Returns the indicator that OnDrawAfterData draws whenever there are traces.
                return m_indicator;
            }
        }

        #endregion

        #region Dispose, and Window generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // m_shutdown is set and the dirty flag cleared before anything is disposed, whether
            // disposing is true or false. Refresh and RefreshPaint calls made after this point
            // request no redraw.
            m_shutdown = true;
            this.DirtyFlag = false;
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// The range events are raised with EventArgs.Empty, by SetUpXRange and SetUpYRange only.
        /// </summary>
        public event EventHandler XRangeChanged;
        public event System.EventHandler YRangeChanged;
        /// <summary>
        /// Set false in Initialize.
        /// </summary>
        public bool AutoDecimationOn { get; set; }

        /// <summary>
        /// Both marker events are raised with null args: X changes on each drag-over, and number
        /// changes when a click selects another marker.
        /// </summary>
        public event System.EventHandler SelectMarkerXChanged;
        public event System.EventHandler SelectMarkerNumChanged;
    }
}
