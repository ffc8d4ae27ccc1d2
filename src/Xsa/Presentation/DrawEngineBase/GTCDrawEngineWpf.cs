/*
 * Wraps the WPF DrawEngineCtl with the same hook surface as the WinForms wrapper: each draw-stage
 * override calls the base step and then the matching public delegate field, if set. It adds
 * WinForms-style BackColor and Visible properties mapped onto Background and Visibility, a
 * render-size event, and a dispatcher-aware SafeBeginInvoke. Dispose sets a disposing flag before
 * base disposal, and the CMap-backed scan properties check that flag so that reads return fixed
 * defaults and writes are dropped once disposal has begun.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class GTCDrawEngineWpf : DrawEngineCtl
    {
        #region "Delegate Definition"
        public delegate void OnDrawTraceDelegate(DrawTraceEventArgs e);
        #endregion

        #region "Public Property"
        /// <summary>
        /// Public delegate fields rather than events: = replaces any earlier handler, and each is
        /// null until assigned, which the overrides check before invoking.
        /// </summary>
        public OnDrawTraceDelegate OnDrawAfterBackgroundCalled = null;
        /// <summary>
        /// Called from OnDrawAfterData.
        /// </summary>
        public OnDrawTraceDelegate OnDrawAfterCalled = null;
        public OnDrawTraceDelegate OnDrawAfterDataTraceCalled = null;
        public OnDrawTraceDelegate OnDrawAfterMarkerCalled = null;
        public OnDrawTraceDelegate OnDrawAfterMarkerInxCalled = null;

        public OnDrawTraceDelegate OnDrawBeforeBackgroundCalled = null;
        public OnDrawTraceDelegate OnDrawBeforeDataCalled = null;
        public OnDrawTraceDelegate OnDrawBeforeDataTraceCalled = null;
        public OnDrawTraceDelegate OnDrawBeforeMarkerCalled = null;
        public OnDrawTraceDelegate OnDrawBeforeMarkerInxCalled = null;

        public OnDrawTraceDelegate OnDrawCustomMarkerCalled = null;

        public OnDrawTraceDelegate OnDrawMoveMarkerInxCalled = null;
        #endregion

        #region "Protected member"
        /// <summary>
        /// Set to true at the start of Dispose and never reset; the CMap-backed properties below
        /// test it to stop touching CMap once disposal has started.
        /// </summary>
        protected bool m_disposing = false;

        protected bool m_annotationOn = false;
        /// <summary>
        /// Created on the first render-size change that has a listener and then reused, with its
        /// Width and Height overwritten on each change; handlers should copy the values instead of
        /// keeping the object.
        /// </summary>
        protected SizeChangedCalledEventArgs m_sizeChangedEventArgs = null;
        #endregion

        #region Event Callback
        /// <summary>
        /// Same order as every override here: the base drawing step completes first, then the
        /// optional callback receives the same args.
        /// </summary>
        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            base.OnDrawAfterBackground(e);

            if (OnDrawAfterBackgroundCalled != null)
            {
                OnDrawAfterBackgroundCalled(e);
            }
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);

            if (OnDrawAfterCalled != null)
            {
                OnDrawAfterCalled(e);
            }
        }

        protected override void OnDrawAfterDataTrace(DrawTraceEventArgs e)
        {
            base.OnDrawAfterDataTrace(e);

            if (OnDrawAfterDataTraceCalled != null)
            {
                OnDrawAfterDataTraceCalled(e);
            }
        }

        protected override void OnDrawAfterMarker(DrawTraceEventArgs e)
        {
            base.OnDrawAfterMarker(e);

            if (OnDrawAfterMarkerCalled != null)
            {
                OnDrawAfterMarkerCalled(e);
            }
        }

        protected override void OnDrawAfterMarkerInx(DrawTraceEventArgs e)
        {
            base.OnDrawAfterMarkerInx(e);

            if (OnDrawAfterMarkerInxCalled != null)
            {
                OnDrawAfterMarkerInxCalled(e);
            }
        }

        protected override void OnDrawBeforeBackground(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeBackground(e);
            if (OnDrawBeforeBackgroundCalled != null)
            {
                OnDrawBeforeBackgroundCalled(e);
            }
        }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeData(e);

            if (OnDrawBeforeDataCalled != null)
            {
                OnDrawBeforeDataCalled(e);
            }
        }

        protected override void OnDrawBeforeDataTrace(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeDataTrace(e);

            if (OnDrawBeforeDataTraceCalled != null)
            {
                OnDrawBeforeDataTraceCalled(e);
            }
        }

        protected override void OnDrawBeforeMarker(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeMarker(e);

            if (OnDrawBeforeMarkerCalled != null)
            {
                OnDrawBeforeMarkerCalled(e);
            }
        }

        protected override void OnDrawBeforeMarkerInx(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeMarkerInx(e);

            if (OnDrawBeforeMarkerInxCalled != null)
            {
                OnDrawBeforeMarkerInxCalled(e);
            }
        }

        protected override void OnDrawCustomMarker(DrawTraceEventArgs e)
        {
            base.OnDrawCustomMarker(e);

            if (OnDrawCustomMarkerCalled != null)
            {
                OnDrawCustomMarkerCalled(e);
            }
        }

        protected override void OnDrawMoveMarkerInx(DrawTraceEventArgs e)
        {
            base.OnDrawMoveMarkerInx(e);

            if (OnDrawMoveMarkerInxCalled != null)
            {
                OnDrawMoveMarkerInxCalled(e);
            }
        }
        #endregion

        #region "Public property"
        /// <summary>
        /// Sets and retrieves the back color of the Draw Engine
        /// </summary>
        public Color BackColor
        {
            get
            {
                // Only a SolidColorBrush has a single colour to report; for any other brush, or no
                // Background at all, the getter returns opaque white (alpha, red, green and blue
                // all 255).
                if (this.Background is SolidColorBrush)
                {
                    return ((SolidColorBrush)this.Background).Color;
                }

                return Color.FromArgb(255,255,255,255); 
            }

            set
            {
                // Each assignment creates a new SolidColorBrush, so reading BackColor right after
                // setting it returns the colour just set.
                this.Background = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Sets and retrieves the visible attribute of the the Draw Engine.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Only Visibility.Visible counts as true; both Hidden and Collapsed read as false.
                return (this.Visibility == Visibility.Visible) ? true : false;
            }

            set
            {
                // false maps to Hidden, not Collapsed, so the control keeps its layout space while
                // invisible.
                this.Visibility = (value == true) ? Visibility.Visible : Visibility.Hidden;
            }
        }
        #endregion

        /// <summary>
        /// Marks the control as disposing before it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag is set before base.Dispose so that any property read during base disposal
            // already sees it and avoids CMap.
            this.m_disposing = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// True from the moment Dispose starts; there is no separate disposed state.
        /// </summary>
        public bool Disposing
        {
            get
            {
                return this.m_disposing;
            }
        }

        #region "Public property"
        public event EventHandler AnnotationOnCalled;

        /// <summary>
        /// Indicates whether annotation is on.
        /// </summary>
        public bool AnnotationOn
        {
            get
            {
                return this.m_annotationOn;
            }

            set
            {
                this.m_annotationOn = value;

                if (AnnotationOnCalled != null)
                {
                    AnnotationOnCalled(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region "Public Event"
        public event SizeChangedCalledEventHandler RenderSizeChangedCalled;

        /// <summary>
        /// Reports the new render size in device-independent units from sizeInfo.NewSize after the
        /// base handling; e.g. growing to 640 by 480 sets Width 640 and Height 480 on the shared
        /// args object.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            if (this.RenderSizeChangedCalled != null)
            {
                if (this.m_sizeChangedEventArgs == null)
                {
                    this.m_sizeChangedEventArgs = new SizeChangedCalledEventArgs();
                }
                this.m_sizeChangedEventArgs.Height = sizeInfo.NewSize.Height;
                this.m_sizeChangedEventArgs.Width = sizeInfo.NewSize.Width;

                this.RenderSizeChangedCalled(this, this.m_sizeChangedEventArgs);
            }
        }
        #endregion

        /// <summary>
        /// To safely make a method calls on the dispatcher thread
        /// </summary>
        /// <param name="method">method delegate</param>
        public virtual void SafeBeginInvoke(Delegate method)
        {
            // A null delegate throws ArgumentNullException immediately, whichever thread the call
            // comes from.
            if (method == null)
                throw new ArgumentNullException("method delegate argument");

            // On the dispatcher thread the delegate runs synchronously through DynamicInvoke with
            // no arguments, so it must take no parameters and any exception it throws comes back
            // wrapped in TargetInvocationException.
            if (this.Dispatcher.CheckAccess() == true)
            {
                method.DynamicInvoke();
            }
            else
            {
                // From another thread the delegate is queued on the dispatcher at normal priority
                // and this method returns without waiting for it to run.
                this.Dispatcher.BeginInvoke(method);
            }
        }

        #region "Protected member"
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's first scan state
        /// </summary>
        public int FirstScan
        {
            // While disposing, the getters return 0 for scan counts and true for the fixed flags,
            // and setters silently ignore the value, so these properties do not reach CMap once
            // Dispose has begun.
            get { return this.m_disposing == true ? 0 : this.CMap.FirstScan; }
            set { if (this.m_disposing == false) this.CMap.FirstScan = value; }
        }
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's last scan state
        /// </summary>
        public int LastScan
        {
            get { return this.m_disposing == true ? 0 : this.CMap.LastScan; }
            set { if (this.m_disposing == false) this.CMap.LastScan = value; }
        }
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's max scan state
        /// </summary>
        public int MaxScans
        {
            get { return this.m_disposing == true ? 0 : this.CMap.MaxScans; }
            set { if (this.m_disposing == false) this.CMap.MaxScans = value; }
        }

        /// <summary>
        /// Gets and Sets the IsHeightFixed property
        /// </summary>
        public bool IsHeightFixed
        {
            get { return this.m_disposing == true ? true : this.CMap.IsHeightFixed; }
            set { if (this.m_disposing == false) this.CMap.IsHeightFixed = value; }
        }

        /// <summary>
        /// gets and sets the IsFirstScanFixed property
        /// </summary>
        public bool IsFirstScanFixed
        {
            get { return (this.m_disposing == true) ? true : this.CMap.IsFirstScanFixed; }
            set { if (this.m_disposing == false) this.CMap.IsFirstScanFixed = value; }
        }
        #endregion
    }
}
