/*
 * Builds an 800×500 form holding a SpectralGraph docked to fill it, sets its sweep settings, and
 * loads one 1001-point trace shaped as a single peak. It then puts the first marker on that peak
 * and shows the first horizontal display line at -40. With "--screenshot" as the first argument,
 * it draws the graph to an image at the path given second once the form is shown, then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;

namespace Example
{
    /// <summary>Opens a form with a spectrum graph: one trace with a peak, marker 1 on it, one display line.</summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "Spectrum", ClientSize = new Size(800, 500) };

            SpectralGraph graph = new SpectralGraph();
            Control graphControl = graph;
            graphControl.Dock = DockStyle.Fill;
            form.Controls.Add(graphControl);

            graph.StartFreq = 1e9;
            graph.StopFreq = 2e9;
            graph.Rbw = 1e6;
            graph.Vbw = 1e6;
            graph.SweepTime = 0.01;
            graph.NumPoints = 1001;

            float[] amplitudes = new float[1001];
            for (int i = 0; i < amplitudes.Length; i++)
            {
                // The curve is a Gaussian centred on index 400 and 20 points wide. Index 400 gives
                // -90 + 70 = -20, index 420 gives offset 1 and about -64.2, and indices far from
                // 400 approach -90.
                double offset = (i - 400) / 20.0;
                amplitudes[i] = (float)(-90 + 70 * Math.Exp(-offset * offset));
            }
            graph.Traces[0].Update(1e9, 1e6, amplitudes, amplitudes.Length, amplitudes.Length);

            graph.Markers[0].TraceData = graph.Traces[0];
            graph.Markers[0].Mode = MarkerMode.Normal;
            graph.Markers[0].XIndex = 400;

            graph.HDisplayLines[0].Value = -40;
            graph.HDisplayLines[0].Visible = true;

            if (args.Length > 0 && args[0] == "--screenshot")
            {
                // Shown is raised after the form is first displayed, when docking has already
                // sized the graph, so the bitmap gets the laid-out control. Closing the form then
                // makes Application.Run return.
                form.Shown += (s, e) =>
                {
                    using (Bitmap bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
                    {
                        graphControl.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                        bitmap.Save(args[1]);
                    }
                    form.Close();
                };
            }
            Application.Run(form);
        }
    }
}
