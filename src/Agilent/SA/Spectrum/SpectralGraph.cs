/*
 * Draws a spectrum analyzer graph on top of DisplayBase and keeps its frequency settings,
 * annotation text and optional marker lines in step. Whenever start/stop frequency, sweep time,
 * zero-span start or x scale changes, UpdateConfig recomputes the x range: the frequencies minus
 * any frequency offset, or a time window when stop is not above start. It then pushes the
 * unshifted values to the bottom annotation. The drawing overrides layer status text, lazily
 * created vertical lines, peak threshold, dBFS text, the mask and the carrier info lines onto the
 * base rendering. Mouse and drag overrides hand events to the mask only while it is on and has a
 * selected marker, and fall back to the base otherwise. StatusDisplay lays out the RBW, VBW,
 * frequency offset and sweep time rows under the graticule. XDisplay formats its value as
 * frequency or time.
 */
using System;
using System.Drawing;
using Agilent.SA.Graph;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Spectrum 
{
	/// <summary>
	/// Summary description for SpectralGraph.
	/// </summary>
	[System.ComponentModel.Description("This is the General Spectral display object")]
	public class SpectralGraph : DisplayBase
	{
        /// <summary>
        /// Raw start frequency as set through StartFreq or StartStopFreq; UpdateConfig derives the
        /// x range from it and m_stopFreq.
        /// </summary>
        private double m_startFreq = 0.0;
        private double m_stopFreq = 0.0;
        /// <summary>
        /// The x range actually handed to SetUpXRange: either the frequencies shifted by the
        /// offset, or the zero-span time window.
        /// </summary>
        protected double m_startFreqXRange = 0.0;
        protected double m_stopFreqXRange = 0.0;
        /// <summary>
        /// Origin of the time axis used only when UpdateConfig sees stop &lt;= start.
        /// </summary>
        private double m_zeroSpanStart = 0.0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Owns the x axis annotation items; the same item objects are also added to m_annotList
		/// and bound to XLeftText/XRightText, so a value written here shows everywhere they are
		/// used.
		/// </summary>
		private StatusDisplay m_status;
		/// <summary>
		/// Its FirstLine and Result strings feed MarkerReadOut, and UpdateMarkerText refreshes it
		/// before each marker text update.
		/// </summary>
		private ResultDisplay m_resultDisplay;
		private TextDisplay m_refOffset = null;
		private TextDisplay m_elecAtt = null;
		private TextDisplay m_mechAtt = null;
		private TextDisplay m_dBFs = null;
        /// <summary>
        /// Not created here: Initialize takes it from the base's horizontal display lines.
        /// </summary>
        protected HorizDisplayLine m_trigLevelLine = null;
        protected HorizDisplayLine m_pkThresholdLine = null;
        protected CommonPeakExcursionDisplay m_pkExcDisplay = null;
        protected VertDisplayLine m_trigTimeLine = null;
		/// <summary>
		/// a place holder for font that will appear all over the place on the screen
		/// </summary>
		Font m_theFont = null;

		/// <summary>
		/// Collection of Carrier info lines for the channel and carrier power instruments (TruSignal).
		/// </summary>
		CarrierInfoCollection _infoCollection = null;
        /// <summary>
        /// Drawn before _infoCollection in OnDrawAfterData and recolored on each theme change.
        /// </summary>
        SubBlockInfoCollection _subBlockInfoCollection = null;

        /// <summary>
        /// Null until first read through RefLine; OnDrawAfterData and ThemesChanged skip it while
        /// null.
        /// </summary>
        VertDisplayLine m_ref = null;
        VertDisplayLine m_start = null;
        VertDisplayLine m_stop = null;
        VertDisplayLine m_ref2 = null;
        VertDisplayLine m_nextPt = null;

        /// <summary>
        /// Only stored and returned through ForTraceZoom in this class.
        /// </summary>
        private bool m_traceZoom = false;


        /// <summary>
        /// Receives drawing calls around the data trace and decides whether mouse and drag events
        /// reach the base.
        /// </summary>
        private Mask m_mask = null;

        public SpectralGraph()
        {
            // Both constructors share the same setup; this one leaves the trace count to the base
            // default.
            Initialize();
        }

        /// <summary>
        /// The trace count goes to the base first, because Initialize then loops over the traces it
        /// created.
        /// </summary>
        public SpectralGraph(int numTraces)
            : base(numTraces)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Creates the designer container so Dispose has something to release.
            InitializeComponent();

            // Must exist before the lines below read its XAxis items for the marker readout and
            // axis labels.
            m_status = new StatusDisplay(Coordinate);
            m_title.Visible = false;

            m_resultDisplay = new ResultDisplay();
            // Uses the graph's own unit converter so marker results follow the same y unit as the
            // display.
            m_resultDisplay.YUnitConvert = YUnitConversion;

            YCenter.Name = "Atten";
            YCenter.Unit = "dB";
            YCenter.X = 240;

            // Binds the readout text objects once; later updates reach the readout through these
            // shared objects.
            MarkerReadOut.FirstLineText = m_resultDisplay.FirstLine;
            MarkerReadOut.SecondLineText = m_resultDisplay.Result;

            // The left/right axis texts are the same X1/X2 objects that UpdateX writes to.
            XLeftText = m_status.XAxis.X1;
            XRightText = m_status.XAxis.X2;

            // The unit is set before YRef copies it, so the reference readout starts in dBm.
            YUnitConversion.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            YRef.Name = "Ref";
            YRef.UnitType = YUnitConversion.CurrentUnit;
            // Starts at 240 / 2 = 120; YRef.Y is overwritten below once the graticule margin is
            // known.
            YRef.X = YCenter.X / 2;
            YRef.Y = YCenter.Y;

            m_refOffset = new TextDisplay("Ref Offset", "dB");
            m_refOffset.X = YRef.X;
            m_refOffset.Value = 0.0;

            m_elecAtt = new TextDisplay("Elec Atten:", "dB");
            m_elecAtt.Value = 0.0;
            m_elecAtt.Visible = false;

            m_mechAtt = new TextDisplay("Mech Atten:", "dB");
            m_mechAtt.Value = 0.0;
            m_mechAtt.Visible = false;

            m_dBFs = new TextDisplay("dBFS", "dB");
            // X stays at 275, but this Y is replaced by YRef.Y further down.
            m_dBFs.X = 275;
            m_dBFs.Y = 35;
            m_dBFs.Value = 0.0;
            m_dBFs.Visible = false;

            // trigger level line
            m_trigLevelLine = (HorizDisplayLine)HDisplayLines[1];
            // The line's label shows the fixed string "TRIG LVL" instead of a formatted value,
            // because UseExternalFormat is on.
            m_trigLevelLine.Label.UseExternalFormat = true;
            m_trigLevelLine.Label.Visible = true;
            m_trigLevelLine.Label.FormatedString = "TRIG LVL";
            m_trigLevelLine.Visible = false;

            // trigger time 
            m_trigTimeLine = new VertDisplayLine();
            // A new line owned by this graph, kept hidden until a caller makes it visible.
            m_trigTimeLine.Label.FormatedString = "TRIG";
            m_trigTimeLine.Label.UseExternalFormat = true;
            m_trigTimeLine.Label.Visible = true;
            m_trigTimeLine.Visible = false;
            m_trigTimeLine.LineColor = Themes.SkyBlueAnnotColor;
            // Keeps the line from being drawn when its value falls outside the visible x range.
            m_trigTimeLine.HideOffscreenLine = true;

            // peak threshold
            m_pkThresholdLine = new HorizDisplayLine();
            // Opaque green; its label also uses external formatting, so the caller supplies the
            // text.
            m_pkThresholdLine.LineColor = Color.FromArgb(255, 0, 255, 0);
            m_pkThresholdLine.Label.UseExternalFormat = true;
            m_pkThresholdLine.Label.Visible = true;
            m_pkThresholdLine.Visible = false;

            // Given this graph so it can draw against it; drawn only while the threshold line is
            // also visible.
            m_pkExcDisplay = new CommonPeakExcursionDisplay(this);
            m_pkExcDisplay.Visible = false;

            // Leaves a 1.5 percent top clip margin on the coordinate map.
            Coordinate.TopClipPercent = 1.5;

            
            // Applies step drawing and one-point lines to each trace that exists at this point;
            // traces added later are not touched here.
            for (int i = 0; i < Traces.Count; ++i)
            {
                Traces[i].DrawMode = TraceDrawMode.Step;
                Traces[i].OnePointLine = true;
            }


            // Overrides the base annotation fonts with bold 14 pt Arial.
            m_annotTitleFont = PenBrushFontFactory.GetFont("Arial", 14.0f, FontStyle.Bold);
            m_annotValueFont = PenBrushFontFactory.GetFont("Arial", 14.0f, FontStyle.Bold);
           

            // Splits the top margin into rows: with YMarginTop = 32, the ref row is at (30) * 2 /
            // 3 = 20 and the offset and mech atten row at 30 / 3 = 10, while elec atten sits at 2.
            YRef.Y = (Graticule.YMarginTop - 2) * 2 / 3;
            YCenter.Y = YRef.Y;
            m_refOffset.Y = (Graticule.YMarginTop - 2) / 3;
            m_mechAtt.Y = m_refOffset.Y;
            
            m_elecAtt.Y = 2;

            m_dBFs.Y = YRef.Y;

            // Moves the center readout to 120 + 200 = 320 and aligns both attenuation texts to
            // that column, replacing the 240 set earlier.
            YCenter.X = YRef.X + 200;
            m_elecAtt.X = YCenter.X;
            m_mechAtt.X = YCenter.X;

            // With center frequency on, UpdateConfig sends center and span to the annotation, not
            // start and stop.
            m_status.XAxis.UseCenterFreq = true;

            Graticule.TitleFont = PenBrushFontFactory.GetFont("Arial", 12.0f, FontStyle.Bold);
            Graticule.SideFont = PenBrushFontFactory.GetFont("Arial", 10.0f);
            // Sets the graticule's left margin to 38 pixels.
            Graticule.XMarginLeft = 38;

            _infoCollection = new CarrierInfoCollection();
            _subBlockInfoCollection = new SubBlockInfoCollection();

            // Shares the graph's coordinate map so mask positions match the traces.
            m_mask = new Mask(Coordinate);

            // Registers each text item in the base's annotation list; the same objects are still
            // drawn and edited through this class's fields.
            m_annotList.Add(m_refOffset);
            m_annotList.Add(m_elecAtt);
            m_annotList.Add(m_mechAtt);
            m_annotList.Add(m_dBFs);

            m_annotList.Add(m_status.XAxis.Rbw);
            m_annotList.Add(m_status.XAxis.Vbw);
            m_annotList.Add(m_status.XAxis.SweepTime);
            m_annotList.Add(m_status.XAxis.FreqOffset);
            m_annotList.Add(m_status.XAxis.X1);
            m_annotList.Add(m_status.XAxis.X2);

            // Subscribes to theme changes. The sub-block colors are then applied once so they
            // match the current theme before any change event.
            Themes.ThemeChanged += ThemesChanged;

            _subBlockInfoCollection.ChangeColorTheme(Themes);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the base handles the rest.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// Plain flag with no side effects when set.
        /// </summary>
        public bool ForTraceZoom
        {
            get { return m_traceZoom; }
            set { m_traceZoom = value; }
        }

		/// <summary>
		/// This will update the canvas with the new values of the start and stop
		/// </summary>
		public virtual void UpdateConfig()
		{
            // The offset stays 0 when no frequency offset item exists.
            double foffset = 0.0;

            if (Annotation.XAxis.FreqOffset != null)
            {
                foffset = Annotation.XAxis.FreqOffset.Value;
            }

            // Example: start 1e9, stop 2e9, offset 1e8 gives an x range of 0.9e9 to 1.9e9.
            m_startFreqXRange = m_startFreq - foffset;
            m_stopFreqXRange = m_stopFreq - foffset;

            // Zero or reversed span switches the x axis to time. Example: start = stop = 1e9,
            // zero-span start 0, sweep time 0.01 gives 0 to 0.01.
            if (m_stopFreqXRange <= m_startFreqXRange)
            {
                m_startFreqXRange = ZeroSpanStartTime;
                m_stopFreqXRange = Annotation.XAxis.SweepTime.Value + ZeroSpanStartTime;
            }
            SetUpXRange(m_startFreqXRange, m_stopFreqXRange);

			// The annotation gets the unshifted frequencies, even in the zero-span case. Example:
			// 1e9 to 2e9 with UseCF shows center 1.5e9 and span 1e9.
			if(Annotation.UseCF)
			{
                Annotation.UpdateX((m_stopFreq + m_startFreq) / 2, m_stopFreq - m_startFreq);
			}
			else
			{
                Annotation.UpdateX(m_startFreq, m_stopFreq);
			}
        }
		/// <summary>
		/// This is supposed to be specialized for each application.
		/// </summary>
		/// <param name="measResult"></param>
        public virtual void Update(object measResult)
        {
            
        }
        /// <summary>
        /// Update the marker text to use the result display
        /// </summary>
        /// <param name="g"></param>
        protected override void UpdateMarkerText(System.Drawing.Graphics g)
        {
            // Refreshes the result strings first so the base writes the current marker values.
            if (m_resultDisplay != null)
            {
                m_resultDisplay.Update(AnnotationOn);
            }
            base.UpdateMarkerText(g);
        }

        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            // Status rows are drawn after the base background, so they appear over it.
            base.OnDrawAfterBackground(e);

			if (m_status != null) 
			{
				// Pushes the graph's current fonts on every paint, replacing the fonts
				// StatusDisplay created for itself.
				m_status.TitleFont = TitleFont;
				m_status.ValueFont = ValueFont;
				m_status.Draw(e.Graphics, Graticule, Width, Height, AnnotationOn);
			}

			// Created on first paint and reused; OnDrawAfterData also uses it for the dBFS text.
			if(m_theFont == null)
			{
				m_theFont = PenBrushFontFactory.GetFont("Arial", 12.0f, FontStyle.Bold);
			}

			// Only these three texts are drawn here; dBFS is drawn after the data so it can be
			// toggled on its own.
			m_refOffset.DrawString(e.Graphics, m_theFont, AnnotationOn);
			m_elecAtt.DrawString(e.Graphics, m_theFont, AnnotationOn);
			m_mechAtt.DrawString(e.Graphics, m_theFont, AnnotationOn);
		}

        /// <summary>
        /// Places a vertical line's label beside it: the x sits 2 pixels right of the line, and the
        /// y is the graticule top plus a row offset plus grid divisions. pos 1 gives offset 0, pos
        /// 2 gives two thirds of a division, and any other value, including the 0 callers pass,
        /// gives one third. Example: Height 400, YDivision 10, pos 0, grid 1 gives Yorig + 13.3 +
        /// 40, truncated to Yorig + 53.
        /// </summary>
        private void UpdateLineLabel(VertDisplayLine theline, double grid, int pos, bool clampX = false)
        {
            // Hidden or missing lines keep their old label position.
            if (theline == null) return;
            if (!theline.Visible) return;

            double divHgt = Graticule.Height / Graticule.YDivision;
            
            double offset = 0;
            if (pos == 1) // bottom
                offset = 0;
            else if (pos == 2)  // middle
                offset = divHgt * 2 / 3;
            else // top
                offset = divHgt / 3;

            // The same division height as divHgt, used to step down whole grid rows.
            double gridHgt = Graticule.Height / Graticule.YDivision;

            theline.Label.X = Coordinate.XTransform(theline.Value) + 2;
            if (clampX)
            {
                // Caps the label at 97 percent of the horizontal range end; for a range ending at
                // 600, a label at 590 is moved to 582.
                int clampX2 = (int)(Coordinate.HorzIntRange.RangeEnd * 0.97);
                if (theline.Label.X > clampX2)
                    theline.Label.X = clampX2;
            }
            // The sum is truncated to an int pixel row.
            theline.Label.Y = (int)((double)Graticule.Yorig + offset + grid * gridHgt);

        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            // The indicator is hidden for sweep times below 0.75 and shown otherwise.
            if (SweepTime < 0.75)
                Indicator.Visible = false;
            else
                Indicator.Visible = true;
            base.OnDrawAfterData(e);
            
            // Update location of dirty marker
            if (DirtyMarker.Visible)
            {
                // The font is made on first use; the marker is repositioned at 95 percent of the
                // width on every paint, so it follows resizes.
                if (DirtyMarkerFont == null)
                {
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30.0f);
                }
                DirtyMarker.X = (int)(Width*0.95);
                DirtyMarker.Y = Graticule.Yorig + 10;
                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
            
            if (m_ref != null)
            {
                // Labels get different rows (REF top, MIN FAST one division lower, GATE START
                // bottom, GATE STOP two thirds), so lines that are close together do not overlap
                // their labels.
                UpdateLineLabel(m_ref, 0, 0, false);                
                m_ref.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }

            if (m_ref2 != null)
            {
                UpdateLineLabel(m_ref2, 1, 0, false);
                m_ref2.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }

            if (m_start != null)
            {
                UpdateLineLabel(m_start, 0, 1, false);
                m_start.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }

            if (m_stop != null)
            {
                UpdateLineLabel(m_stop, 0, 2, false);
                m_stop.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }
            if (m_nextPt != null)
            {
                UpdateLineLabel(m_nextPt, 0, 0, false);
                m_nextPt.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }
            // Always present after Initialize; its label is the only one clamped so it stays
            // inside the right edge.
            if (m_trigTimeLine != null)
            {
                UpdateLineLabel(m_trigTimeLine, 0, 0, true);
                m_trigTimeLine.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
            }

             
            // The peak excursion display is drawn only when the threshold line is visible too.
            if (m_pkThresholdLine.Visible)
            {
                m_pkThresholdLine.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
                if (m_pkExcDisplay.Visible)
                {
                    m_pkExcDisplay.Draw(e.Graphics);
                }
            }
            // Uses m_theFont, which OnDrawAfterBackground creates; if the font is still null, the
            // null is passed on to DrawString.
            if (m_dBFs.Visible)
            {
                m_dBFs.DrawString(e.Graphics, m_theFont, AnnotationOn);
            }

            // CarrierInfo lines
            _subBlockInfoCollection.Draw(e.Graphics, Coordinate, Themes.NormalAnnotColor, Themes);
            // Carrier info lines are drawn after the sub-blocks, so they appear on top of them.
            _infoCollection.Draw(e.Graphics, Coordinate, Themes.NormalAnnotColor);
        }

        protected override void OnDrawBeforeDataTrace(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeDataTrace(e);
            // The mask gets the same update call both before and after the traces are drawn.
            m_mask.UpdateMaskDisplay(e);
        }

        protected override void OnDrawAfterDataTrace(DrawTraceEventArgs e)
        {
            base.OnDrawAfterDataTrace(e);
            // The second mask call comes after the traces, so anything it paints lies over them.
            m_mask.UpdateMaskDisplay(e);
        }

        #region MouseHandler
        //MouseHandler

        /// <summary>
        /// when the mouse is pressed, and is within the threshold distance to a marker, and the mask is on, 
        /// starts drag drop
        /// if not within the threshold distance to the marker, then it should behave like normal other displays, so calls
        /// the parent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            
            // With the mask on, a press on a mask marker starts a copy drag of the selected
            // marker's symbol; WinForms DoDragDrop returns only when that drag ends.
            if (m_mask.MaskState)
            {


                Point point = new Point(e.X, e.Y);
                {
                    if (m_mask.WithinMarker(point))
                    {
                        this.DoDragDrop(SelectedMarkerData.Symbol, DragDropEffects.Copy);
                    }
                }
            }

            // The base handles the press when the mask is off or no mask marker is selected (-1).
            if (!m_mask.MaskState ||
                (m_mask.MaskState && m_mask.SelectedMarker == -1))
            {
                // otherwise, we want the very old unmodified behavior, which means calling the base class.
                base.OnMouseDown(sender, e);
            }

        }

        protected override void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {

            // Same routing rule as OnMouseDown: the mask only takes the event while it is on with
            // a marker selected.
            if (!m_mask.MaskState ||
                (m_mask.MaskState && m_mask.SelectedMarker == -1))
            {
                base.OnDragEnter(sender, e);
                return;
            }

            // Copy is accepted only for bitmap data when the source allows copying; otherwise the
            // effect is left as it was.
            if (e.Data.GetDataPresent(DataFormats.Bitmap) &&
                e.AllowedEffect == System.Windows.Forms.DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }

        }

        protected override void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {

            if (!m_mask.MaskState ||
                (m_mask.MaskState && m_mask.SelectedMarker == -1))
            {
                base.OnDragOver(sender, e);
                return;
            }

            // Drag event coordinates are in screen space, so they are converted to client pixels
            // before use.
            Point coordPt = this.PointToClient(new Point(e.X, e.Y));

            if (m_mask.SelectedMarker != -1)
            {
                // Moves the mask values to the pointer and repaints right away, so the mask
                // follows the drag.
                m_mask.UpdateMaskValues(m_mask.Coordinate, coordPt);
                this.Refresh();
            }
        }

        protected override void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (!m_mask.MaskState ||
                (m_mask.MaskState && m_mask.SelectedMarker == -1))
            {
                // otherwise, we want the very old unmodified behavior, which means calling the base class.
                base.OnDragDrop(sender, e);
                return;
            }

            // The values were already moved during DragOver, so the drop only repaints.
            if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                this.Refresh();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
		#endregion

        #region Properties
        public StatusDisplay Annotation
		{
			get{return m_status;}
        }
        public ResultDisplay MarkerResults
        {
            get { return m_resultDisplay; }
        }
        /// <summary>
        /// Equal values return early. Otherwise each change recomputes the range and refreshes.
        /// Setting start then stop separately runs UpdateConfig twice, and in between the pair may
        /// be reversed and briefly show the zero-span time range.
        /// </summary>
        public double StartFreq
        {
            get
            {
                return m_startFreq;
            }
            set
            {
                if (m_startFreq == value) return;
                m_startFreq = value;
                UpdateConfig();
                RefreshDisplay(RefreshType.Only);
            }
        }

        public double StopFreq
        {
            get
            {
                return m_stopFreq;
            }
            set
            {
                if (m_stopFreq == value) return;
                m_stopFreq = value;
                UpdateConfig();
                RefreshDisplay(RefreshType.Only);
            }
        }
      

        public double StartFreqXRange
        {
            get
            {
                return m_startFreqXRange;
            }
        }

        public double StopFreqXRange
        {
            get
            {
                return m_stopFreqXRange;
            }
        }
        /// <summary>
        /// Sets start from value[0] and stop from value[1], then runs one update for both. The
        /// array needs at least two elements, and the update and refresh run even when both values
        /// are unchanged.
        /// </summary>
        public double[] StartStopFreq
        {
            set
            {
                if (m_startFreq != value[0]) 
                    m_startFreq = value[0];
                if (m_stopFreq != value[1])
                    m_stopFreq = value[1];

                UpdateConfig();
                RefreshDisplay(RefreshType.Only);
            }
        }
        /// <summary>
        /// A scale change recomputes the x range and requests a full refresh, unlike the other
        /// setters, which use RefreshType.Only.
        /// </summary>
        public ScaleType XScale
        {
            get
            {
                return Coordinate.XScale;
            }
            set
            {
                if (Coordinate.XScale != value)
                {
                    Coordinate.XScale = value;
                    UpdateConfig();
                    RefreshDisplay(RefreshType.All);
                }
            }
        }

        /// <summary>
        /// The y scale does not affect the x range, so no UpdateConfig is needed.
        /// </summary>
        public ScaleType YScale
        {
            get
            {
                return Coordinate.YScale;
            }
            set
            {
                if (Coordinate.YScale != value)
                {
                    Coordinate.YScale = value;
                    RefreshDisplay(RefreshType.Only);
                }
            }
        }

        /// <summary>
        /// The value lives in the annotation item itself, so the bottom row shows it on the next
        /// paint.
        /// </summary>
        public double Vbw
        {
            get
            {
                return Annotation.XAxis.Vbw.Value;
            }
            set
            {
                if (Annotation.XAxis.Vbw.Value != value)
                {
                    Annotation.XAxis.Vbw.Value = value;
                    RefreshDisplay(RefreshType.Only);
                }
            }
        }
        public double Rbw
        {
            get
            {
                return Annotation.XAxis.Rbw.Value;
            }
            set
            {
                if (Annotation.XAxis.Rbw.Value != value)
                {
                    Annotation.XAxis.Rbw.Value = value;
                    RefreshDisplay(RefreshType.Only);
                }
            }
        }

        /// <summary>
        /// Only used in the zero-span branch, but every change still reruns UpdateConfig.
        /// </summary>
        public double ZeroSpanStartTime
        {
            set
            {
                if (value == m_zeroSpanStart) return;
                m_zeroSpanStart = value;
                UpdateConfig();
                RefreshDisplay(RefreshType.Only);
            }
            get
            {
                return m_zeroSpanStart;
            }
        }
        /// <summary>
        /// Sets the end of the zero-span time range and the indicator cutoff in OnDrawAfterData, so
        /// a change reruns UpdateConfig.
        /// </summary>
        public double SweepTime
		{
			get
			{
				return Annotation.XAxis.SweepTime.Value;
			}
			set
			{
				if (Annotation.XAxis.SweepTime.Value != value)
				{
                    Annotation.XAxis.SweepTime.Value = value;
                    UpdateConfig();
					RefreshDisplay(RefreshType.Only);
				}
			}
		}
		/// <summary>
		/// Stored on the x axis annotation; no range recomputation follows.
		/// </summary>
		public int NumPoints
		{
			get
			{
				return Annotation.XAxis.NumPoints;
			}
			set
			{
				if (Annotation.XAxis.NumPoints != value)
				{
					Annotation.XAxis.NumPoints = value;
					RefreshDisplay(RefreshType.Only);
				}
			}
		}
		
		/// <summary>
		/// Stored as the value of the center readout, which Initialize labelled "Atten" in dB.
		/// </summary>
		public double Attenuation
		{
			get
			{
				return YCenter.Value;
			}
			set
			{
				if (YCenter.Value != value)
				{
					YCenter.Value = value;
					RefreshDisplay(RefreshType.Only);
				}
			}
		}
		/// <summary>
		/// No refresh is requested; the new value appears on the next paint.
		/// </summary>
		public double DbFs
		{
			get
			{
				return m_dBFs.Value;
			}
			set
			{
				if (m_dBFs.Value != value)
				{
					m_dBFs.Value = value;
				}
			}
		}
		/// <summary>
		/// Like DbFs, this does not trigger a repaint.
		/// </summary>
		public bool DbFsVisible
		{
			get
			{
				return m_dBFs.Visible;
			}
			set
			{
				m_dBFs.Visible = value;
			}

		}
        
		public TextDisplay RefOffset
		{
			get
			{
				return m_refOffset;
			}
		}
         

        public TextDisplay ElecAtten
		{
			get
			{
				return m_elecAtt;
			}
		}
		public TextDisplay MechAtten
		{
			get
			{
				return m_mechAtt;
            }
        }
        public HorizDisplayLine TrigLevelLine
        {
            get
            {
                return m_trigLevelLine;                
            }
        }

        public VertDisplayLine TrigTimeLine
        {
            get
            {
                return m_trigTimeLine;
            }
        }

        /// <summary>
        /// Both collections are created in Initialize and are never null afterwards.
        /// </summary>
        public CarrierInfoCollection CarrierInfos { get { return _infoCollection; } }
        public SubBlockInfoCollection SubBlockInfoCollection { get { return _subBlockInfoCollection; } }


        /// <summary>
        /// used by the REF line
        /// </summary>
        public VertDisplayLine RefLine
        {
            get
            {
                // Created on first access, hidden and in the edit color; callers set Value and
                // Visible. ThemesChanged recolors it only once it exists.
                if (m_ref == null)
                {
                    m_ref = new VertDisplayLine();
                    m_ref.LineColor = Themes.EditColor;
                    m_ref.Visible = false;
                    m_ref.Label.UseExternalFormat = true;
                    m_ref.Label.FormatedString = "REF";
                }
                return m_ref;
            }
        }
        /// <summary>
        /// used by LTE demod for Min Fast Time marker
        /// </summary>
        public VertDisplayLine Ref2Line
        {
            get
            {
                // Same lazy pattern as RefLine, with the label "MIN FAST".
                if (m_ref2 == null)
                {
                    m_ref2 = new VertDisplayLine();
                    m_ref2.LineColor = Themes.EditColor;
                    m_ref2.Visible = false;
                    m_ref2.Label.UseExternalFormat = true;
                    m_ref2.Label.FormatedString = "MIN FAST";
                }
                return m_ref2;
            }
        }
        /// <summary>
        /// used by pulsed rf
        /// </summary>
        public VertDisplayLine StartLine
        {
            get
            {
                // Lazily created in the select color; drawn with its label at the bottom row.
                if (m_start == null)
                {
                    m_start = new VertDisplayLine();
                    m_start.LineColor = Themes.SelectColor;
                    m_start.Visible = false;
                    m_start.Label.UseExternalFormat = true;
                    m_start.Label.FormatedString = "GATE START";
                }
                return m_start;
            }
        }
        /// <summary>
        /// used by pulsed rf
        /// </summary>
        public VertDisplayLine StopLine
        {
            get
            {
                // Lazily created; its label sits two thirds of a division down, so it does not
                // overlap GATE START.
                if (m_stop == null)
                {
                    m_stop = new VertDisplayLine();
                    m_stop.LineColor = Themes.SelectColor;
                    m_stop.Visible = false;
                    m_stop.Label.UseExternalFormat = true;
                    m_stop.Label.FormatedString = "GATE STOP";
                }
                return m_stop;
            }
        }
        /// <summary>
        /// used by pulsed rf
        /// </summary>
        public VertDisplayLine NextPtLine
        {
            get
            {
                // Lazily created in the yellow theme color, with the label "NEXT PT".
                if (m_nextPt == null)
                {
                    m_nextPt = new VertDisplayLine();
                    m_nextPt.LineColor = Themes.YellowColor;
                    m_nextPt.Visible = false;
                    m_nextPt.Label.UseExternalFormat = true;
                    m_nextPt.Label.FormatedString = "NEXT PT";
                }
                return m_nextPt;
            }
        }

        public HorizDisplayLine PkThreshLine
        {
            get
            {
                return m_pkThresholdLine;
            }
        }
        public CommonPeakExcursionDisplay PeakExcDisplay
        {
            get
            {
                return m_pkExcDisplay;
            }
        }
        #endregion
        #region EventHandlers
        private void ThemesChanged(object sender, System.EventArgs e)
        {
            // Checks the fields, not the properties, so a theme change does not create lines that
            // were never used.
            if (m_ref != null)
                RefLine.LineColor = Themes.EditColor;
            if (m_ref2 != null)
                Ref2Line.LineColor = Themes.EditColor;
            if (m_start != null)
                StartLine.LineColor = Themes.SelectColor;
            if (m_stop != null)
                StopLine.LineColor = Themes.SelectColor;
            if (m_nextPt != null)
                NextPtLine.LineColor = Themes.YellowColor;
            if (m_trigTimeLine != null)
                m_trigTimeLine.LineColor = Themes.SkyBlueAnnotColor;

            // Reapplies the sub-block colors, as Initialize does at startup.
            _subBlockInfoCollection.ChangeColorTheme(Themes);
        }
        #endregion

        #region Spectral Mask
        public Mask SpectralMask
        {
            get { return m_mask; }
        }
        #endregion

    }

	/// <summary>
	/// Description of StatusDisplay.
	/// </summary>
	public class StatusDisplay
	{

        /// <summary>
        /// Fonts for titles, values and the frequency offset row; SpectralGraph replaces the title
        /// and value fonts on each paint.
        /// </summary>
        private Font m_valueFont;
        private Font m_titleFont;
        private Font m_centerFont;
        private XAxisAnnotation m_xAxis;
        private Color m_color = Color.White;
        /// <summary>
        /// Horizontal shift added to the middle column that holds VBW and the frequency offset.
        /// </summary>
        private int m_xOffset;
        private bool m_ptsVisible = true;
        
        public StatusDisplay(CoordMap map)
        {
            // Each font is bold Arial; the offset row uses 12 pt, the others 14 pt.
            string fontType = "Arial";

            m_titleFont = PenBrushFontFactory.GetFont(fontType, 14.0f, FontStyle.Bold);
            m_valueFont = PenBrushFontFactory.GetFont(fontType, 14.0f, FontStyle.Bold);
            m_centerFont = PenBrushFontFactory.GetFont(fontType, 12.0f, FontStyle.Bold);

            m_xAxis = new XAxisAnnotation();
		}
		
		#region properties
		public Font TitleFont
		{
			get{return m_titleFont;}
			set{m_titleFont = value;}
		}
		public Font ValueFont
		{
			get{return m_valueFont;}
			set{m_valueFont = value;}
		}

        public void UpdateX(double x1, double x2)
        {
            // What X1 and X2 mean, start/stop or center/span, depends on the caller's UseCF
            // choice.
            m_xAxis.X1.Value = x1;
            m_xAxis.X2.Value = x2;
        }
		
        public bool UseCF
		{
			get{return m_xAxis.UseCenterFreq;}
			set{m_xAxis.UseCenterFreq = value;}
        }

        public XAxisAnnotation XAxis
        {
            get { return m_xAxis; }
        }
		
		public int XOffset
		{
			get{return m_xOffset;}
			set{m_xOffset = value;}
		}

        public bool PointsVisible
        {
            get { return m_ptsVisible; }
            set { m_ptsVisible = value; }
        }

        #endregion
        #region Private_Methods
        /// <summary>
        /// Draws the title, then the value after the title's measured width plus half the title
        /// font size. Example: title 50 px, 14 pt font puts the value at x + 57.
        /// </summary>
        private void DrawString(Graphics g, string title, string val, int x, int y, 
								Brush theBrush)
		{
			Size size;
			size = g.MeasureString(title, m_titleFont).ToSize();
			g.DrawString(title, m_titleFont, theBrush, x, y);
			g.DrawString(val, m_valueFont, theBrush, x + size.Width + m_titleFont.Size / 2, y);
		}
        /// <summary>
        /// Width of the sweep time title plus its value text (external string, or value and unit),
        /// without the gap DrawString adds.
        /// </summary>
        private int GetSweepTimeSize(Graphics g)
        {
            Size size = g.MeasureString(m_xAxis.SweepTime.Name, m_titleFont).ToSize();
            Size size2 = size;
            if (m_xAxis.SweepTime.UseExternalFormat == true)
                size2 = g.MeasureString(m_xAxis.SweepTime.FormatedString, m_valueFont).ToSize();
            else
                size2 = g.MeasureString(m_xAxis.SweepTime.FormatValue()
                    + " " + m_xAxis.SweepTime.Unit, m_valueFont).ToSize();
            return size.Width + size2.Width;
        }

        private void DrawSweepTime(Graphics g, int y, int screenWid, Brush theBrush)
        {
            if (m_xAxis.SweepTime.Visible)
            {
                Size size = g.MeasureString(" " + m_xAxis.FormatPts, m_valueFont).ToSize();

                // Example: screen width 800, sweep time width 150, points text 60, 14 pt font
                // gives pos = 800 - 150 - 60 - 7 - 2 = 581.
                int width = GetSweepTimeSize(g);
                // The block is right-aligned by reserving the sweep time title and value widths,
                // the half-title-font gap DrawString leaves between them, the points text width
                // and a 2 pixel margin.
                int pos = screenWid - width - size.Width - (int)(m_titleFont.Size / 2) - 2;

                if (m_xAxis.SweepTime.UseExternalFormat == true)
                    DrawString(g, m_xAxis.SweepTime.Name,
                        m_xAxis.SweepTime.FormatedString 
                        + " " + m_xAxis.FormatPts, 
                        pos, y, theBrush);
                else
                    DrawString(g, m_xAxis.SweepTime.Name,
                        m_xAxis.SweepTime.FormatValue()
                        + " " + m_xAxis.SweepTime.Unit + " " + m_xAxis.FormatPts, // we tack the # of pts here
                        pos, y, theBrush);
            }
        }
        /// <summary>
        /// Like DrawSweepTime without the points text; the block is right-aligned with a fixed 6
        /// pixel reserve, so 800 - 150 - 6 = 644.
        /// </summary>
        private void DrawSweepTimeOnly(Graphics g, int y, int screenWid, Brush theBrush)
        {
            if (m_xAxis.SweepTime.Visible)
            {
                int width = GetSweepTimeSize(g);
                int pos = screenWid - width - 6;

                if (m_xAxis.SweepTime.UseExternalFormat == true)
                    DrawString(g, m_xAxis.SweepTime.Name,
                        m_xAxis.SweepTime.FormatedString,
                        pos, y, theBrush);
                else
                    DrawString(g, m_xAxis.SweepTime.Name,
                        m_xAxis.SweepTime.FormatValue()
                        + " " + m_xAxis.SweepTime.Unit,
                        pos, y, theBrush);
            }
        }

    /// <summary>
    /// Does nothing when annotation is off. row2 is 2 pixels under the graticule and row3 one
    /// title-font line lower. Example: Yorig 40, Height 400 and font height 22 give rows 442 and
    /// 464; width 800, Xorig 38 and offset 0 give pos 381.
    /// </summary>
    public void Draw(Graphics g, GraticuleDisplay grid, int screenWidth, int screenHeight, bool annotationOn)
			{
                if (!annotationOn) return;
                
				int row2 = grid.Yorig + grid.Height + 2;
				int row3 = row2 + m_titleFont.Height;
				int pos = (screenWidth - grid.Xorig) / 2 + m_xOffset;
				// draw the Bottom Data
				if (m_xAxis.Rbw.DrawArea.Y != row3)
					m_xAxis.Rbw.DrawArea = new Rectangle(0, row3, 0, 0);
			// RBW is drawn at the left edge of row3; its draw area is replaced only when the row
			// moves.
			m_xAxis.Rbw.DrawString(g, m_titleFont, m_valueFont,
                    PenBrushFontFactory.GetSolidBrush(m_xAxis.Rbw.TextColor), true);

                // VBW sits in the middle column of row3, and the frequency offset sits above it on
                // row2 in the center font.
                if (m_xAxis.Vbw.DrawArea.X != pos || m_xAxis.Vbw.DrawArea.Y != row3)
                    m_xAxis.Vbw.DrawArea = new Rectangle(pos, row3, 0, 0);

                m_xAxis.Vbw.DrawString(g, m_titleFont, m_valueFont, true);
                if (m_xAxis.FreqOffset.DrawArea.X != pos || m_xAxis.FreqOffset.DrawArea.Y != row2)
                    m_xAxis.FreqOffset.DrawArea = new Rectangle(pos, row2, 0, 0);
                m_xAxis.FreqOffset.DrawString(g, m_centerFont, true);

                // Picks the sweep time form with or without the point count appended.
                if (PointsVisible == true)
                    DrawSweepTime(g, row3, screenWidth,
                        PenBrushFontFactory.GetSolidBrush(m_xAxis.SweepTime.TextColor));
                else
                    DrawSweepTimeOnly(g, row3, screenWidth,
                        PenBrushFontFactory.GetSolidBrush(m_xAxis.SweepTime.TextColor));
			
			}
        #endregion
    }
    /// <summary>
    /// X - value display that can be formated as freq or time
    /// </summary>
    public class XDisplay : TextDisplay
    {
        /// <summary>
        /// Two formatters, both using "G8"; FormatValue copies Value into the chosen one on every
        /// call.
        /// </summary>
        private FreqDisplay m_freqDis;
        private TimeDisplay m_timeDis;

        private bool m_isFreq = true;

        public XDisplay(string title)
            : base(title, "", 0, 0, 0, 0)
        {
            m_freqDis = new FreqDisplay("");
            m_freqDis.FormatType = "G8";

            m_timeDis = new TimeDisplay("");
            m_timeDis.FormatType = "G8";
        }

        public override string FormatValue()
        {
            // Frequency formatting is used unless IsFreq was cleared.
            if (IsFreq)
            {
                m_freqDis.Value = Value;
                return m_freqDis.FormatedString;                
            }

            m_timeDis.Value = Value;
            return m_timeDis.FormatedString;            
        }

        /// <summary>
        /// Defaults to true, so a new XDisplay formats as frequency.
        /// </summary>
        public bool IsFreq
        {
            get { return m_isFreq; }
            set { m_isFreq = value; }
        }

    };
    /// <summary>
    /// Allows the dulcitious markers to oppear in place of the y value
    /// Also adds the r st prefixs to the title section
    /// </summary>
    public class MarkerYDisplay : YDisplay
    {
        private BandFunctionType m_bfMode;
        public MarkerYDisplay(string title, int x, int y, int wid, int hgt)
            : base(title, x, y, wid, hgt)
        {
            // Starts with the band function off; the mode is only stored here.
            BFMode = BandFunctionType.Off;
        }

        public BandFunctionType BFMode
        {
            get { return m_bfMode; }
            set { m_bfMode = value; }
        }

    };
}
