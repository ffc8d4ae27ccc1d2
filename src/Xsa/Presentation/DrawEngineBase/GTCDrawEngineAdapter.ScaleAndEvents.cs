/*
 * Exposes the wrapped drawing engine's axis-scale settings through the adapter and re-raises
 * drawing, mouse and drag notifications as the adapter's own events. Each scale property reads and
 * writes m_drawEngine directly, so the adapter keeps no copy and the values always reflect the
 * wrapped engine's state. Each event has a protected handler of matching shape that checks for
 * subscribers and then invokes the event with the sender and arguments it received. Mouse and drag
 * handlers are overloaded for both Windows Forms and WPF argument types, and the two overloads
 * feed one shared event.
 */
using System;

namespace Xsa.Presentation.DrawEngineBase
{
	public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
	{
		/// <summary>
		/// The X-axis limits are plain pass-throughs with no range check here, so nothing in the
		/// adapter stops SclXDataMin from being set above SclXDataMax. Any rule about their order
		/// is left to the wrapped engine.
		/// </summary>
		public double SclXDataMax
		{
			get
			{
				return m_drawEngine.SclXDataMax;
			}
			set
			{
				m_drawEngine.SclXDataMax = value;
			}
		}

		public double SclXDataMin
		{
			get
			{
				return m_drawEngine.SclXDataMin;
			}
			set
			{
				m_drawEngine.SclXDataMin = value;
			}
		}

		public XAxisType SclXStyle
		{
			get
			{
				return m_drawEngine.SclXStyle;
			}
			set
			{
				m_drawEngine.SclXStyle = value;
			}
		}

		/// <summary>
		/// Same pass-through pattern for the Y axis: a set followed by a get returns whatever the
		/// wrapped engine kept, not a value cached by the adapter.
		/// </summary>
		public YCoordType SclYCoordinate
		{
			get
			{
				return m_drawEngine.SclYCoordinate;
			}
			set
			{
				m_drawEngine.SclYCoordinate = value;
			}
		}

		public double SclYMax
		{
			get
			{
				return m_drawEngine.SclYMax;
			}
			set
			{
				m_drawEngine.SclYMax = value;
			}
		}

		public double SclYMin
		{
			get
			{
				return m_drawEngine.SclYMin;
			}
			set
			{
				m_drawEngine.SclYMin = value;
			}
		}

		public YAxisType SclYStyle
		{
			get
			{
				return m_drawEngine.SclYStyle;
			}
			set
			{
				m_drawEngine.SclYStyle = value;
			}
		}

		/// <summary>
		/// The sender given to the handler is passed on unchanged, so subscribers see that object
		/// rather than the adapter unless the caller passes the adapter. With no subscribers the
		/// handler does nothing.
		/// </summary>
		public event DrawAfterBackgroundEventHandler DrawAfterBackground;

		protected void GTCDrawAfterBackgroundEventHandler(object sender, EventArgs e)
		{
			if (this.DrawAfterBackground != null)
			{
				this.DrawAfterBackground(sender, e);
			}
		}

		public event DrawAfterDataEventHandler DrawAfterData;

		protected void GTCDrawAfterDataEventHandler(object sender, EventArgs e)
		{
			if (this.DrawAfterData != null)
			{
				this.DrawAfterData(sender, e);
			}
		}

		public event DrawAfterDataTraceEventHandler DrawAfterDataTrace;

		protected void GTCDrawAfterDataTraceEventHandler(object sender, EventArgs e)
		{
			if (this.DrawAfterDataTrace != null)
			{
				this.DrawAfterDataTrace(sender, e);
			}
		}

		public event DrawAfterMarkerEventHandler DrawAfterMarker;

		protected void GTCDrawAfterMarkerEventHandler(object sender, EventArgs e)
		{
			if (this.DrawAfterMarker != null)
			{
				this.DrawAfterMarker(sender, e);
			}
		}

		public event DrawAfterMarkerInxEventHandler DrawAfterMarkerInx;

		protected void GTCDrawAfterMarkerInxEventHandler(object sender, EventArgs e)
		{
			if (this.DrawAfterMarkerInx != null)
			{
				this.DrawAfterMarkerInx(sender, e);
			}
		}

		public event DrawBeforeBackgroundEventHandler DrawBeforeBackground;

		protected void GTCDrawBeforeBackgroundEventHandler(object sender, EventArgs e)
		{
			if (this.DrawBeforeBackground != null)
			{
				this.DrawBeforeBackground(sender, e);
			}
		}

		public event DrawBeforeDataEventHandler DrawBeforeData;

		protected void GTCDrawBeforeDataEventHandler(object sender, EventArgs e)
		{
			if (this.DrawBeforeData != null)
			{
				this.DrawBeforeData(sender, e);
			}
		}

		public event DrawBeforeDataTraceEventHandler DrawBeforeDataTrace;

		protected void GTCDrawBeforeDataTraceEventHandler(object sender, EventArgs e)
		{
			if (this.DrawBeforeDataTrace != null)
			{
				this.DrawBeforeDataTrace(sender, e);
			}
		}

		public event DrawBeforeMarkerEventHandler DrawBeforeMarker;

		protected void GTCDrawBeforeMarkerEventHandler(object sender, EventArgs e)
		{
			if (this.DrawBeforeMarker != null)
			{
				this.DrawBeforeMarker(sender, e);
			}
		}

		public event DrawBeforeMarkerInxEventHandler DrawBeforeMarkerInx;

		protected void GTCDrawBeforeMarkerInxEventHandler(object sender, EventArgs e)
		{
			if (this.DrawBeforeMarkerInx != null)
			{
				this.DrawBeforeMarkerInx(sender, e);
			}
		}

		public event DrawCustomMarkerEventHandler DrawCustomMarker;

		protected void GTCDrawCustomMarkerEventHandler(object sender, EventArgs e)
		{
			if (this.DrawCustomMarker != null)
			{
				this.DrawCustomMarker(sender, e);
			}
		}

		public event DrawMoveMarkerInxEventHandler DrawMoveMarkerInx;

		protected void GTCDrawMoveMarkerInxEventHandler(object sender, EventArgs e)
		{
			if (this.DrawMoveMarkerInx != null)
			{
				this.DrawMoveMarkerInx(sender, e);
			}
		}

		/// <summary>
		/// MouseDown is typed as plain EventHandler so that one event can carry either Windows
		/// Forms MouseEventArgs or WPF MouseButtonEventArgs, since both derive from EventArgs.
		/// </summary>
		public event EventHandler MouseDown;

		protected void MouseDownEventHandler(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.MouseDown != null)
			{
				this.MouseDown(sender, e);
			}
		}

		/// <summary>
		/// This WPF overload raises the same event as the Windows Forms overload above, so a
		/// subscriber must test the runtime type of e before reading button or position data.
		/// </summary>
		protected void MouseDownEventHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (this.MouseDown != null)
			{
				this.MouseDown(sender, e);
			}
		}

		/// <summary>
		/// Both drag argument types reach one event. The args object is passed by reference, so a
		/// subscriber that sets a drop effect on it changes the original args seen by the event's
		/// source.
		/// </summary>
		public event EventHandler DragEnter;

		protected void DragEnterEventHandler(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (this.DragEnter != null)
			{
				this.DragEnter(sender, e);
			}
		}

		protected void DragEnterEventHandler(object sender, System.Windows.DragEventArgs e)
		{
			if (this.DragEnter != null)
			{
				this.DragEnter(sender, e);
			}
		}

		public event EventHandler DragOver;

		protected void DragOverEventHandler(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (this.DragOver != null)
			{
				this.DragOver(sender, e);
			}
		}

		protected void DragOverEventHandler(object sender, System.Windows.DragEventArgs e)
		{
			if (this.DragOver != null)
			{
				this.DragOver(sender, e);
			}
		}

		public event EventHandler DragDrop;

		protected void DragDropEventHandler(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (this.DragDrop != null)
			{
				this.DragDrop(sender, e);
			}
		}

		protected void DragDropEventHandler(object sender, System.Windows.DragEventArgs e)
		{
			if (this.DragDrop != null)
			{
				this.DragDrop(sender, e);
			}
		}

		/// <summary>
		/// Virtual, so a subclass can act before, after or instead of the wrapped engine. The base
		/// version passes all five arguments through unchanged.
		/// </summary>
		public virtual void IMarkerLink_MoveMarker(int iMkr, double zPos, string zUnit, double segPos, string segUnit)
		{
			m_drawEngine.IMarkerLink_MoveMarker(iMkr, zPos, zUnit, segPos, segUnit);
		}

		/// <summary>
		/// Also virtual and forwarded as is; the adapter does no invalidation of its own here.
		/// </summary>
		public virtual void ITraceAbove_InvalidateControl()
		{
			m_drawEngine.ITraceAbove_InvalidateControl();
		}
	}
}
