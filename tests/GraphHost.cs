using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;

namespace Graph.Tests
{
    /// <summary>Puts a graph on a form as a host does, and paints it into a bitmap.</summary>
    internal static class GraphHost
    {
        public const int Width = 800;
        public const int Height = 500;

        public static T OnForm<T>(T graph) where T : DisplayBase
        {
            Form form = new Form { ClientSize = new Size(Width, Height) };
            Control control = graph;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.CreateControl();
            control.CreateControl();
            return graph;
        }

        /// <summary>A 1 to 2 GHz spectrum graph holding a 1001-point trace that peaks at -20 dBm at 1.4 GHz.</summary>
        public static SpectralGraph Spectrum()
        {
            SpectralGraph graph = OnForm(new SpectralGraph());
            graph.StartFreq = 1e9;
            graph.StopFreq = 2e9;
            graph.Traces[0].Update(1e9, 1e6, Peak(1001, 400), 1001, 1001);
            return graph;
        }

        public static float[] Peak(int points, int at)
        {
            float[] amplitudes = new float[points];
            for (int i = 0; i < points; i++)
            {
                double offset = (i - at) / 20.0;
                amplitudes[i] = (float)(-90 + 70 * Math.Exp(-offset * offset));
            }
            return amplitudes;
        }

        public static Bitmap Paint(DisplayBase graph)
        {
            Control control = graph;
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>Paints the graph and throws the picture away: the library lays out its text while painting.</summary>
        public static void Layout(DisplayBase graph)
        {
            Paint(graph).Dispose();
        }

        public static int CountPixels(Bitmap bitmap, Rectangle area, Color color)
        {
            int count = 0;
            for (int x = Math.Max(0, area.Left); x < Math.Min(bitmap.Width, area.Right); x++)
            {
                for (int y = Math.Max(0, area.Top); y < Math.Min(bitmap.Height, area.Bottom); y++)
                {
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        public static int ChangedPixels(Bitmap before, Bitmap after, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (before.GetPixel(x, y) != after.GetPixel(x, y)) count++;
                }
            }
            return count;
        }

        /// <summary>Raises a WinForms event on a control the way the window system does, through its protected On... method.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>Drags a marker symbol over the control to a point of its client area.</summary>
        public static void DragOver(Control control, Point client)
        {
            Point screen = control.PointToScreen(client);
            Raise(control, "OnDragOver", new DragEventArgs(new DataObject(DataFormats.Bitmap, new Bitmap(1, 1)), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }
    }
}
