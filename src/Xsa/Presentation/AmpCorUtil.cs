using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Linq;

namespace Xsa.Presentation
{
    /// <summary>
    /// This class contains functions that are shared by the TransducerFactor and
    /// ProbeCorrection presentation models.
    /// </summary>
    public class AmpCorUtil
    {
        /// <summary>
        /// This function sets the start and stop frequency to match the cable at the currently
        /// selected position.
        /// </summary>
        public static void ScaleXAxis(IIntParameter selectedParam, IListParameterArray xArrayParam, IFrequencyParameter startFreqParam,
            IFrequencyParameter stopFreqParam, Action<double[], double, double, IFrequencyParameter, IFrequencyParameter> adjustFreqFunc = null)
        {
            // The selected value is 1-based, while the array list is indexed from 0.
            int arrayNum = selectedParam.Value - 1;

            double[] arr = (double[])xArrayParam[arrayNum].Value.ToArray();
 
            if (arr.Length == 0)
            {
                return;
            }
            // The first and last points are taken as the span, so the data must be in ascending
            // frequency order.
            double currStart = arr[0];
            double currStop = arr[arr.Length - 1];

            // Quality check
            if (currStop - currStart <= 0)
            {
                return;
            }
            if (adjustFreqFunc == null)
            {
                adjustFreqFunc = AdjustFreq;
            }
            // Call common function to square up the X axis around the marker for the Ampcor
            adjustFreqFunc(arr, currStart, currStop, startFreqParam, stopFreqParam);
        }

        /// <summary>
        /// Common function adjusts axis to Cable directly
        /// </summary>
        /// <param name="array"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        public static void AdjustFreq(double[] array, double start, double stop, IFrequencyParameter fpStart, IFrequencyParameter fpStop)
        {
            // If the current start and stop are equal, the axis is left alone.
            if (fpStop.Value - fpStart.Value == 0)
            {
                return;
            }
            // Make the start and the stop frequency 12.5% wider than the Probe's cal data
            double stopMinusStart = Math.Abs(stop - start);

            // Adds one eighth of the span on each side. For example, data from 1 GHz to 3 GHz
            // gives 0.75 GHz to 3.25 GHz.
            double newStart = start - (stopMinusStart * 0.125);
            double newStop = stop + (stopMinusStart * 0.125);

            // Check if the start and stop are within allowed range
            if (newStart >= fpStart.MinValue && newStart <= fpStart.MaxValue
                && newStop >= fpStop.MinValue && newStop <= fpStop.MaxValue)
            {
                fpStart.Value = newStart;
                fpStop.Value = newStop;
            }
            else
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Start or Stop Freq out of range for current input settings");
            }
        }
    }
}
