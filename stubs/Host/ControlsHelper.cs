// Stand-in for the instrument framework's WinForms helpers (Agilent.SA.Utils.ControlsHelper).
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Utils
{
    public static class ControlsHelper
    {
        /// <summary>Runs the method on the control's thread: queued when called from another thread, else at once.</summary>
        public static void SafeBeginInvoke(Control control, MethodInvoker method)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(method);
            }
            else
            {
                method();
            }
        }

        public static SizeF MeasureStringSize(Graphics g, string text, Font font)
        {
            return g.MeasureString(text, font);
        }
    }
}
