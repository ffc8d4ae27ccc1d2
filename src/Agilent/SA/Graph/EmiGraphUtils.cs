/*
 * Builds display text for three power meter readouts. For each enabled meter it splits the current
 * and maximum readings into a number and a unit, and it picks one unit label for all of them.
 * GetCurrAndMaxPwrWithUnit does all the work; the three single-result wrappers each run it in full
 * and return one of its outputs. For linear units it checks whether every enabled reading shares
 * one SI prefix. If they don't, it moves each prefix onto its number so a single base unit can
 * label them all.
 */
using System;
using System.Linq;
using System.Text;
using Keysight.SA.Data;

namespace Agilent.SA.Graph
{
    public static class EmiGraphUtils
    {
        /// <summary>
        /// Fixed size of every output array; meterState, currPower and maxPower must each provide
        /// at least this many entries.
        /// </summary>
        private const int NumberOfPowerMeters = 3;

        public static string[] GetCurrPowerText(AntennaAmplitudeUnit unit, IBooleanParameterArray meterState,
            IAmplitudeParameterArray currPower, IAmplitudeParameterArray maxPower)
        {
            string[] currPowerText;
            string[] maxPowerText;
            string unitText;
            // The whole computation runs here and the other two outputs are thrown away, so a
            // caller needing all three results can call GetCurrAndMaxPwrWithUnit once instead.
            GetCurrAndMaxPwrWithUnit(unit, meterState, currPower, maxPower, out currPowerText, out maxPowerText, out unitText);
            return currPowerText;
        }

        public static string[] GetMaxPowerText(AntennaAmplitudeUnit unit, IBooleanParameterArray meterState,
            IAmplitudeParameterArray currPower, IAmplitudeParameterArray maxPower)
        {
            string[] currPowerText;
            string[] maxPowerText;
            string unitText;
            GetCurrAndMaxPwrWithUnit(unit, meterState, currPower, maxPower, out currPowerText, out maxPowerText, out unitText);
            return maxPowerText;
        }

        public static string GetUnitText(AntennaAmplitudeUnit unit, IBooleanParameterArray meterState,
            IAmplitudeParameterArray currPower, IAmplitudeParameterArray maxPower)
        {
            string[] currPowerText;
            string[] maxPowerText;
            string unitText;
            GetCurrAndMaxPwrWithUnit(unit, meterState, currPower, maxPower, out currPowerText, out maxPowerText, out unitText);
            return unitText;
        }

        public static void GetCurrAndMaxPwrWithUnit(AntennaAmplitudeUnit unit, IBooleanParameterArray meterState,
            IAmplitudeParameterArray currPower, IAmplitudeParameterArray maxPower,
            out string[] currPowerText, out string[] maxPowerText, out string unitText)
        {
            // Disabled meters get empty strings, not null, in both arrays.
            currPowerText = new string[NumberOfPowerMeters];
            maxPowerText = new string[NumberOfPowerMeters];
            // Stays empty when no meter is enabled.
            unitText = "";
            for (int i = 0; i < NumberOfPowerMeters; i++) {
                if (!meterState[i].Value) {
                    currPowerText[i] = "";
                    maxPowerText[i] = "";
                } else {
                    currPowerText[i] = currPower[i].FormattedValue.Split(' ')[0];
                    maxPowerText[i] = maxPower[i].FormattedValue.Split(' ')[0];
                    // unitText ends up as the unit of the last enabled meter's current reading. An
                    // enabled FormattedValue with no space in it makes the [1] index throw
                    // IndexOutOfRangeException.
                    unitText = currPower[i].FormattedValue.Split(' ')[1];
                }
            }

            // Only ampere per metre, volt and volt per metre count as linear; for any other unit
            // the texts from the loop above are final.
            if (IsLinearUnit(unit)) {
                bool isSamePrefix = true;
                string prefixValue = string.Empty;
                string unitValue = string.Empty;
                int runCount = 0;
                // runCount is shared across both calls, so the first enabled max-power token sets
                // the reference prefix and unit, and every later token in either array is compared
                // with it.
                CheckUnitPrefix(meterState, maxPower, ref isSamePrefix, ref prefixValue, ref unitValue, ref runCount);
                CheckUnitPrefix(meterState, currPower, ref isSamePrefix, ref prefixValue, ref unitValue, ref runCount);

                // Example: readings "1.5 mV" and "20 µV" give prefixes m and µ, so the texts
                // become "1.5m" and "20µ" and unitText becomes "V". When all prefixes match, the
                // texts and unit from the first loop are kept.
                if (!isSamePrefix) {
                    StringBuilder sbNum = new StringBuilder();
                    for (int i = 0; i < NumberOfPowerMeters; i++) {
                        if (meterState[i].Value) {
                            sbNum.Clear();
                            sbNum.Append(currPowerText[i]);
                            sbNum.Append(UnitPrefix(currPower[i].FormattedValue.Split(' ')[1]));
                            currPowerText[i] = sbNum.ToString();

                            sbNum.Clear();
                            sbNum.Append(maxPowerText[i]);
                            sbNum.Append(UnitPrefix(maxPower[i].FormattedValue.Split(' ')[1]));
                            maxPowerText[i] = sbNum.ToString();

                            // unitValue is what remains of the reference token after its prefix.
                            unitText = unitValue;
                        }
                    }
                }
            }
        }

        private static bool IsLinearUnit(AntennaAmplitudeUnit unit)
        {
            return ((unit == AntennaAmplitudeUnit.AmperePerMeter) || (unit == AntennaAmplitudeUnit.Volt) || (unit == AntennaAmplitudeUnit.VoltPerMeter));
        }

        /// <summary>
        /// The SI prefix of a unit token: its first character, or none for a one-character token
        /// such as "V".
        /// </summary>
        private static string UnitPrefix(string unitToken)
        {
            return unitToken.Length > 1 ? unitToken.Substring(0, 1) : "";
        }

        /// <summary>
        /// Walks the enabled meters of one array and splits each unit token into a prefix and the
        /// rest. The first token seen across both calls (runCount 0) sets prefixValue and
        /// unitValue; later tokens clear isSamePrefix on any mismatch. Nothing here sets
        /// isSamePrefix back to true.
        /// </summary>
        private static void CheckUnitPrefix(IBooleanParameterArray meterState, IAmplitudeParameterArray power,
            ref bool isSamePrefix, ref string prefixValue, ref string unitValue, ref int runCount)
        {
            for (int i = 0; i < NumberOfPowerMeters; i++) {
                if (meterState[i].Value) {
                    string unitToken = power[i].FormattedValue.Split(' ')[1];
                    string valuePrefix = UnitPrefix(unitToken);
                    string valueUnit = unitToken.Substring(valuePrefix.Length);
                    if (runCount++ == 0) {
                        prefixValue = valuePrefix;
                        unitValue = valueUnit;
                    } else {
                        isSamePrefix &= prefixValue == valuePrefix;
                    }
                }
            }
        }
    }
}
