/*
 * Base control for metrics panels that holds the panel's theme and color settings and paints a
 * dirty marker over whatever the base paint draws. Setting Theme stores the value and raises
 * OnThemeChanged through the overridable DoThemeChange. The palette and select-color getters read
 * the stored theme on every call, so they follow a new theme at once. Every paint runs
 * DrawDirtyMarker after the base paint. AnnotationOn shows or hides direct Label and ListView
 * children, and clicks are forwarded, with the parent control as sender, to the container form
 * service when one is registered.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph
{
	public class MetricsDisplayBase : UserControl
	{
		private System.ComponentModel.Container components = null;

		protected SimpleTextDisplay m_dirtyMarker;
		protected Font m_dirtyMarkerFont;
		private Color m_metricsBackColor = Color.Black;
		private Color m_metricsTextColor = Color.White;
		private Color m_metricsRedColor = Color.Red;
		private Color m_metricsAquaColor = Color.Aqua;
		private Color m_metricsYellowColor = Color.Yellow;
		private Color m_metricsWhiteColor = Color.White;

        public event ThemeChangedHandler OnThemeChanged;

        public delegate void ThemeChangedHandler(Object sender, EventArgs e);

        /// <summary>
        /// Bright and dim palettes are parallel: entry i of m_trace3D pairs with entry i of
        /// m_trace3DDim, and the flat and ThreeDM sets pair the same way, so a caller can take the
        /// same index from MetricsTraceColors and MetricsTraceDimColors.
        /// </summary>
        private Color[] m_trace3D = new Color[]
		{
			Color.FromArgb(255, 255, 0),
			Color.FromArgb(0, 255, 255),
			Color.FromArgb(255, 0, 255),
			Color.FromArgb(0, 255, 127),
			Color.FromArgb(255, 0, 95),
			Color.FromArgb(95, 0, 255),
		};
		private Color[] m_trace3DDim = new Color[]
		{
			Color.FromArgb(165, 165, 0),
			Color.FromArgb(0, 165, 165),
			Color.FromArgb(165, 0, 165),
			Color.FromArgb(0, 165, 83),
			Color.FromArgb(165, 0, 62),
			Color.FromArgb(62, 0, 165),
		};
		private Color[] m_traceFlat = new Color[]
		{
			Color.FromArgb(255, 162, 0),
			Color.FromArgb(0, 255, 255),
			Color.FromArgb(255, 0, 255),
			Color.FromArgb(0, 255, 127),
			Color.FromArgb(255, 0, 95),
			Color.FromArgb(95, 0, 255),
		};
		private Color[] m_traceFlatDim = new Color[]
		{
			Color.FromArgb(165, 105, 0),
			Color.FromArgb(0, 165, 165),
			Color.FromArgb(165, 0, 165),
			Color.FromArgb(0, 165, 83),
			Color.FromArgb(165, 0, 62),
			Color.FromArgb(62, 0, 165),
		};

		private Color[] m_trace3DM = new Color[]
		{
			Color.FromArgb(248, 248, 248),
			Color.FromArgb(229, 229, 229),
			Color.FromArgb(145, 145, 145),
			Color.FromArgb(222, 222, 222),
			Color.FromArgb(131, 131, 131),
			Color.FromArgb(83, 83, 83),
		};
		private Color[] m_trace3DMDim = new Color[]
		{
			Color.FromArgb(161, 161, 161),
			Color.FromArgb(148, 148, 148),
			Color.FromArgb(93, 93, 93),
			Color.FromArgb(144, 144, 144),
			Color.FromArgb(84, 84, 84),
			Color.FromArgb(51, 51, 51),
		};
		/// <summary>
		/// The fallback palettes, used for any theme not matched by name, hold a single entry, so
		/// palette length depends on the theme.
		/// </summary>
		private Color[] m_traceFlatM = new Color[]
		{
			Color.Black,
		};
		private Color[] m_traceFlatMDim = new Color[]
		{
			Color.Black,
		};

		private Themes m_theme;
		protected bool m_annotationOn;

		#region constructor/dispose

		public MetricsDisplayBase()
		{
			InitializeComponent();
			// The marker starts with an empty rectangle and yellow text; its real position and
			// color are set again on each paint.
			m_dirtyMarker = new SimpleTextDisplay("*", 0, 0, 0, 0);
			m_dirtyMarker.Visible = true;
			m_dirtyMarker.TextColor = m_metricsYellowColor;
			m_annotationOn = true;
		}

		#endregion

		#region overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawDirtyMarker(e);
		}


		/// <summary>
		/// can be overriden in derived classes to change the location of the dirty marker relative
		/// to the metrics, or disable ("am I out of cal" marker) all together.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void DrawDirtyMarker(PaintEventArgs e)
		{
			// Position and color are recomputed on every paint, so a TextColor set directly on
			// DirtyMarker is replaced by MetricsYellowColor. The font is created on first paint
			// unless DirtyMarkerFont was assigned before.
			if (m_dirtyMarker.Visible)
			{
				if (m_dirtyMarkerFont == null)
				{
					m_dirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
				}
				// X follows the current width: a control 400 pixels wide puts the marker at x =
				// 380.
				m_dirtyMarker.X = (int)(this.Width * 0.95);
				m_dirtyMarker.Y = 10;
				m_dirtyMarker.TextColor = m_metricsYellowColor;
				m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
			}
		}
		#endregion

		// This method required for Win Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#region properties

		public Color[] MetricsTraceColors
		{
			get
			{
				Color[] retVal;
				// The ThreeD and Flat families share palettes with their Scpi variants, ThreeDM
				// has its own gray set, and every other theme gets the one-entry black palette.
				switch (m_theme)
				{
					case Themes.ThreeD:
					case Themes.ThreeDScpi:
						retVal = m_trace3D;
						break;
					case Themes.Flat:
					case Themes.FlatScpi:
						retVal = m_traceFlat;
						break;
					case Themes.ThreeDM:
						retVal = m_trace3DM;
						break;
					default:
						retVal = m_traceFlatM;
						break;
				}
				return retVal;
			}
		}
		public Color[] MetricsTraceDimColors
		{
			get
			{
				Color[] retVal;
				// Uses the same theme mapping as MetricsTraceColors and returns the dim
				// counterpart.
				switch (m_theme)
				{
					case Themes.ThreeD:
					case Themes.ThreeDScpi:
						retVal = m_trace3DDim;
						break;
					case Themes.Flat:
					case Themes.FlatScpi:
						retVal = m_traceFlatDim;
						break;
					case Themes.ThreeDM:
						retVal = m_trace3DMDim;
						break;
					default:
						retVal = m_traceFlatMDim;
						break;
				}
				return retVal;
			}
		}
		public Color MetricsSelectColor
		{
			get
			{
				Color retVal;
				// The ThreeD and Flat families select in pure green, ThreeDM in light gray and
				// other themes in black.
				switch (m_theme)
				{
					case Themes.ThreeD:
					case Themes.ThreeDScpi:
						retVal = Color.FromArgb(0, 255, 0);
						break;
					case Themes.Flat:
					case Themes.FlatScpi:
						retVal = Color.FromArgb(0, 255, 0);
						break;
					case Themes.ThreeDM:
						retVal = Color.FromArgb(0xdd, 0xdd, 0xdd);
						break;
					default:
						retVal = Color.Black;
						break;
				}
				return retVal;
			}
		}
		public Color MetricsBackColor
		{
			get { return m_metricsBackColor; }
			set { m_metricsBackColor = value; }
		}
		public Color MetricsTextColor
		{
			get { return m_metricsTextColor; }
			set { m_metricsTextColor = value; }
		}
		public Color MetricsRedColor
		{
			get { return m_metricsRedColor; }
			set { m_metricsRedColor = value; }
		}
		public Color MetricsAquaColor
		{
			get { return m_metricsAquaColor; }
			set { m_metricsAquaColor = value; }
		}
		public Color MetricsYellowColor
		{
			get { return m_metricsYellowColor; }
			set { m_metricsYellowColor = value; }
		}
		public Color MetricsWhiteColor
		{
			get { return m_metricsWhiteColor; }
			set { m_metricsWhiteColor = value; }
		}

		public SimpleTextDisplay DirtyMarker
		{
			get
			{
				return m_dirtyMarker;
			}
		}
		public Font DirtyMarkerFont
		{
			get { return m_dirtyMarkerFont; }
			set { m_dirtyMarkerFont = value; }
		}
		public Brush WhiteBrush
		{
			// Brushes come from the factory cache keyed by color, so repeated reads for one color
			// return the same shared instance.
			get { return PenBrushFontFactory.GetSolidBrush(m_metricsWhiteColor); }
		}

		public Brush RedBrush
		{
			get { return PenBrushFontFactory.GetSolidBrush(m_metricsRedColor); }
		}

		public Themes Theme
		{
			get { return m_theme; }
			set 
			{ 
				// The event is raised on every assignment, including one that repeats the current
				// theme.
				m_theme = value;
				DoThemeChange();
			}
		}

        protected virtual void DoThemeChange()
        {
            if (OnThemeChanged != null)
            {
                OnThemeChanged(this, new System.EventArgs());
            }
        }

		public virtual bool AnnotationOn
		{
			get { return m_annotationOn; }
			set
			{
				// Only a real change acts. The loop reaches direct children only, not controls
				// nested inside them, and Invalidate then queues a repaint of this control.
				if (m_annotationOn != value)
				{
					m_annotationOn = value;
					// turn off / on children that are labels.
					foreach (Control childControl in Controls)
					{
						if (childControl is Label || childControl is ListView)
						{
							childControl.Visible = value;
						}
					}
					Invalidate();
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// raise event when it's clicked
			IFormsPresentation containerForm = InstrumentServiceProvider.GetService<IContainerForm>() as IFormsPresentation;
			// The service is looked up on each click; if none is registered or it does not
			// implement IFormsPresentation, the click is not forwarded. The parent, not this
			// control, is passed as sender.
			if (containerForm != null)
				containerForm.ControlClicked(this.Parent, e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			// raise event when it's double clicked
			IFormsPresentation containerForm = InstrumentServiceProvider.GetService<IContainerForm>() as IFormsPresentation;
			// Uses the same lookup and the same parent-as-sender rule as OnClick.
			if (containerForm != null)
				containerForm.ControlDoubleClicked(this.Parent, e);
		}
		#endregion
	}

}
