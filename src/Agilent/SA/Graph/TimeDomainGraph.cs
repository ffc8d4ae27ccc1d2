/*
 * A graph whose X axis is time. After the base range setup, it relabels the left and right X
 * annotations with a unit and a value scaled to s, ms, µs or ns according to the size of each end
 * of the range.
 */
using System;
using System.Windows.Forms;

namespace Agilent.SA.Graph
{
    public class TimeDomainGraph : DisplayBase
    {
        public override void SetUpXRange(double xStart, double xStop)
        {
            base.SetUpXRange(xStart, xStop);

            XLeftText.Unit = ConvertTimeUnit(xStart);
            XLeftText.Value = ConvertTimeValue(xStart);
            XLeftText.DisplayValue = ConvertTimeValue(xStart);

            XRightText.Unit = ConvertTimeUnit(xStop);
            XRightText.Value = ConvertTimeValue(xStop);
            XRightText.DisplayValue = ConvertTimeValue(xStop);
        }
        /// <summary>
        /// Unit and value use the same thresholds on the absolute value, so they always match. For
        /// example, 0.0025 gives "ms" and 2.5, -3e-7 gives "ns" and -300, and zero stays in
        /// seconds.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            val = Math.Abs(val);
            if (val == 0 || val >= 1)
            {
                return "s";
            }
            if (val >= .001)
            {
                return "ms";
            }
            if (val >= 1e-6)
            {
                return "µs";
            }
            return "ns";
        }
        private double ConvertTimeValue(double val)
        {
            double comp = Math.Abs(val);
            if (comp == 0 || comp >= 1)
            {
                return val;
            }
            if (comp >= .001)
            {
                return val / .001;
            }
            if (comp >= 1e-6)
            {
                return val / 1e-6;
            }
            return val / 1e-9;
        }
        public TimeDomainGraph()
        {
        }
    }
}
