/*
 * Forwards refresh, drawing-hook, size, visibility, drag-and-drop and disposal calls from the
 * adapter to the draw engine it wraps. Members that both engine kinds offer go through
 * m_drawEngine cast to dynamic, so each member is bound at run time against the engine's actual
 * type. Members that only a WinForms control has use m_drawEngineWinform and fall back to a
 * neutral value when it is null. WPF draw callbacks are turned into WinForms DrawTraceEventArgs,
 * so subclasses override one set of hooks. Height and Width prefer the WPF engine's measured size.
 */
using Agilent.SA.Graph.DrawEngine;
using System;
using System.Windows;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, System.IDisposable
    {
            /// <summary>
            /// The compiler picks this overload or the next one from which RefreshType enum the
            /// caller passes. The WinForms enum goes straight to m_drawEngineWinform, so that field
            /// must be set before calling.
            /// </summary>
            public virtual void ITraceAbove_Refresh(Agilent.SA.Graph.DrawEngine.RefreshType eRefresh)
        {
            m_drawEngineWinform.ITraceAbove_Refresh(eRefresh);
        }

        /// <summary>
        /// The WPF enum goes only to m_drawEngineWpf, so this overload needs a WPF engine.
        /// </summary>
        public virtual void ITraceAbove_Refresh(Agilent.SA.Graph.DrawEngine.Wpf.RefreshType eRefresh)
        {
            m_drawEngineWpf.ITraceAbove_Refresh(eRefresh);
        }

        /// <summary>
        /// The member is bound at run time against the engine's actual type; a type without it
        /// raises RuntimeBinderException here rather than a compile error.
        /// </summary>
        public virtual void ITraceAbove_RefreshMoveMarker()
        {
            ((dynamic)m_drawEngine).ITraceAbove_RefreshMoveMarker();
        }

        public virtual void ITraceBelow_RefreshMoveMarker()
        {
            ((dynamic)m_drawEngine).ITraceBelow_RefreshMoveMarker();
        }

        /// <summary>
        /// Empty hook for subclasses. The WPF-args overload below funnels into this one, so
        /// overriding only the WinForms-args overloads handles callbacks from both engines.
        /// </summary>
        protected virtual void OnDrawAfterBackground(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)        
        {
        }

        /// <summary>
        /// Converts the args, calls the WinForms hook, then disposes the converted args. An
        /// override must therefore not keep the args object after it returns.
        /// </summary>
        protected virtual void OnDrawAfterBackground(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawAfterBackground(args);
            args.Dispose();
        }

        protected virtual void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        /// <summary>
        /// Uses the same convert, call, dispose sequence as OnDrawAfterBackground.
        /// </summary>
        protected virtual void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawAfterData(args);
            args.Dispose();
        }

        protected virtual void OnDrawAfterDataTrace(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawAfterDataTrace(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawAfterDataTrace(args);
            args.Dispose();
        }

        protected virtual void OnDrawAfterMarker(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawAfterMarker(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawAfterMarker(args);
            args.Dispose();
        }

        protected virtual void OnDrawAfterMarkerInx(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        /// <summary>
        /// The converted args live only for the duration of the OnDrawAfterMarkerInx(WinForms)
        /// call.
        /// </summary>
        protected virtual void OnDrawAfterMarkerInx(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawAfterMarkerInx(args);
            args.Dispose();
        }

        protected virtual void OnDrawBeforeBackground(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawBeforeBackground(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawBeforeBackground(args);
            args.Dispose();
        }

        protected virtual void OnDrawBeforeData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawBeforeData(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawBeforeData(args);
            args.Dispose();
        }

        protected virtual void OnDrawBeforeDataTrace(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        /// <summary>
        /// Uses the same pattern as the other WPF hooks; the disposal happens after the override
        /// returns.
        /// </summary>
        protected virtual void OnDrawBeforeDataTrace(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawBeforeDataTrace(args);
            args.Dispose();
        }

        protected virtual void OnDrawBeforeMarker(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawBeforeMarker(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawBeforeMarker(args);
            args.Dispose();
        }

        protected virtual void OnDrawBeforeMarkerInx(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawBeforeMarkerInx(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawBeforeMarkerInx(args);
            args.Dispose();
        }

        protected virtual void OnDrawCustomMarker(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        protected virtual void OnDrawCustomMarker(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawCustomMarker(args);
            args.Dispose();
        }

        protected virtual void OnDrawMoveMarkerInx(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
        }

        /// <summary>
        /// Uses the same pattern again; only the WinForms overload needs overriding.
        /// </summary>
        protected virtual void OnDrawMoveMarkerInx(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs args = ConvertToWinformDrawTraceArgs(e);
            OnDrawMoveMarkerInx(args);
            args.Dispose();
        }

        /// <summary>
        /// Converts WPF DrawTraceEventArgs to Windows.Forms DrawTraceEventArgs
        /// </summary>
        protected virtual Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs ConvertToWinformDrawTraceArgs(Agilent.SA.Graph.DrawEngine.Wpf.DrawTraceEventArgs e)
        {
            // Copies Graphics, Font, ScaleFont, Printing and Index into a new object. The caller
            // owns the result and must dispose it, as every OnDraw* WPF overload here does.
            // Because this method is virtual, a subclass can change the mapping for all hooks at
            // once.
            return new Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs(e.Graphics, e.Font, e.ScaleFont, e.Printing, e.Index);
        }

        public void Refresh(RefreshType eRefresh)
        {
            // The unqualified RefreshType resolves to the WinForms enum through the using
            // directive. The engine's Refresh overload is chosen at run time from the engine's
            // type.
            dynamic drawEngine = m_drawEngine;
            drawEngine.Refresh(eRefresh);
        }

        public void Refresh()
        {
            // The parameterless refresh is called only on the WinForms control; with only a WPF
            // engine this call does nothing.
            if (null != m_drawEngineWinform)
                m_drawEngineWinform.Refresh();
        }

        public void RefreshIfChanged()
        {
            // Bound dynamically like Refresh(RefreshType), so the engine type must expose
            // RefreshIfChanged.
            dynamic drawEngine = m_drawEngine;
            drawEngine.RefreshIfChanged();
        }

        public void ScrollRefresh()
        {
            ((dynamic)m_drawEngine).ScrollRefresh();
        }

        /// <summary>
        /// Annotation that is associated with this Control
        /// </summary>
        public Xsa.Presentation.DrawEngineBase.Annotation CAnnotation
        {
            // Read through dynamic, so the engine's property value is converted to Annotation at
            // run time.
            get { return ((dynamic)m_drawEngine).CAnnotation; }
        }

        public Xsa.Presentation.BaseColor.Color BackColor
        {
            // Both accessors go through dynamic; the engine must expose a BackColor assignable
            // from and to Xsa.Presentation.BaseColor.Color.
            get { return ((dynamic)m_drawEngine).BackColor; }
            set { ((dynamic)m_drawEngine).BackColor = value; }
        }

        /// <summary>
        /// C# doesn't allow access to "protected" members of a controls base class directly.
        /// This helper function allows exposure of the base protected SetStyle
        /// </summary>
        public void SetStyle(System.Windows.Forms.ControlStyles flag, bool value)
        {
            // ControlStyles exist only for WinForms controls, so without m_drawEngineWinform this
            // does nothing.
            if (null != m_drawEngineWinform)
                m_drawEngineWinform.SetStyle(flag, value);
        }        

        public int Height
        {
            get 
            {
                {
                    int height = 0;
                    // The WPF engine takes precedence when present and its ActualHeight is a
                    // number. If ActualHeight is NaN, the WinForms control is tried, and 0 is
                    // returned when neither gives a value.
                    if (m_drawEngineWpf != null && !Double.IsNaN(m_drawEngineWpf.ActualHeight))
                    {
                        // Math.Round uses banker's rounding by default: 120.5 becomes 120 and
                        // 121.5 becomes 122.
                        height = Convert.ToInt32(Math.Round(m_drawEngineWpf.ActualHeight));
                    }
                    else if (m_drawEngineWinform != null)
                    {
                        height = m_drawEngineWinform.Height;
                    }
                    return height;
                }
    
            }
            set
            {
                // This sets the requested WPF Height, not ActualHeight. The getter can keep
                // returning the old measured value until WPF layout runs.
                if (m_drawEngineWpf != null)
                {
                    m_drawEngineWpf.Height = Convert.ToDouble(value);
                }
                else if (m_drawEngineWinform != null)
                {
                    m_drawEngineWinform.Height = value;
                }
            }
        }

        public int Width
        {
            get
            {
                int width = 0;
                // Uses the same precedence, NaN fallback and rounding as Height; for example, 99.5
                // reads as 100.
                if (m_drawEngineWpf != null && !Double.IsNaN(m_drawEngineWpf.ActualWidth))
                {
                    width = Convert.ToInt32(Math.Round(m_drawEngineWpf.ActualWidth));
                }
                else if (m_drawEngineWinform != null)
                {
                    width = m_drawEngineWinform.Width;
                }
                return width;
            }
            set
            {
                // Writes the WPF Width request, so a later read may differ until layout updates
                // ActualWidth.
                if (m_drawEngineWpf != null)
                {
                    m_drawEngineWpf.Width = Convert.ToDouble(value);
                }
                else if (m_drawEngineWinform != null)
                {
                    m_drawEngineWinform.Width = value;
                }
            }
        }

        public bool AllowDrop
        {
            // Read and written through dynamic, so both engine kinds must expose AllowDrop as a
            // bool.
            get { return ((dynamic)m_drawEngine).AllowDrop; }
            set { ((dynamic)m_drawEngine).AllowDrop = value; }
        }

        public System.Windows.Forms.Control Parent
        {
            get 
            {
                // A WPF-only adapter has no WinForms parent and returns null.
                if (m_drawEngineWinform != null)
                    return m_drawEngineWinform.Parent;
                else
                    return null;
            }
        }

        protected System.Windows.Forms.Control FormsControl
        {
            get
            {
                // Gives subclasses the underlying WinForms control, or null when the engine is
                // WPF.
                if (m_drawEngineWinform != null)
                    return m_drawEngineWinform;
                else
                    return null;
            }
        }

        public System.Windows.Forms.DragDropEffects DoDragDrop(object data, System.Windows.Forms.DragDropEffects allowedEffects)
        {
            // Without a WinForms control, no drag starts and the result stays None.
            System.Windows.Forms.DragDropEffects effect = System.Windows.Forms.DragDropEffects.None;

            if (m_drawEngineWinform != null)
                effect = m_drawEngineWinform.DoDragDrop(data, allowedEffects);

            return effect;
        }


        public System.Drawing.Point PointToClient(System.Drawing.Point p)
        {
            System.Drawing.Point point;

            // Without a WinForms control, the result is the default Point, (0, 0), not a converted
            // position.
            if (m_drawEngineWinform != null)
                point = m_drawEngineWinform.PointToClient(p);
            else
                point = new System.Drawing.Point();

            return point;
        }

        protected virtual void OnResize(System.EventArgs e)
        {
        }

        /// <summary>
        /// Discards the sender and forwards to the virtual OnResize, so subclasses override the
        /// hook rather than the subscription.
        /// </summary>
        protected void OnResizeCalledEventHandler(object sender, System.EventArgs e)
        {
            OnResize(e);
        }

        protected virtual void OnRenderSize(Xsa.Presentation.DrawEngineBase.SizeChangedCalledEventArgs e)
        {
        }

        /// <summary>
        /// Forwards size-change notifications to the virtual OnRenderSize in the same way.
        /// </summary>
        protected void OnRenderSizeCalledEventHandler(object sender, SizeChangedCalledEventArgs e)
        {
            OnRenderSize(e);
        }

        protected virtual void OnVisibleChanged(System.EventArgs e)
        {
        }

        /// <summary>
        /// Forwards visibility changes to the virtual OnVisibleChanged.
        /// </summary>
        protected void OnVisibleChangedEventHandler(object sender, System.EventArgs e)
        {
            OnVisibleChanged(e);
        }

        public bool Visible
        {
            // Both accessors are bound dynamically against the engine's Visible property.
            get { return ((dynamic)m_drawEngine).Visible; }
            set { ((dynamic)m_drawEngine).Visible = value; }
        }


        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does any work; Dispose(false) leaves the engine and its
            // events untouched. DisconnectEvents receives the engine as dynamic, so its overload
            // is chosen by the engine's runtime type.
            if (disposing)
            {
                // Must disconnect all events 
                DisconnectEvents((dynamic)m_drawEngine);

                // The engine itself is disposed only when m_internalDrawEngine is true. Otherwise
                // the adapter only unhooks its events and leaves the engine alive.
                if (m_internalDrawEngine)
                    ((dynamic)m_drawEngine).Dispose();
            }
        }

        public virtual void Dispose()
        {
            // Runs the full managed cleanup in Dispose(bool).
            Dispose(true);
        }

        public bool IsHandleCreated
        {
            // Always false when there is no WinForms control, which includes every WPF-only
            // adapter.
            get { return null != m_drawEngineWinform ? m_drawEngineWinform.IsHandleCreated : false; }
        }

        public void SuspendLayout()
        {
            // Layout suspension applies only to the WinForms control; for WPF this does nothing.
            if (null != m_drawEngineWinform)
                m_drawEngineWinform.SuspendLayout();
        }
    }
}
