/*
 * Holds the display's current color theme and keeps the drawing in step with it. The constructor
 * stores the display and calls UpdateThemes, which loads the shared CommonColorMetrics for the
 * current type through ThemeColorUtility and hands them to the display. The color properties then
 * read from those metrics. Setting CurrentValue to a new type reloads the metrics, raises
 * ThemeChanged and posts a forced display refresh, in that order. UpdateTraceColors separately
 * paints each trace from the instance color tables picked by the current type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Types;

namespace Agilent.SA.Graph
{
	public class ColorThemes {
		#region Member
		/// <summary>
		/// Starts as ThreeD, matching the ThreeD metrics preloaded into m_colorMetrics, so the
		/// constructor's UpdateThemes loads that same theme again.
		/// </summary>
		ColorThemes.Type m_type = ColorThemes.Type.ThreeD;
		protected DisplayBase m_display;
		#endregion

		public enum Type {
			ThreeD,
			Flat,
			ThreeDM,
			FlatM
		}

		/// <summary>
		/// Flat and FlatAlt both give Flat, and any value not listed gives ThreeD. So FlatAlt →
		/// Flat → ConvertToTheme yields Flat, not FlatAlt.
		/// </summary>
		public Type ConvertToType(Themes theme)
		{
			switch (theme) {
				case Themes.Flat:
				case Themes.FlatAlt: return ColorThemes.Type.Flat;
				case Themes.ThreeDMono: return ColorThemes.Type.ThreeDM;
				case Themes.FlatMono: return ColorThemes.Type.FlatM;
				default: return ColorThemes.Type.ThreeD;
			}
		}

		/// <summary>
		/// Inverse mapping used by UpdateThemes; among the declared types only ThreeD reaches the
		/// default and yields Themes.ThreeD.
		/// </summary>
		public Themes ConvertToTheme(ColorThemes.Type colorType)
		{
			switch (colorType) {
				case ColorThemes.Type.Flat: return Themes.Flat;
				case ColorThemes.Type.ThreeDM: return Themes.ThreeDMono;
				case ColorThemes.Type.FlatM: return Themes.FlatMono;
				default: return Themes.ThreeD;
			}
		}

		#region ThemeChanged event
		public event EventHandler ThemeChanged;
		#endregion

		#region Constructor
		/// <summary>
		/// The display may be null here; UpdateThemes then still loads the metrics but pushes
		/// nothing to a display.
		/// </summary>
		public ColorThemes(DisplayBase display) {
			m_display = display;
			UpdateThemes(false);
		}
		#endregion

		#region Properties
        public void SafeRefreshDisplay() {
            // The cast converts DrawEngine's RefreshType value to the DrawEngineBase enum that
            // Refresh takes.
            m_display.SafeBeginInvoke(new MethodInvoker(() => { m_display.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)DrawEngine.RefreshType.ForceRefresh); }));
        }

        public ColorThemes.Type CurrentValue
        {
            get { return m_type; }
            set {
                // Assigning the current value does nothing: no reload, no event, no refresh.
                if (value != m_type)
                {
                    m_type = value;
                    // Metrics are reloaded before the event so handlers reading the color
                    // properties already see the new theme; needRefresh is false because the
                    // refresh below is posted separately.
                    UpdateThemes(false);

                    if (ThemeChanged != null)
                    {
                        // EventArgs is passed as null, so handlers must not read e.
                        ThemeChanged(this, null);
                    }

                    SafeRefreshDisplay();
                }
            }
        }

		#region Color properties
        /// <summary>
        /// The field initializer runs before the constructor body, so the color properties have
        /// values before the first UpdateThemes.
        /// </summary>
        CommonColorMetrics m_colorMetrics = ThemeColorUtility.Instance.GetColorMetrics(Themes.ThreeD);

        public virtual void UpdateAnnotColors()
        {
            var color = NormalAnnotColor;

            // Entries that are not SimpleTextDisplay are skipped; each match gets the
            // NormalAnnotColor read once above.
            for (var i = 0; i < m_display.TextDisplayList.Count; i++)
            {
                var disp = m_display.TextDisplayList[i] as SimpleTextDisplay;

                if (disp != null)
                {
                    disp.TextColor = color;
                }
            }
        }

        public virtual Color NormalAnnotColor { get { return m_colorMetrics.NormalAnnotColor; } }
        public virtual Color SkyBlueAnnotColor { get { return m_colorMetrics.SkyBlueAnnotColor; } }
        public virtual Color DeepBlueAnnotColor { get { return m_colorMetrics.DeepBlueAnnotColor; } }
        public virtual Color VioletAnnotColor { get { return m_colorMetrics.VioletAnnotColor; } }
        public virtual Color SelectColor { get { return m_colorMetrics.SelectColor; } }
        public virtual Color EditColor { get { return m_colorMetrics.EditColor; } }
        public Color YellowColor { get { return m_colorMetrics.YellowColor; } }
        public virtual Color PassColor { get { return m_colorMetrics.PassColor; } }
        public virtual Color FailColor { get { return m_colorMetrics.FailColor; } }
        public virtual Color MarginColor { get { return m_colorMetrics.MarginColor; } }
        public Color ValuePassColor { get { return m_colorMetrics.ValuePassColor; } }
        public Color ValueFailColor { get { return m_colorMetrics.ValueFailColor; } }
        public Color BarPassColor { get { return m_colorMetrics.BarPassColor; } }
        public Color BarFailColor { get { return m_colorMetrics.BarFailColor; } }

        /// <summary>
        /// Normal and dim tables are parallel by index: trace i uses entry i of both, so each dim
        /// array must be at least as long as its normal array.
        /// </summary>
        private Color[] m_trace3D = { Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 127), Color.FromArgb(255, 0, 95), Color.FromArgb(95, 0, 255) };
        private Color[] m_trace3DDim = { Color.FromArgb(165, 165, 0), Color.FromArgb(0, 165, 165), Color.FromArgb(165, 0, 165), Color.FromArgb(0, 165, 83), Color.FromArgb(165, 0, 62), Color.FromArgb(62, 0, 165) };

        private Color[] m_traceFlat = { Color.FromArgb(255, 162, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 127), Color.FromArgb(255, 0, 95), Color.FromArgb(95, 0, 255) };
        private Color[] m_traceFlatDim = { Color.FromArgb(165, 105, 0), Color.FromArgb(0, 165, 165), Color.FromArgb(165, 0, 165), Color.FromArgb(0, 165, 83), Color.FromArgb(165, 0, 62), Color.FromArgb(62, 0, 165) };

        private Color[] m_trace3DM = { Color.FromArgb(248, 248, 248), Color.FromArgb(229, 229, 229), Color.FromArgb(145, 145, 145), Color.FromArgb(222, 222, 222), Color.FromArgb(131, 131, 131), Color.FromArgb(83, 83, 83) };
        private Color[] m_trace3DMDim = { Color.FromArgb(161, 161, 161), Color.FromArgb(148, 148, 148), Color.FromArgb(93, 93, 93), Color.FromArgb(144, 144, 144), Color.FromArgb(84, 84, 84), Color.FromArgb(51, 51, 51) };

        /// <summary>
        /// A single entry, so UpdateTraceColors gives every trace black in the FlatM type.
        /// </summary>
        private Color[] m_traceFlatM = { Color.Black };
        private Color[] m_traceFlatMDim = { Color.Black };

        public Color BackColor { get { return m_colorMetrics.BackColor; } }

		#endregion Color properties
		#endregion Properties

		#region Method


		#region Private Method

		private delegate void VoidDelegate();

		private void UpdateTraceColors(Color[] theColor, Color[] dimColor) {
			for (int i = 0; i < m_display.Traces.Count; i++) {
				// Traces beyond the table fall back to entry 0. With six colors, trace index 6
				// gets theColor[0] and dimColor[0].
				if( i<theColor.Length ) {
					m_display.Traces[i].NormalColor = theColor[i]; 
					m_display.Traces[i].ViewColor = dimColor[i];
				}// if there are more traces than color, default to color 0
				else {
					m_display.Traces[i].NormalColor = theColor[0];
					m_display.Traces[i].ViewColor = dimColor[0];
				}
			}

			// FailColor and MarginColor read m_colorMetrics, so these sets reflect whichever theme
			// UpdateThemes last loaded; each call receives six copies of one color.
			Color[] altcolors = new Color[6];
			for(int i=0; i<6; i++)
				altcolors[i]=FailColor;
			m_display.CDraw.SetAltColors(altcolors);

			for(int i=0; i<6; i++)
				altcolors[i]=MarginColor;
			m_display.CDraw.SetMgnColors(altcolors);
		
		}
		#endregion

		#region Public Method
		protected virtual void UpdateTraceColors() {
			// Picks the table pair for m_type; the four cases cover every declared type.
			switch (m_type) {
                case ColorThemes.Type.ThreeD: UpdateTraceColors(m_trace3D, m_trace3DDim); break;
                case ColorThemes.Type.Flat: UpdateTraceColors(m_traceFlat, m_traceFlatDim); break;
                case ColorThemes.Type.ThreeDM: UpdateTraceColors(m_trace3DM, m_trace3DMDim); break;
                case ColorThemes.Type.FlatM: UpdateTraceColors(m_traceFlatM, m_traceFlatMDim); break;
			}
		}

        public virtual void UpdateThemes(bool needRefresh)
        {
            // The metrics come from a per-theme cache, so each call for a given theme returns the
            // same object.
            m_colorMetrics = ThemeColorUtility.Instance.GetColorMetrics(ConvertToTheme(m_type));

            if (m_display != null)
            {
                m_display.UpdateColors(m_colorMetrics, needRefresh);
            }
        }

		#endregion
		#endregion
	}
}
