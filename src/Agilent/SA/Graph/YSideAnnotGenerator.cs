/*
 * Produces the y-axis side labels of a graph. For each label position it asks GetYAnnotFunc for a
 * value, formats it through a shared amplitude parameter and passes the text to
 * UpdateResultAction. The unit and impedance come from UnitConversion, and GetSideAnnot shortens
 * log-unit labels to at most five characters. Two static parameters, one for dBm display and one
 * for volt display, are created once and shared by all instances, and each update rewrites their
 * unit, impedance and format string. UnitConversion, GetYAnnotFunc and UpdateResultAction must be
 * set before UpdateAnnotations, which calls them without null checks.
 */
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Linq;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Y side annots generator.
    /// </summary>
    public class YSideAnnotGenerator : IYSideAnnotGenerator
    {
        /// <summary>
        /// Unit conversion.
        /// </summary>
        public UnitConversion UnitConversion { get; set; }
        /// <summary>
        /// It is used to return yAnnot for each position.
        /// </summary>
        public Func<int, double> GetYAnnotFunc { get; set; }
        /// <summary>
        /// It is used to update result.
        /// </summary>
        public Action<int, string> UpdateResultAction { get; set; }
        /// <summary>
        /// The paramter which format value and unit only.
        /// </summary>
        private static IAmplitudeParameter _decibelMilliwattParameter;
        /// <summary>
        /// The paramter which format value and unit only.
        /// </summary>
        private static IAmplitudeParameter _voltParameter;

        /// <summary>
        /// Ctor.
        /// </summary>
        public YSideAnnotGenerator()
        {
            // Only the first instance constructed fills the static fields. Later instances reuse
            // the same objects, so settings written by one generator stay in place until the next
            // update.
            if (_decibelMilliwattParameter == null)
            {
                _decibelMilliwattParameter = CreateParaemter(AntennaAmplitudeUnit.dBm);
            }

            if (_voltParameter == null)
            {
                _voltParameter = CreateParaemter(AntennaAmplitudeUnit.Volt);
            }
        }

        /// <summary>
        /// Create amplitude parameter.
        /// </summary>
        /// <param name="internalUnit"></param>
        /// <returns></returns>
        private static IAmplitudeParameter CreateParaemter(AntennaAmplitudeUnit internalUnit)
        {
            // The unit and impedance sub-parameters created here get their values in
            // UpdateAnnotations, and the format string set here is overwritten on every update.
            AmplitudeParameter retParam = new AmplitudeParameter();
            retParam.AmplitudeUnit = new AmplitudeUnitParameter(null);
            retParam.Impedance = new ImpedanceParameter();
            ((ISetting)retParam).Key = "YAnnotation";
            ((IDataObject)retParam).FormatString = "{0:A3} dBm";
            retParam.InternalUnit = internalUnit;

            return retParam;
        }

        /// <summary>
        /// Update annotations.
        /// </summary>
        /// <param name="yScalePerDiv"></param>
        /// <param name="numOfAnnotations"></param>
        public void UpdateAnnotations(double yScalePerDiv, int numOfAnnotations, ScaleType yScaleType = ScaleType.Log, bool support4Digits = true, bool support2DigitsVolt = false)
        {
            // A log scale keeps dBm display with values rounded to three decimals. A linear scale
            // switches to the volt parameter, skips rounding and turns off the four-digit option.
            bool needRounding = true;
            AntennaAmplitudeUnit dispUnit = AntennaAmplitudeUnit.dBm;
            if (yScaleType == ScaleType.Lin)
            {
                needRounding = false;
                dispUnit = AntennaAmplitudeUnit.Volt;
                support4Digits = false;
            }

            // Forces the volt parameter even on a log scale, where rounding stays on.
            if (support2DigitsVolt)
            {
                //for Y Ref Level limit change request
                  dispUnit = AntennaAmplitudeUnit.Volt;               
            }
            
            IAmplitudeParameter param = null;
            switch (dispUnit)
            {
                case AntennaAmplitudeUnit.dBm:
                    param = _decibelMilliwattParameter;
                    break;

                case AntennaAmplitudeUnit.Volt:
                    param = _voltParameter;
                    break;

                default:
                    Utils.AssertUtil.DebugAssert("YSideAnnotGenerator.UpdateAnnotations", false, "Unexpected unit detected.");
                    return;
            }


            // The displayed unit follows CurrentUnit, not the parameter chosen above, which only
            // selects the shared object to use; the format below depends on this converted unit.
            param.AmplitudeUnit.Value = UnitConversion.ConvertToAntennaAmplitudeUnit(UnitConversion.CurrentUnit);
            param.Impedance.Value = UnitConversion.InputZ;

            AntennaAmplitudeUnit unit = param.AmplitudeUnit.Value;

            // The two-decimal volt format needs both the flag and a Volt current unit. Every other
            // case resets to the three-digit format, which also clears a four-digit format left by
            // an earlier call.
            if (support2DigitsVolt && unit == AntennaAmplitudeUnit.Volt)
            {
                // Y Ref level limits is allowing only 2 decimals entry.
                ((IDataObject)param).FormatString = "{0:A2} V";
            }
            else
            {
                ((IDataObject)param).FormatString = "{0:A3} dBm";
            }

            for (int pos = 0; pos < numOfAnnotations; pos++)
            {
                double yAnnot = GetYAnnotFunc(pos);
                if (needRounding)
                {
                    // Math.Round to three places, e.g. -12.34567 becomes -12.346; by default a
                    // midpoint goes to the even digit.
                    yAnnot = Math.Round(yAnnot, 3);
                }

                param.Value = yAnnot;

                // Checked only at position 0. If the formatted text has no decimal point, the
                // scale is under one unit per division and the unit is not Linear, Watt or Volt,
                // the format widens to four digits. It then stays at four digits for the remaining
                // positions of this call, because nothing inside the loop resets it.
                if ((pos == 0) && support4Digits && !param.FormattedValue.Contains(".") && (yScalePerDiv < 1)
                    && unit != AntennaAmplitudeUnit.Linear && unit != AntennaAmplitudeUnit.Watt && unit != AntennaAmplitudeUnit.Volt)
                {
                    ((IDataObject)param).FormatString = "{0:A4} dBm";
                }

                // GetSideAnnot reads FormattedValue again, so the label reflects a format widened
                // just above.
                string yAnnotation = GetSideAnnot(param, UnitConversion);
                UpdateResultAction(pos, yAnnotation);
            }
        }

        private string GetSideAnnot(IAmplitudeParameter param, UnitConversion unitConversion)
        {
            string ret = param.FormattedValue;
            // Only log units are trimmed; for linear units the whole formatted text, suffix
            // included, is returned.
            if (unitConversion.IsLogUnit(unitConversion.CurrentUnit))
            {
                int indexOfSpace = ret.IndexOf(' ');
                // Text with no space, or with a space at index 0, is returned whole. Otherwise a
                // short value is cut at the space, e.g. "2.5 dBm" becomes "2.5".
                if (indexOfSpace < ret.Length && indexOfSpace > 0)
                {
                    //check to see if there are more than 5 chars
                    if (indexOfSpace > 5)
                    {
                        // Worked example: in "-12.345 dBm" the space is at index 7, so the label
                        // becomes "-12.3". "-0.004 dBm" cuts to "-0.00", which the pattern
                        // matches, giving "0.00".
                        indexOfSpace = 5;
                        // Only a value that starts with 0.00 or -0.00, a near-zero value written
                        // past five characters, is replaced.
                        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"^-?0\.00");
                        if (re.IsMatch(ret.Substring(0, indexOfSpace)))
                        {
                            ret = "0.00";
                        }
                        else
                        {
                            ret = ret.Substring(0, indexOfSpace);
                        }
                    }
                    else
                    {
                        //less than 5 chars, append as is
                        ret = ret.Substring(0, indexOfSpace);
                    }
                }
            }

            return ret;
        }
    }
}
