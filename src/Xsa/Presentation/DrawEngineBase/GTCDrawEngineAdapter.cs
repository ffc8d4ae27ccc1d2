/*
 * Adapts one graph draw engine, either the Windows Forms or the WPF variant, to IGTCDrawEngine by
 * holding it in a typed field and a dynamic field. Event wiring is split into a Winform overload
 * and a WPF overload. The public and initialization entry points pass the stored engine as
 * dynamic, so the runtime picks the overload that matches the engine actually held. Both overloads
 * subscribe drawing-phase and marker events plus control-level input, drag-and-drop, sizing and
 * annotation notifications. The shared m_eventsConnected flag keeps each subscription from being
 * added or removed twice.
 */
namespace Xsa.Presentation.DrawEngineBase
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Graph.DrawEngine.Wpf;

    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        /// <summary>
        /// Set only by the Windows Forms constructor and stays null for a WPF engine. The Winform
        /// overloads of ConnectEvents and DisconnectEvents read it for the control-level events.
        /// </summary>
        protected GTCDrawEngineWinform m_drawEngineWinform;
        /// <summary>
        /// Set only by the WPF constructor and stays null for a Windows Forms engine. The WPF
        /// overloads use it for the control-level events.
        /// </summary>
        protected GTCDrawEngineWpf m_drawEngineWpf;
        /// <summary>
        /// Holds the same object as whichever typed field was set. Being dynamic, its member access
        /// and overload choice resolve against the runtime type, so a GTCDrawEngineWpf here makes
        /// ConnectEvents() run the WPF overload.
        /// </summary>
        protected dynamic m_drawEngine;
        /// <summary>
        /// True from a completed ConnectEvents until the next DisconnectEvents. The guard turns
        /// repeated calls into no-ops, since a second += would make each handler run twice per
        /// event.
        /// </summary>
        protected bool m_eventsConnected;
        private bool m_internalDrawEngine;

        /// <summary>
        /// Forwards straight to the wrapped engine. The member is looked up at runtime, so a member
        /// the engine lacks fails with a binder exception on access rather than at compile time.
        /// </summary>
        public bool AnnIsLinesTopAuto
        {
            get { return ((dynamic)m_drawEngine).AnnIsLinesTopAuto; }
            set { ((dynamic)m_drawEngine).AnnIsLinesTopAuto = value; }
        }

        protected IDataScan m_dataScan;

        private bool m_annotationOn = true;

        /// <summary>
        /// Wraps a Windows Forms engine and leaves m_drawEngineWpf null. No events are attached
        /// here, so InitializeAdapter or ConnectEvents must run before the adapter reacts to
        /// drawing or input.
        /// </summary>
        public GTCDrawEngineAdapter(GTCDrawEngineWinform drawEngine,
                                    bool                 internalDrawEngine)
        {
            this.m_drawEngineWinform = drawEngine;
            this.m_drawEngine = drawEngine;
            this.m_internalDrawEngine = internalDrawEngine;
        }

        /// <summary>
        /// WPF counterpart of the constructor above: m_drawEngineWinform stays null, and events are
        /// likewise not yet attached.
        /// </summary>
        public GTCDrawEngineAdapter(GTCDrawEngineWpf drawEngine,
                            bool internalDrawEngine)
        {
            this.m_drawEngineWpf= drawEngine;
            this.m_drawEngine = drawEngine;
            this.m_internalDrawEngine = internalDrawEngine;
        }

        /// <summary>
        /// For derived classes. Calling through dynamic defers the choice between the two protected
        /// ConnectEvents overloads to runtime, based on the engine's actual type.
        /// </summary>
        protected void InitializeAdapter()
        {
            ConnectEvents((dynamic)m_drawEngine);
        }

        /// <summary>
        /// Drawing-phase and marker events are attached on the argument, while input,
        /// drag-and-drop, resize, visibility, annotation and OnDraw*Called notifications go on
        /// m_drawEngineWinform. Through the dynamic entry points both are the same object. The
        /// Winform DisconnectEvents removes exactly this set, so the two lists must change
        /// together.
        /// </summary>
        protected void ConnectEvents(GTCDrawEngineWinform drawEngine)
        {
            // Skips every subscription when already connected, so calling ConnectEvents after
            // InitializeAdapter still leaves each handler attached once.
            if (!m_eventsConnected)
            {
                drawEngine.DrawAfterBackground += GTCDrawAfterBackgroundEventHandler;
                drawEngine.DrawAfterData += GTCDrawAfterDataEventHandler;
                drawEngine.DrawAfterDataTrace += GTCDrawAfterDataTraceEventHandler;
                drawEngine.DrawAfterMarker += GTCDrawAfterMarkerEventHandler;
                drawEngine.DrawAfterMarkerInx += GTCDrawAfterMarkerInxEventHandler;

                drawEngine.DrawBeforeBackground += GTCDrawBeforeBackgroundEventHandler;
                drawEngine.DrawBeforeData += GTCDrawBeforeDataEventHandler;
                drawEngine.DrawBeforeDataTrace += GTCDrawBeforeDataTraceEventHandler;
                drawEngine.DrawBeforeMarker += GTCDrawBeforeMarkerEventHandler;
                drawEngine.DrawBeforeMarkerInx += GTCDrawBeforeMarkerInxEventHandler;

                drawEngine.DrawCustomMarker += GTCDrawCustomMarkerEventHandler;
                drawEngine.DrawMoveMarkerInx += GTCDrawMoveMarkerInxEventHandler;

                // Mouse and drag-and-drop input from the hosting Windows Forms control. The drop
                // event is DragDrop here but Drop on the WPF engine.
                m_drawEngineWinform.MouseDown += MouseDownEventHandler;
                m_drawEngineWinform.DragEnter += DragEnterEventHandler;
                m_drawEngineWinform.DragOver += DragOverEventHandler;
                m_drawEngineWinform.DragDrop += DragDropEventHandler;

                // Both the engine's own OnVisibleChangedCalled and the standard VisibleChanged
                // event are subscribed, each to its own handler.
                m_drawEngineWinform.OnResizeCalled += OnResizeCalledEventHandler;
                m_drawEngineWinform.OnVisibleChangedCalled += OnVisibleChangedEventHandler;
                m_drawEngineWinform.VisibleChanged += VisibleChangedEventHandler;
                m_drawEngineWinform.AnnotationOnCalled += AnnotationOnEventHandler;

                m_drawEngineWinform.OnDrawAfterBackgroundCalled += OnDrawAfterBackground;
                m_drawEngineWinform.OnDrawAfterCalled += OnDrawAfterData;
                m_drawEngineWinform.OnDrawAfterDataTraceCalled += OnDrawAfterDataTrace;
                m_drawEngineWinform.OnDrawAfterMarkerCalled += OnDrawAfterMarker;
                m_drawEngineWinform.OnDrawAfterMarkerInxCalled += OnDrawAfterMarkerInx;

                m_drawEngineWinform.OnDrawBeforeBackgroundCalled += OnDrawBeforeBackground;
                m_drawEngineWinform.OnDrawBeforeDataCalled += OnDrawBeforeData;
                m_drawEngineWinform.OnDrawBeforeDataTraceCalled += OnDrawBeforeDataTrace;
                m_drawEngineWinform.OnDrawBeforeMarkerCalled += OnDrawBeforeMarker;
                m_drawEngineWinform.OnDrawBeforeMarkerInxCalled += OnDrawBeforeMarkerInx;

                m_drawEngineWinform.OnDrawCustomMarkerCalled += OnDrawCustomMarker;
                m_drawEngineWinform.OnDrawMoveMarkerInxCalled += OnDrawMoveMarkerInx;

                m_drawEngineWinform.RenderSizeChangedCalled += OnRenderSizeCalledEventHandler;

                // Set only after all subscriptions are added, so a later DisconnectEvents walks
                // its full removal list.
                m_eventsConnected = true;
            }
        }

        /// <summary>
        /// Mirrors the Winform overload using the WPF control's event names, and attaches no
        /// visibility events.
        /// </summary>
        protected void ConnectEvents(GTCDrawEngineWpf drawEngine)
        {
            if (!m_eventsConnected)
            {
                drawEngine.DrawAfterBackground += GTCDrawAfterBackgroundEventHandler;
                drawEngine.DrawAfterData += GTCDrawAfterDataEventHandler;
                drawEngine.DrawAfterDataTrace += GTCDrawAfterDataTraceEventHandler;
                drawEngine.DrawAfterMarker += GTCDrawAfterMarkerEventHandler;
                drawEngine.DrawAfterMarkerInx += GTCDrawAfterMarkerInxEventHandler;

                drawEngine.DrawBeforeBackground += GTCDrawBeforeBackgroundEventHandler;
                drawEngine.DrawBeforeData += GTCDrawBeforeDataEventHandler;
                drawEngine.DrawBeforeDataTrace += GTCDrawBeforeDataTraceEventHandler;
                drawEngine.DrawBeforeMarker += GTCDrawBeforeMarkerEventHandler;
                drawEngine.DrawBeforeMarkerInx += GTCDrawBeforeMarkerInxEventHandler;

                drawEngine.DrawCustomMarker += GTCDrawCustomMarkerEventHandler;
                drawEngine.DrawMoveMarkerInx += GTCDrawMoveMarkerInxEventHandler;

                m_drawEngineWpf.MouseDown += MouseDownEventHandler;
                m_drawEngineWpf.DragEnter += DragEnterEventHandler;
                m_drawEngineWpf.DragOver += DragOverEventHandler;
                m_drawEngineWpf.Drop += DragDropEventHandler;

                // The standard WPF SizeChanged event feeds the same resize handler that
                // OnResizeCalled feeds on the Winform side.
                m_drawEngineWpf.SizeChanged += OnResizeCalledEventHandler;
                m_drawEngineWpf.AnnotationOnCalled += AnnotationOnEventHandler;

                m_drawEngineWpf.OnDrawAfterBackgroundCalled += OnDrawAfterBackground;
                m_drawEngineWpf.OnDrawAfterCalled += OnDrawAfterData;
                m_drawEngineWpf.OnDrawAfterDataTraceCalled += OnDrawAfterDataTrace;
                m_drawEngineWpf.OnDrawAfterMarkerCalled += OnDrawAfterMarker;
                m_drawEngineWpf.OnDrawAfterMarkerInxCalled += OnDrawAfterMarkerInx;

                m_drawEngineWpf.OnDrawBeforeBackgroundCalled += OnDrawBeforeBackground;
                m_drawEngineWpf.OnDrawBeforeDataCalled += OnDrawBeforeData;
                m_drawEngineWpf.OnDrawBeforeDataTraceCalled += OnDrawBeforeDataTrace;
                m_drawEngineWpf.OnDrawBeforeMarkerCalled += OnDrawBeforeMarker;
                m_drawEngineWpf.OnDrawBeforeMarkerInxCalled += OnDrawBeforeMarkerInx;

                m_drawEngineWpf.OnDrawCustomMarkerCalled += OnDrawCustomMarker;
                m_drawEngineWpf.OnDrawMoveMarkerInxCalled += OnDrawMoveMarkerInx;

                m_drawEngineWpf.RenderSizeChangedCalled += OnRenderSizeCalledEventHandler;

                m_eventsConnected = true;
            }
        }

        /// <summary>
        /// Works for either engine: the dynamic argument makes the runtime choose the Winform or
        /// WPF overload. It is virtual, so a derived adapter can extend the wiring.
        /// </summary>
        public virtual void ConnectEvents()
        {
            ConnectEvents((dynamic)m_drawEngine);
        }


        /// <summary>
        /// Counterpart of ConnectEvents(). It dispatches the same way and does nothing when no
        /// events are connected.
        /// </summary>
        public virtual void DisconnectEvents()
        {
            DisconnectEvents((dynamic)m_drawEngine);
        }

        /// <summary>
        /// Removes exactly the handlers the Winform ConnectEvents added. A subscription added there
        /// without a matching removal here would stay attached after disconnecting and be attached
        /// twice after reconnecting.
        /// </summary>
        protected void DisconnectEvents(GTCDrawEngineWinform drawEngine)
        {
            if (m_eventsConnected)
            {
                drawEngine.DrawAfterBackground -= GTCDrawAfterBackgroundEventHandler;
                drawEngine.DrawAfterData -= GTCDrawAfterDataEventHandler;
                drawEngine.DrawAfterDataTrace -= GTCDrawAfterDataTraceEventHandler;
                drawEngine.DrawAfterMarker -= GTCDrawAfterMarkerEventHandler;
                drawEngine.DrawAfterMarkerInx -= GTCDrawAfterMarkerInxEventHandler;

                drawEngine.DrawBeforeBackground -= GTCDrawBeforeBackgroundEventHandler;
                drawEngine.DrawBeforeData -= GTCDrawBeforeDataEventHandler;
                drawEngine.DrawBeforeDataTrace -= GTCDrawBeforeDataTraceEventHandler;
                drawEngine.DrawBeforeMarker -= GTCDrawBeforeMarkerEventHandler;
                drawEngine.DrawBeforeMarkerInx -= GTCDrawBeforeMarkerInxEventHandler;

                drawEngine.DrawCustomMarker -= GTCDrawCustomMarkerEventHandler;
                drawEngine.DrawMoveMarkerInx -= GTCDrawMoveMarkerInxEventHandler;

                m_drawEngineWinform.MouseDown -= MouseDownEventHandler;
                m_drawEngineWinform.DragEnter -= DragEnterEventHandler;
                m_drawEngineWinform.DragOver -= DragOverEventHandler;
                m_drawEngineWinform.DragDrop -= DragDropEventHandler;

                m_drawEngineWinform.OnResizeCalled -= OnResizeCalledEventHandler;
                m_drawEngineWinform.OnVisibleChangedCalled -= OnVisibleChangedEventHandler;
                m_drawEngineWinform.VisibleChanged -= VisibleChangedEventHandler;
                m_drawEngineWinform.AnnotationOnCalled -= AnnotationOnEventHandler;

                m_drawEngineWinform.OnDrawAfterBackgroundCalled -= OnDrawAfterBackground;
                m_drawEngineWinform.OnDrawAfterCalled -= OnDrawAfterData;
                m_drawEngineWinform.OnDrawAfterDataTraceCalled -= OnDrawAfterDataTrace;
                m_drawEngineWinform.OnDrawAfterMarkerCalled -= OnDrawAfterMarker;
                m_drawEngineWinform.OnDrawAfterMarkerInxCalled -= OnDrawAfterMarkerInx;

                m_drawEngineWinform.OnDrawBeforeBackgroundCalled -= OnDrawBeforeBackground;
                m_drawEngineWinform.OnDrawBeforeDataCalled -= OnDrawBeforeData;
                m_drawEngineWinform.OnDrawBeforeDataTraceCalled -= OnDrawBeforeDataTrace;
                m_drawEngineWinform.OnDrawBeforeMarkerCalled -= OnDrawBeforeMarker;
                m_drawEngineWinform.OnDrawBeforeMarkerInxCalled -= OnDrawBeforeMarkerInx;

                m_drawEngineWinform.OnDrawCustomMarkerCalled -= OnDrawCustomMarker;
                m_drawEngineWinform.OnDrawMoveMarkerInxCalled -= OnDrawMoveMarkerInx;

                m_drawEngineWinform.RenderSizeChangedCalled -= OnRenderSizeCalledEventHandler;

                // Cleared after removal, so a following ConnectEvents attaches everything again.
                m_eventsConnected = false;
            }
        }

        /// <summary>
        /// Mirrors the WPF ConnectEvents list, including Drop and SizeChanged, and must stay in
        /// step with it.
        /// </summary>
        protected void DisconnectEvents(GTCDrawEngineWpf drawEngine)
        {
            if (m_eventsConnected)
            {
                drawEngine.DrawAfterBackground -= GTCDrawAfterBackgroundEventHandler;
                drawEngine.DrawAfterData -= GTCDrawAfterDataEventHandler;
                drawEngine.DrawAfterDataTrace -= GTCDrawAfterDataTraceEventHandler;
                drawEngine.DrawAfterMarker -= GTCDrawAfterMarkerEventHandler;
                drawEngine.DrawAfterMarkerInx -= GTCDrawAfterMarkerInxEventHandler;

                drawEngine.DrawBeforeBackground -= GTCDrawBeforeBackgroundEventHandler;
                drawEngine.DrawBeforeData -= GTCDrawBeforeDataEventHandler;
                drawEngine.DrawBeforeDataTrace -= GTCDrawBeforeDataTraceEventHandler;
                drawEngine.DrawBeforeMarker -= GTCDrawBeforeMarkerEventHandler;
                drawEngine.DrawBeforeMarkerInx -= GTCDrawBeforeMarkerInxEventHandler;

                drawEngine.DrawCustomMarker -= GTCDrawCustomMarkerEventHandler;
                drawEngine.DrawMoveMarkerInx -= GTCDrawMoveMarkerInxEventHandler;

                m_drawEngineWpf.MouseDown -= MouseDownEventHandler;
                m_drawEngineWpf.DragEnter -= DragEnterEventHandler;
                m_drawEngineWpf.DragOver -= DragOverEventHandler;
                m_drawEngineWpf.Drop -= DragDropEventHandler;

                m_drawEngineWpf.SizeChanged -= OnResizeCalledEventHandler;
                m_drawEngineWpf.AnnotationOnCalled -= AnnotationOnEventHandler;

                m_drawEngineWpf.OnDrawAfterBackgroundCalled -= OnDrawAfterBackground;
                m_drawEngineWpf.OnDrawAfterCalled -= OnDrawAfterData;
                m_drawEngineWpf.OnDrawAfterDataTraceCalled -= OnDrawAfterDataTrace;
                m_drawEngineWpf.OnDrawAfterMarkerCalled -= OnDrawAfterMarker;
                m_drawEngineWpf.OnDrawAfterMarkerInxCalled -= OnDrawAfterMarkerInx;

                m_drawEngineWpf.OnDrawBeforeBackgroundCalled -= OnDrawBeforeBackground;
                m_drawEngineWpf.OnDrawBeforeDataCalled -= OnDrawBeforeData;
                m_drawEngineWpf.OnDrawBeforeDataTraceCalled -= OnDrawBeforeDataTrace;
                m_drawEngineWpf.OnDrawBeforeMarkerCalled -= OnDrawBeforeMarker;
                m_drawEngineWpf.OnDrawBeforeMarkerInxCalled -= OnDrawBeforeMarkerInx;

                m_drawEngineWpf.OnDrawCustomMarkerCalled -= OnDrawCustomMarker;
                m_drawEngineWpf.OnDrawMoveMarkerInxCalled -= OnDrawMoveMarkerInx;

                m_drawEngineWpf.RenderSizeChangedCalled -= OnRenderSizeCalledEventHandler;

                // Reset so the adapter can be connected again later.
                m_eventsConnected = false;
            }
        }
    }
}
