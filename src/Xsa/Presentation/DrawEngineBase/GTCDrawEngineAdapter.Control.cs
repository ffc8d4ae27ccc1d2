/*
 * Gives a WinForms-style control surface (size, layout, font, colours, invalidation, docking) over
 * a draw engine that is either a WinForms DrawEngineCtl or a WPF GTCDrawEngineWpf. Most members
 * test m_drawEngineWinform: when it is set the call goes to that control, otherwise to
 * m_drawEngineWpf, converting Font, Padding, Color and sizes between the two frameworks. Members
 * with no WPF counterpart return a neutral default such as DockStyle.None, point (0,0) or
 * AnchorStyles.None, and their setters do nothing. Name, TabIndex, Disposing, FirstScan and the
 * annotation state read m_drawEngine, which SetEngineControl rebinds along with its event hookups.
 */
using System;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Font = System.Drawing.Font;
using FontFamilyConverter = System.Windows.Media.FontFamilyConverter;
using Control = System.Windows.Forms.Control;
using ContainerControl = System.Windows.Forms.ContainerControl;
using DockStyle = System.Windows.Forms.DockStyle;
using Padding = System.Windows.Forms.Padding;
using WpfControl = System.Windows.Controls.Control;
using AnchorStyles = System.Windows.Forms.AnchorStyles;
using AutoScaleMode = System.Windows.Forms.AutoScaleMode;
using DependencyObject = System.Windows.DependencyObject;
using VerticalAlignment = System.Windows.VerticalAlignment;
using SizeF = System.Drawing.SizeF;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using FrameworkPropertyMetadata = System.Windows.FrameworkPropertyMetadata;
using FrameworkElement = System.Windows.FrameworkElement;
using Color = Xsa.Presentation.BaseColor.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Brush = System.Windows.Media.Brush;
using Math = System.Math;
using Convert = System.Convert;
using Thickness = System.Windows.Thickness;
using FontFamily = System.Windows.Media.FontFamily;
using UIElement = System.Windows.UIElement;
using ResourceDictionary = System.Windows.ResourceDictionary;
using DependencyProperty = System.Windows.DependencyProperty;
using Agilent.SA.Graph.DrawEngine;

namespace Xsa.Presentation.DrawEngineBase
{
	/// <summary>
	/// FrameworkCoreのGTCDrawEngineAdapterをコピーし、WPFのGTCDrawEngineWpfに対応できるよう改良しています
	/// </summary>
	public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
	{
		#region - Property
		/// <summary>
		/// Does nothing when no WinForms engine is present, so children cannot be added to a WPF
		/// engine through this method.
		/// </summary>
		public void Add(Control ctrl) { if (m_drawEngineWinform != null) m_drawEngineWinform.Controls.Add(ctrl); }
		public string Name
		{
			get
			{
				return m_drawEngine.Name;
			}
			set
			{
				m_drawEngine.Name = value;
			}
		}
		public Size Size
		{
			get
			{
				// On WPF the double Width and Height are truncated by the int cast, so 120.7
				// becomes 120.
				return (m_drawEngineWinform == null ?
						new Size((int)m_drawEngine.Width, (int)m_drawEngine.Height) :
						((Control)m_drawEngineWinform).Size);
			}
			set
			{
				if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).Size = value;
			}
		}
		public void ResumeLayout(bool performLayout) { if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).ResumeLayout(performLayout); }
		public bool Disposing
		{
			get { return m_drawEngine.Disposing; }
		}
		public bool Created
		{
			get
			{
				return (m_drawEngineWinform == null ?
						((FrameworkElement)m_drawEngineWpf).IsLoaded :
						((Control)m_drawEngineWinform).Created);
			}
		}
		public event EventHandler VisibleChanged;
		/// <summary>
		/// Forwards the original sender and arguments to VisibleChanged subscribers, and does
		/// nothing when there are none.
		/// </summary>
		public void VisibleChangedEventHandler(object sender, EventArgs e)
		{
			if (VisibleChanged != null)
				VisibleChanged(sender, e);
		}

		public void Invalidate()
		{
			if (m_drawEngineWinform != null)
			{
				((Control)m_drawEngineWinform).Invalidate();
			}
			else
			{
				m_drawEngineWpf.InvalidateVisual();
			}
		}
		/// <summary>
		/// On WPF the flag has no counterpart and is dropped, so this behaves like the
		/// parameterless Invalidate.
		/// </summary>
		public void Invalidate(bool value)
		{
			if (m_drawEngineWinform != null)
			{
				((Control)m_drawEngineWinform).Invalidate(value);
			}
			else
			{
				m_drawEngineWpf.InvalidateVisual();
			}
		}
		public DockStyle Dock
		{
			get { return m_drawEngineWinform == null ? DockStyle.None : ((Control)m_drawEngineWinform).Dock; }
			set { if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).Dock = value; }
		}
		public void SetChildIndex(Control child, int newIndex) { if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).Controls.SetChildIndex(child, newIndex); }
		public void PerformLayout()
		{
			if (m_drawEngineWinform != null)
				((Control)m_drawEngineWinform).PerformLayout();
			else
				m_drawEngineWpf.UpdateLayout();
		}

		/// <summary>
		/// Holds a local copy that changes only through this setter or AnnotationOnEventHandler,
		/// and setting it does not write back to m_drawEngine.
		/// </summary>
		public virtual bool AnnotationOn
		{
			get
			{
				return m_annotationOn;
			}
			set
			{
				m_annotationOn = value;
			}
		}

		public void AnnotationOnEventHandler(object sender, EventArgs e)
		{
			// Pulls the engine's current annotation state into the local copy, so the copy stays
			// in step only while this handler is wired to the engine's change event.
			AnnotationOn = m_drawEngine.AnnotationOn;
		}

		public int TabIndex
		{
			get { return m_drawEngine.TabIndex; }
			set
			{
				m_drawEngine.TabIndex = value;
			}
		}
		public Point Location
		{
			get { return m_drawEngineWinform == null ? new Point(0, 0) : ((Control)m_drawEngineWinform).Location; }
			set { if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).Location = value; }
		}
		public Font Font
		{
			get
			{
				// Builds a GDI+ Font from the WPF family name and FontSize, passing the number
				// through unchanged, so a FontSize of 12 gives a 12-point Font.
				if (m_drawEngineWinform == null) {
					var column = new FontFamilyConverter();
					return new Font(column.ConvertToString(m_drawEngineWpf.FontFamily), (float)m_drawEngineWpf.FontSize);
				}
				return ((Control)m_drawEngineWinform).Font;
			}
			set
			{
				if (m_drawEngineWinform != null)
				{
					((Control)m_drawEngineWinform).Font = value;
				}
				else
				{
					// Only the family name is copied, so the size and style of the assigned Font
					// are not applied on WPF.
					m_drawEngineWpf.FontFamily = new FontFamily(value.Name);
				}
			}
		}
		public Color ForeColor
		{
			get
			{
				// The WPF branch casts Foreground to SolidColorBrush, so this getter needs a
				// solid-colour brush to be set.
				return (Color)((m_drawEngineWinform != null) ?
						((Control)m_drawEngineWinform).ForeColor :
						Color.ConvertToDraw(((SolidColorBrush)m_drawEngineWpf.Foreground).Color));
			}
			set
			{
				if (m_drawEngineWinform != null)
				{
					((Control)m_drawEngineWinform).ForeColor = (System.Drawing.Color)value;
				}
				else
				{
					m_drawEngineWpf.Foreground = new SolidColorBrush((System.Windows.Media.Color)value);
				}
			}
		}
		public virtual string Text
		{
			get
			{
				// WPF has no Text here, so the engine's Title stands in for it in both directions.
				return m_drawEngineWinform == null ? m_drawEngineWpf.Title : ((Control)m_drawEngineWinform).Text;
			}
			set
			{
				if (m_drawEngineWinform != null)
				{
					((Control)m_drawEngineWinform).Text = value;
				}
				else
				{
					m_drawEngineWpf.Title = value;
				}
			}
		}
		public Padding Margin
		{
			get
			{
				if (m_drawEngineWinform == null) {
					// Each side of the WPF Thickness is rounded with Math.Round, which rounds
					// halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
					return new Padding(Convert.ToInt32(Math.Round(m_drawEngineWpf.Margin.Left)),
						Convert.ToInt32(Math.Round(m_drawEngineWpf.Margin.Top)),
						Convert.ToInt32(Math.Round(m_drawEngineWpf.Margin.Right)),
						Convert.ToInt32(Math.Round(m_drawEngineWpf.Margin.Bottom)));
				}
				return ((Control)m_drawEngineWinform).Margin;
			}
			set
			{
				if (m_drawEngineWinform != null)
				{
					((Control)m_drawEngineWinform).Margin = value;
				}
				else
				{
					m_drawEngineWpf.Margin = new Thickness(value.Left, value.Top, value.Right, value.Bottom);
				}
			}
		}
		public int Bottom
		{
			get
			{
				// On WPF the value is the bottom edge of the engine's grid rectangle, rounded to
				// the nearest integer, not the bottom of the element's layout box.
				return m_drawEngineWinform != null ? ((Control)m_drawEngineWinform).Bottom : Convert.ToInt32(Math.Round(m_drawEngineWpf.CGrid.GridRectangle.Bottom));
			}
		}
		public AutoScaleMode AutoScaleMode
		{
			get { return m_drawEngineWinform == null ? AutoScaleMode.None : m_drawEngineWinform.AutoScaleMode; }
			set { if (m_drawEngineWinform != null) m_drawEngineWinform.AutoScaleMode = value; }
		}
		public AnchorStyles Anchor
		{
			get { return m_drawEngineWinform == null ? AnchorStyles.None : ((Control)m_drawEngineWinform).Anchor; }
			set { if (m_drawEngineWinform != null) ((Control)m_drawEngineWinform).Anchor = value; }
		}
		public SizeF AutoScaleDimensions
		{
			get
			{
				// On WPF this reports MaxWidth and MaxHeight as the dimensions, and the setter
				// below ignores new values.
				return m_drawEngineWinform == null ? new SizeF((float)m_drawEngineWpf.MaxWidth, (float)m_drawEngineWpf.MaxHeight) : m_drawEngineWinform.AutoScaleDimensions;
			}
			set { if (m_drawEngineWinform != null) m_drawEngineWinform.AutoScaleDimensions = value; }
		}
		/// <summary>
		/// On WPF a synchronous layout pass stands in for a WinForms repaint of invalidated areas.
		/// </summary>
		public void Update()
		{
			if (m_drawEngineWinform != null)
				((Control)m_drawEngineWinform).Update();
			else
				m_drawEngineWpf.UpdateLayout();
		}
		#endregion 

		#region - Method -
		/// <summary>
		/// Returns null when the adapter wraps a WPF engine.
		/// </summary>
		public DrawEngineCtl GetWinformDrawEngine()
		{
			return m_drawEngineWinform;
		}
		public static implicit operator Control(GTCDrawEngineAdapter gtcAdapter)
		{
			return gtcAdapter.FormsControl;
		}
		public static implicit operator DrawEngineCtl(GTCDrawEngineAdapter gtcAdapter)
		{
			// Casts whatever FormsControl returns, so a non-null value that is not a DrawEngineCtl
			// throws InvalidCastException.
			return (DrawEngineCtl)gtcAdapter.FormsControl;
		}
		/// <summary>
		/// Lets callers queue work on the UI thread without knowing which framework the engine
		/// uses.
		/// </summary>
		public virtual void SafeBeginInvoke(MethodInvoker method)
		{
			if (m_drawEngineWinform != null)
			{
				m_drawEngineWinform.SafeBeginInvoke(method);
			}
			else
			{
				m_drawEngineWpf.SafeBeginInvoke(method);
			}
		}
		public virtual void GetEngineControl(out GTCDrawEngineWpf gtcEngine)
		{
			gtcEngine = m_drawEngineWpf;
		}
		public virtual void SetEngineControl(GTCDrawEngineWpf gtcEngine)
		{
			// Events are detached from the old engine before the references change, so the old
			// engine keeps no handlers into this adapter and the new one is hooked up exactly
			// once.
			DisconnectEvents(m_drawEngine);
			m_drawEngineWpf = gtcEngine;
			// Only the WPF reference and m_drawEngine are replaced; m_drawEngineWinform is left as
			// it is, so any member that checks it first still prefers the WinForms control when
			// one exists.
			m_drawEngine = m_drawEngineWpf;
			ConnectEvents(m_drawEngine);
		}
		public virtual bool IsControlLoaded() 
		{
			// WinForms counts as loaded once its window handle exists, which is a different test
			// from the Created property above.
			return m_drawEngineWinform != null ? ((Control)m_drawEngineWinform).IsHandleCreated : m_drawEngineWpf.IsLoaded;
		}
		public int FirstScan
		{
			get
			{
				return m_drawEngine.FirstScan;
			}
			set
			{
				m_drawEngine.FirstScan = value;
			}
		}
		#endregion
	}
}
