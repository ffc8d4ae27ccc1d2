/*
 * Wraps the WinForms DrawEngineCtl so outside code can hook its drawing and layout stages without
 * subclassing it. Each draw-stage override first runs the base drawing step, then invokes the
 * matching public delegate field if one is set, passing the same DrawTraceEventArgs through.
 * Resize, bounds changes and AnnotationOn assignments are reported through events, and the scan
 * and fixed-flag properties pass straight through to CMap. SetStyle and OnVisibleChanged are
 * re-declared with new so they can be called from outside the control.
 */
using System;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Xsa.Presentation.DrawEngineBase
{
    public class GTCDrawEngineWinform : DrawEngineCtl
    {
        #region "Delegate Definition"
        public delegate void OnDrawTraceDelegate(DrawTraceEventArgs e);
        #endregion

        #region "Public Property"
        /// <summary>
        /// These are plain public delegate fields, not events: assigning with = replaces any
        /// earlier handler, and any caller may invoke or clear them. Each is null until assigned,
        /// and the matching override below checks for null before calling.
        /// </summary>
        public OnDrawTraceDelegate OnDrawAfterBackgroundCalled = null;
        /// <summary>
        /// Invoked from OnDrawAfterData, despite its shorter name.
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
        protected bool m_annotationOn = false;
        /// <summary>
        /// Created on the first bounds change that has a listener, then reused and overwritten on
        /// every later one, so handlers should copy Width and Height rather than keep the args
        /// object.
        /// </summary>
        protected SizeChangedCalledEventArgs m_sizeChangedEventArgs = null;
        #endregion

        #region "Event"
        public event EventHandler OnResizeCalled;
        public event EventHandler OnVisibleChangedCalled;
        #endregion

        #region Event Callback
        /// <summary>
        /// The base drawing step runs first, so the callback runs after whatever the base does and
        /// receives the same args object.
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

        #region "Public Method"
        /// <summary>
        /// Control.SetStyle is protected; hiding it with a public new method lets owners of this
        /// control change its ControlStyles flags from outside, such as double-buffering flags.
        /// </summary>
        public new void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }
        #endregion

        #region "Protected Event Fire"
        /// <summary>
        /// Runs the base resize handling before raising OnResizeCalled with the control as sender
        /// and the original EventArgs.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (OnResizeCalled != null)
            {
                OnResizeCalled(this, e);
            }
        }

        /// <summary>
        /// Because this is declared new instead of override, WinForms' own virtual dispatch of
        /// visibility changes does not reach it; OnVisibleChangedCalled is raised only when code
        /// calls this method directly through a GTCDrawEngineWinform reference.
        /// </summary>
        public new void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (OnVisibleChangedCalled != null)
            {
                OnVisibleChangedCalled(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Only forwards to the base; this class adds nothing of its own to release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region "Public property"
        /// <summary>
        /// Raised on every assignment to AnnotationOn, even when the value does not change, with
        /// EventArgs.Empty.
        /// </summary>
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
        /// SetBoundsCore runs for every location or size change, so RenderSizeChangedCalled fires
        /// even when only x or y moved; the reported width and height are the values passed in,
        /// e.g. 800 and 600, not read back from the control afterwards.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);

            if (this.RenderSizeChangedCalled != null)
            {
                if (this.m_sizeChangedEventArgs == null)
                {
                    this.m_sizeChangedEventArgs = new SizeChangedCalledEventArgs();
                }
                this.m_sizeChangedEventArgs.Height = height;
                this.m_sizeChangedEventArgs.Width = width;

                this.RenderSizeChangedCalled(this, this.m_sizeChangedEventArgs);
            }
        }
        #endregion

        /// <summary>
        /// To safely make a method calls on control thread for WinForms
        /// </summary>
        /// <param name="method">method delegate</param>
        public virtual void SafeBeginInvoke(MethodInvoker method)
        {
            // Marshals the call to this control's thread through ControlsHelper.SafeBeginInvoke;
            // the method is virtual, so a subclass may replace how calls are dispatched.
            ControlsHelper.SafeBeginInvoke(this, method);
        }

        #region "Protected member"
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's first scan state
        /// </summary>
        public int FirstScan
        {
            // These scan and fixed-flag properties read and write CMap directly with no disposal
            // check, unlike the WPF control, so their behaviour after disposal depends entirely on
            // CMap.
            get { return this.CMap.FirstScan; }
            set { this.CMap.FirstScan = value; }
        }
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's last scan state
        /// </summary>
        public int LastScan
        {
            get { return this.CMap.LastScan; }
            set { this.CMap.LastScan = value; }
        }
        /// <summary>
        /// standard getter and setter for ColumnarDataMap's max scan state
        /// </summary>
        public int MaxScans
        {
            get { return this.CMap.MaxScans; }
            set { this.CMap.MaxScans = value; }
        }

        /// <summary>
        /// Gets and Sets the IsHeightFixed property
        /// </summary>
        public bool IsHeightFixed
        {
            get { return this.CMap.IsHeightFixed; }
            set { this.CMap.IsHeightFixed = value; }
        }

        /// <summary>
        /// gets and sets the IsFirstScanFixed property
        /// </summary>
        public bool IsFirstScanFixed
        {
            get { return this.CMap.IsFirstScanFixed; }
            set { this.CMap.IsFirstScanFixed = value; }
        }
        #endregion
    }
}
