using System;
using System.Drawing;
using System.Windows.Forms;

using WpfDrawEngine = Agilent.SA.Graph.DrawEngine.Wpf;
using WinformDrawEngine = Agilent.SA.Graph.DrawEngine;
using Color = Xsa.Presentation.BaseColor.Color;
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// Interface for Keysight.SA.DrawEngine.Wpf.DrawGraphicControl to  provide a generic interface to work with the WPF or standard Winform version of DrawGraphicControl.
    /// </summary>
    /// 
    public interface IGTCDrawEngine
    {
        /// <summary>
        /// The Set/Get X Annotation color of scale.
        /// </summary>
        Color AnnXColor { get; set; }

        /// <summary>
        /// The Set/Get number type of the X Annotation.
        /// </summary>
        NumberType AnnXNumberType { get; set; }

        /// <summary>
        /// The Set/Get Determines whether to show Annotation for X-Axis of your Trace.
        /// </summary>
        Boolean AnnXVisible { get; set; }

        /// <summary>
        /// The Set/Get Determines whether Annotation X Title is visible or not. 
        /// </summary>
        string AnnXTitle { get; set; }

        /// <summary>
        /// The Set/Get Gets or sets a boolean value for setting Y annotation numbers to use Grid.ForeColor. The true value indicates Grid.ForeColor is used.
        /// </summary>
        Boolean AnnXYIsForeColor { get; set; }

        /// <summary>
        /// The Set/Get Property to Enable/Dissabel Auto calculation for X-anootations visibility. 
        /// AgDrawEnigneWpf/AgDrawEngineUC.CScale.XVisible has to be false for this property to work.
        /// </summary>
        Boolean AnnIsLinesTopAuto { get; set; }

        /// <summary>
        /// The Set/Get Y Annotation color of scale.
        /// </summary>
        Color AnnYColor { get; set; }

        /// <summary>
        /// The Set/Get number type of the Y Annotation.
        /// </summary>
        NumberType AnnYNumberType { get; set; }

        /// <summary>
        /// The Set/Get Determines whether to show Annotation for Y-Axis of your Trace.
        /// </summary>
        Boolean AnnYVisible { get; set; }

        /// <summary>
        /// The Set/Get Determines whether Annotation Y Title is visible or not. 
        /// </summary>
        String AnnYTitle { get; set; }

        /// <summary>
        /// The Set/Get Specifies the type of border that is drawn around the graph.
        /// </summary>
        BorderType BorderStyle { get; set; }

        /// <summary>
        /// The Get basic properties of graphic control
        /// </summary>
        Data CData  { get; }

        /// <summary>
        /// The Get properties to handle different line or trace drawing
        /// </summary>
        Draw CDraw { get; }

        /// <summary>
        /// The Get properties of the grid
        /// </summary>
        Grid CGrid { get; }

        /// <summary>
        /// The Get properties of the map
        /// </summary>
        Map CMap { get; }

        /// <summary>
        /// The Get properties of the markers
        /// </summary>
        Markers CMarkers { get; } 

        /// <summary>
        /// The Get properties of the Scale property for features to the grid y-axis
        /// </summary>
        Scale CScale { get; }

        /// <summary>
        /// Gets/Sets entire data in DataCount as a string array.
        /// </summary>
        string[] DataAsStrings { get; set; }

        /// <summary>
        /// Gets/Sets total number of data (DataCount).
        /// </summary>
        int DataCount { get; set; }

        /// <summary>
        /// Gets/Sets the DataScan object. supports mult-dimentional data array
        /// </summary>
        IDataScan DataScan { get; set; }

        /// <summary>
        /// Gets/Sets the string for X-scale unit of raw data.
        /// </summary>
        string DataXUnit { get; set; }

        /// <summary>
        /// Gets/Sets the string for Y-scale unit of raw data.
        /// </summary>
        string DataYUnit { get; set; }

        /// <summary>
        /// Enables the Debug output on detailed state of the control (Bit mask)
        /// </summary>
        int DebugMask { get; set; }

        /// <summary>
        /// Enables the Debug output of the control as text to the Debug Window
        /// </summary>
        string DebugName { get; set; }

        /// <summary>
        /// Gets/Sets draw alternate color (grid back color).
        /// </summary>
        Color DrawAltColor { get; set; }

        /// <summary>
        /// Gets/Sets draw type of bar.
        /// </summary>
        BarDrawType DrawBarType { get; set; }

        /// <summary>
        /// Gets/Sets draw color.
        /// </summary>
        Color DrawColor { get; set; }

        /// <summary>
        /// Gets/Sets draw type of graph.
        /// </summary>
        GraphDrawType DrawGraphType { get; set; }

        /// <summary>
        /// Determines if drawing should stop before limit
        /// </summary>
        DrawLimitType DrawLimit { get; set; }

        /// <summary>
        /// Gets/Sets line width.
        /// </summary>
        float DrawLineWidth { get; set; }

        /// <summary>
        /// Gets the draw mutex of the control.
        /// </summary>
        int DrawMutex { get; }

        /// <summary>
        /// Gets/Sets draw type of point shape.
        /// </summary>
        PointDrawType DrawPointType { get; set; }

        /// <summary>
        /// Gets/Sets size of the shape to be drawn.
        /// </summary>
        int DrawShapeSize { get; set; }

        /// <summary>
        /// Gets/Sets draw type of shape.
        /// </summary>
        ShapeDrawType DrawShapeType { get; set; }

        /// <summary>
        /// Gets/Sets draw symbol color.
        /// </summary>
        Color DrawSymColor { get; set; }

        /// <summary>
        /// Gets/Sets the shape for the Persistence Pilot.
        /// </summary>
        StateType DrawSymPilotShape { get; set; }

        /// <summary>
        /// Gets/Sets the size of shape for the Persistence Pilot.
        /// </summary>
        Single DrawSymPilotSize { get; set; }

        /// <summary>
        /// Gets/Sets the shape for the Persistence State.
        /// </summary>
        StateType DrawSymStateShape { get; set; }

        /// <summary>
        /// Gets/Sets the size of shape for the Persistence State.
        /// </summary>
        Single DrawSymStateSize { get; set; }

        /// <summary>
        /// Gets/Sets draw type of shape.
        /// </summary>
        SymbolDrawType DrawSymType { get; set; }

        /// <summary>
        /// Gets/Sets the back color of grid.
        /// </summary>
        Color GridBackColor { get; set; }

        /// <summary>
        /// Gets/Sets the border color of grid.
        /// </summary>
        Color GridBorderColor { get; set; }

        /// <summary>
        /// Gets/Sets the border line width of grid.
        /// </summary>
        Single GridBorderLineWidth { get; set; }

        /// <summary>
        /// Gets/Sets type of border that is drawn around the graph.
        /// </summary>
        BorderType GridBorderStyle { get; set; }

        /// <summary>
        /// Gets/Sets the color of grid.
        /// </summary>
        Color GridColor { get; set; }

        /// <summary>
        /// Gets/Sets the line width of grid.
        /// </summary>
        Single GridLineWidth { get; set; }

        /// <summary>
        /// Gets/Sets the text at bottom of grid.
        /// </summary>
        String[] GridText { get; set; }


        /// <summary>
        /// Gets/Sets the grid visibility.
        /// </summary>
        Boolean GridVisible { get; set; }

        /// <summary>
        /// Gets/Sets when to draw line representing x-scale gridmarks.
        /// </summary>
        GridDrawType GridXLineType { get; set; }

        /// <summary>
        /// Gets/Sets maximum decades in the grid.
        /// </summary>
        double GridXMaxDecades { get; set; }

        /// <summary>
        /// Gets/Sets number of minor gridmarks in the grid for x-scale.
        /// </summary>
        Int16 GridXTicks { get; set; }

        /// <summary>
        /// Gets/Sets when to draw line representing y-scale gridmarks.
        /// </summary>
        GridDrawType GridYLineType { get; set; }

        /// <summary>
        /// Gets/Sets number of minor gridmarks in the grid for y-scale.
        /// </summary>
        Int16 GridYTicks { get; set; }

        /// <summary>
        /// True if something has changed since the last call to Refresh or commited in some way
        /// </summary>
        Boolean IsChanged { get; set; }

        /// <summary>
        /// Determine if key object should translate arrow key pressing commands: Left,Right,Up,Down into Ext+Key.
        /// </summary>
        Boolean IsKeyTranslateEnable { get; set; }

        /// <summary>
        /// Sets/Returns the value of DrawModeChangedEvent should Refresh when the drawing properties are changed.
        /// </summary>
        Boolean IsRefreshOnChanged { get; set; }

        /// <summary>
        /// Determines whether the window is visible or not.
        /// </summary>
        Boolean IsTopWindowVisible { get; }

        /// <summary>
        /// Indicates whether this top window has annotation to show.
        /// </summary>
        Boolean ITraceAbove_IsTopWindowVisible { get; }

        /// <summary>
        /// Gets/Sets color of all the markers.
        /// </summary>
        Color MkrColor { get; set; }

        /// <summary>
        /// gets/sets information if marker snap to data point or not.
        /// </summary>
        Boolean MkrIsOnDataPoint { get; set; }

        /// <summary>
        /// Gets/Sets number of markers to be provided at a time.
        /// </summary>
        Int32 MkrsCount { get; set; }

        /// <summary>
        /// Gets/Sets type of marker which is to be provided across the grid.
        /// </summary>
        MkrShapeType MkrShape { get; set; }

        /// <summary>
        /// Determines whether to visible the marker values annotaion or not on the marker trace created by marker left, right and center.
        /// </summary>
        Boolean MkrsIsAnnotVisible { get; set; }
    
        /// <summary>
        /// Gets/Sets information whether the markers are provided in the same trace using AgDrawEngineUC or user can customize the novel trace for markers using Winform APIs.
        /// </summary>
        Boolean MkrsIsCustom { get; set; }

        /// <summary>
        /// Gets/Sets the boolean value whether enable/dissable markers movment by keys.
        /// </summary>
        Boolean MkrsIsKeyEnable { get; set; }

        /// <summary>
        /// Gets/Sets the boolean value whether enable/dissable markers movment by mouse.
        /// </summary>
        Boolean MkrsIsMouseEnable { get; set; }

        /// <summary>
        /// Gets/Sets the line width of the markers.
        /// </summary>
        Single MkrsLineWidth { get; set; }

        /// <summary>
        /// Gets/Sets the boolean value whether enable/dissable markers.
        /// </summary>
        Boolean MkrVisible { get; set; }

        /// <summary>
        /// Gets/Sets whether the control should or should not reflect the changes or states to other objects, e.g. Trace Above to Trace Below.
        /// </summary>
        ReflectToObjectsType ReflectToObjects { get; set; }

        /// <summary>
        /// Gets/Sets control for setting different X-scale coordinates such as generic, spectrum, modulation and logpolar analysis.
        /// </summary>
        XCoordType SclXCoordinate { get; set; }

        /// <summary>
        /// Gets/Sets the 1x max value of the scale in x-scale.
        /// </summary>
        Double SclXDataMax { get; set; }

        /// <summary>
        /// Gets/Sets the 1x min value of the scale in x-scale.
        /// </summary>
        double SclXDataMin { get; set; }

        /// <summary>
        /// Gets/Sets the x-scale type o the control.
        /// </summary>
        XAxisType SclXStyle { get; set; }

        /// <summary>
        /// Gets/Sets control for setting different Y-scale coordinates such as generic, spectrum, modulation and logpolar analysis.
        /// </summary>
        YCoordType SclYCoordinate { get; set; }

        /// <summary>
        /// Gets/Sets the max value of the scale in y-scale.
        /// </summary>
        double SclYMax { get; set; }

        /// <summary>
        /// Gets/Sets the min value of the scale in y-scale.
        /// </summary>
        double SclYMin { get; set; }
    
        /// <summary>
        /// Gets/Sets the y-scale type of the control.
        /// </summary>
        YAxisType SclYStyle { get; set; }

        /// <summary>
        /// Occurs when the mouse pointer is over the control and a mouse button is pressed.
        /// </summary>
        event EventHandler MouseDown;

        /// <summary>
        /// Occurs when a drag-and-drop operation is started by the user.
        /// </summary>
        event EventHandler DragEnter;

        /// <summary>
        /// Occurs when an object is dragged over the control's bounds.
        /// </summary>
        event EventHandler DragOver;

        /// <summary>
        /// Occurs when a drag-and-drop operation is completed.
        /// </summary>
        event EventHandler DragDrop;

        /// <summary>
        /// Moves the marker to new x and y position, i.e., zPos and segPos are new position in x and y units respectively.
        /// </summary>
        void IMarkerLink_MoveMarker(Int32 iMkr, Double zPos, string zUnit, double segPos, string segUnit);

        /// <summary>
        /// Refreshes the drawings on the control and update (invalidate) gui.
        /// </summary>
        void ITraceAbove_InvalidateControl();
        
        /// <summary>
        /// Refreshes the drawings on the control and restore the marker positions.
        /// </summary>
        void ITraceAbove_RefreshMoveMarker();

        /// <summary>
        /// Refreshes the drawings on the control and restore the marker positions.
        /// </summary>
        void ITraceBelow_RefreshMoveMarker();

        /// <summary>
        /// Performs the drawings based on the information it contains in the Refresh Type
        /// </summary>
        /// <param name="eRefresh"> Refresh type describes what is to be updated to the GUI.</param>
        void Refresh(RefreshType eRefresh);

        /// <summary>
        /// Performs the drawings of the control.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Performs draws if state has changed.
        /// </summary>
        void RefreshIfChanged();   
        
        /// <summary>
        /// Refreshes the drawings after the control scrolled.
        /// </summary>
        void ScrollRefresh();

        /// <summary>
        /// Generic CAnnotation property
        /// </summary>
        Annotation CAnnotation { get; }

        /// <summary>
        /// Generic BackColor property
        /// </summary>
        Color BackColor { get; set; }

        /// <summary>
        /// Generic Height property
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Generic Width property
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Generic AllowDrop propert
        /// </summary>
        bool AllowDrop { get; set; }

        /// <summary>
        /// Generic PointToClient method
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        Point PointToClient(Point p);

        /// <summary>
        /// Generic Visible property
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Generic Dispose method
        /// </summary>
        void Dispose();

        /// <summary>
        /// Generic IsHandleCreated property
        /// </summary>
        bool IsHandleCreated { get; }

        /// <summary>
        /// Generic SuspendLayout method
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// Generic Add method
        /// </summary>
        void Add(Control ctrl);

        /// <summary>
        /// Generic Name property
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Generic size property
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Generic ResumeLayout method
        /// </summary>
        void ResumeLayout(bool performLayout);

        /// <summary>
        /// Generic Disposing property
        /// </summary>
        bool Disposing { get; }

        /// <summary>
        /// Generic Created property
        /// </summary>
        bool Created { get; }

        /// <summary>
        /// Generic VisibleChanged event
        /// </summary>
        event EventHandler VisibleChanged;

        /// <summary>
        /// Generic VisibleChanged method
        /// </summary>
        void VisibleChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Generic Invalidate method
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Generic Invalidate overloaded method
        /// </summary>
        void Invalidate(bool value);

        /// <summary>
        /// Generic PerformLayout method
        /// </summary>
        void PerformLayout();

        /// <summary>
        /// Generic AnnotationOn property
        /// </summary>
        Boolean AnnotationOn { get; set; }

        /// <summary>
        /// Generic AnnotationOn event handler
        /// </summary>
        void AnnotationOnEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Generic TabIndex property
        /// </summary>
        int TabIndex { get; set; }

        /// <summary>
        /// Generic Location property
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// Generic Font property
        /// </summary>
        Font Font { get; set; }

        /// <summary>
        /// Generic ForeColor property
        /// </summary>
        Color ForeColor { get; set; }

        /// <summary>
        /// Generic Text property
        /// </summary>
        String Text { get; set; }

        /// <summary>
        /// Generic Bottom property
        /// </summary>
        int Bottom { get; }
    
        /// <summary>
        /// Generic AutoScaleDimensions property
        /// </summary>
        SizeF AutoScaleDimensions { get; set; }

        /// <summary>
        /// Generic Update method
        /// </summary>
        void Update();  
        
        /// <summary>
        /// Convenience method.<BR>
        /// Serves to tell the control that it can now be shown in runtime as previous sets to the control
        /// will not be applied until the control is deemed loaded and ready.
        /// </summary>
        bool IsControlLoaded();

    }

}
