// Stand-in for the instrument framework's parameter system (Keysight.SA.Data): the amplitude
// parameter that formats a value in the chosen amplitude unit, and the parameter interfaces the
// graph takes from its host.
using System;
using System.Globalization;

namespace Keysight.SA.Data
{
    public enum AntennaAmplitudeUnit
    {
        dBm,
        dBW,
        Watt,
        Volt,
        dBmV,
        dBuV,
        dBmA,
        dBuA,
        Linear,
        VoltPerMeter,
        AmperePerMeter,
        dBuVPerMeter,
        dBmVPerMeter,
        dBuAPerMeter,
        dBuVPerMeterGHz,
        dBm_Per_Meter_Sq,
        dBG,
        dBpT,
        dBmV_Log_ECF,
        dBuV_Log_ECF,
        dBmA_Log_ECF,
        dBuA_Log_ECF,
        dBuAPerMeter_Log_ECF,
        dBmVPerMeter_Log_ECF,
        dBuVPerMeter_Log_ECF,
        dBuVPerMeterGHz_Log_ECF,
        dBm_Per_Meter_Sq_Log_ECF,
        dBG_Log_ECF,
    }

    public interface ISetting
    {
        string Key { get; set; }
    }

    public interface IDataObject
    {
        string FormatString { get; set; }
    }

    public interface IEnumParameter
    {
        object Value { get; set; }
    }

    public interface IBooleanParameter
    {
        bool Value { get; set; }
    }

    public interface IBooleanParameterArray
    {
        IBooleanParameter this[int index] { get; }
    }

    public interface IAmplitudeParameter
    {
        AmplitudeUnitParameter AmplitudeUnit { get; set; }
        ImpedanceParameter Impedance { get; set; }
        double Value { get; set; }
        string FormattedValue { get; }
    }

    public interface IAmplitudeParameterArray
    {
        IAmplitudeParameter this[int index] { get; }
    }

    /// <summary>The amplitude unit a parameter is shown in.</summary>
    public class AmplitudeUnitParameter
    {
        public AmplitudeUnitParameter(object owner)
        {
        }

        public AntennaAmplitudeUnit Value { get; set; }
    }

    /// <summary>The input impedance in ohms that power and voltage units are converted at.</summary>
    public class ImpedanceParameter
    {
        public double Value { get; set; } = 50;
    }

    /// <summary>
    /// An amplitude held in InternalUnit. FormattedValue converts it to AmplitudeUnit.Value at
    /// Impedance and writes it with the significant digits that FormatString's "{0:A&lt;n&gt;}" asks
    /// for, followed by the unit's name; linear units take an SI prefix ("1.00 mW").
    /// </summary>
    public class AmplitudeParameter : IAmplitudeParameter, ISetting, IDataObject
    {
        public AmplitudeUnitParameter AmplitudeUnit { get; set; } = new AmplitudeUnitParameter(null);
        public ImpedanceParameter Impedance { get; set; } = new ImpedanceParameter();
        public AntennaAmplitudeUnit InternalUnit { get; set; }
        public double Value { get; set; }
        public string Key { get; set; }
        public string FormatString { get; set; } = "{0:A3}";

        public string FormattedValue
        {
            get
            {
                AntennaAmplitudeUnit unit = AmplitudeUnit.Value;
                double shown = FromWatts(ToWatts(Value, InternalUnit), unit);
                int digits = 3;
                int at = FormatString.IndexOf(":A", StringComparison.Ordinal);
                if (at >= 0)
                {
                    int end = at + 2;
                    while (end < FormatString.Length && char.IsDigit(FormatString[end])) end++;
                    int.TryParse(FormatString.Substring(at + 2, end - at - 2), out digits);
                }
                string prefix = "";
                if (IsLinear(unit) && shown != 0)
                {
                    string[] prefixes = { "p", "n", "µ", "m", "", "k", "M" };
                    int step = (int)Math.Floor(Math.Log10(Math.Abs(shown)) / 3);
                    step = Math.Max(-4, Math.Min(2, step));
                    shown /= Math.Pow(1000, step);
                    prefix = prefixes[step + 4];
                }
                return Significant(shown, Math.Max(1, digits)) + " " + prefix + UnitName(unit);
            }
        }

        private static string Significant(double value, int digits)
        {
            double magnitude = Math.Abs(value);
            int integerDigits = magnitude < 1 ? 1 : (int)Math.Floor(Math.Log10(magnitude)) + 1;
            int decimals = Math.Max(0, digits - integerDigits);
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        private static bool IsLinear(AntennaAmplitudeUnit unit)
        {
            return unit == AntennaAmplitudeUnit.Watt || unit == AntennaAmplitudeUnit.Volt || unit == AntennaAmplitudeUnit.Linear
                || unit == AntennaAmplitudeUnit.VoltPerMeter || unit == AntennaAmplitudeUnit.AmperePerMeter;
        }

        private static string UnitName(AntennaAmplitudeUnit unit)
        {
            switch (unit)
            {
                case AntennaAmplitudeUnit.Watt: return "W";
                case AntennaAmplitudeUnit.Volt:
                case AntennaAmplitudeUnit.Linear: return "V";
                case AntennaAmplitudeUnit.VoltPerMeter: return "V/m";
                case AntennaAmplitudeUnit.AmperePerMeter: return "A/m";
                default: return unit.ToString().Replace("_Log_ECF", "").Replace("PerMeter", "/m").Replace("u", "µ");
            }
        }

        /// <summary>Power in watts at the impedance; a field-strength unit is taken with unity antenna factor.</summary>
        private double ToWatts(double value, AntennaAmplitudeUnit unit)
        {
            double z = Impedance.Value;
            switch (Electrical(unit))
            {
                case AntennaAmplitudeUnit.dBW: return Math.Pow(10, value / 10);
                case AntennaAmplitudeUnit.Watt: return value;
                case AntennaAmplitudeUnit.Volt: return value * value / z;
                case AntennaAmplitudeUnit.dBmV: return Math.Pow(Math.Pow(10, value / 20) * 1e-3, 2) / z;
                case AntennaAmplitudeUnit.dBuV: return Math.Pow(Math.Pow(10, value / 20) * 1e-6, 2) / z;
                case AntennaAmplitudeUnit.dBmA: return Math.Pow(Math.Pow(10, value / 20) * 1e-3, 2) * z;
                case AntennaAmplitudeUnit.dBuA: return Math.Pow(Math.Pow(10, value / 20) * 1e-6, 2) * z;
                default: return Math.Pow(10, value / 10) * 1e-3;
            }
        }

        private double FromWatts(double watts, AntennaAmplitudeUnit unit)
        {
            double z = Impedance.Value;
            switch (Electrical(unit))
            {
                case AntennaAmplitudeUnit.dBW: return 10 * Math.Log10(watts);
                case AntennaAmplitudeUnit.Watt: return watts;
                case AntennaAmplitudeUnit.Volt: return Math.Sqrt(watts * z);
                case AntennaAmplitudeUnit.dBmV: return 20 * Math.Log10(Math.Sqrt(watts * z) / 1e-3);
                case AntennaAmplitudeUnit.dBuV: return 20 * Math.Log10(Math.Sqrt(watts * z) / 1e-6);
                case AntennaAmplitudeUnit.dBmA: return 20 * Math.Log10(Math.Sqrt(watts / z) / 1e-3);
                case AntennaAmplitudeUnit.dBuA: return 20 * Math.Log10(Math.Sqrt(watts / z) / 1e-6);
                default: return 10 * Math.Log10(watts / 1e-3);
            }
        }

        /// <summary>The electrical unit a unit converts as: ECF and per-meter forms as their base unit, the rest as dBm.</summary>
        private static AntennaAmplitudeUnit Electrical(AntennaAmplitudeUnit unit)
        {
            switch (unit)
            {
                case AntennaAmplitudeUnit.Linear:
                case AntennaAmplitudeUnit.VoltPerMeter: return AntennaAmplitudeUnit.Volt;
                case AntennaAmplitudeUnit.dBmV_Log_ECF:
                case AntennaAmplitudeUnit.dBmVPerMeter:
                case AntennaAmplitudeUnit.dBmVPerMeter_Log_ECF: return AntennaAmplitudeUnit.dBmV;
                case AntennaAmplitudeUnit.dBuV_Log_ECF:
                case AntennaAmplitudeUnit.dBuVPerMeter:
                case AntennaAmplitudeUnit.dBuVPerMeter_Log_ECF:
                case AntennaAmplitudeUnit.dBuVPerMeterGHz:
                case AntennaAmplitudeUnit.dBuVPerMeterGHz_Log_ECF: return AntennaAmplitudeUnit.dBuV;
                case AntennaAmplitudeUnit.dBmA_Log_ECF: return AntennaAmplitudeUnit.dBmA;
                case AntennaAmplitudeUnit.dBuA_Log_ECF:
                case AntennaAmplitudeUnit.dBuAPerMeter:
                case AntennaAmplitudeUnit.dBuAPerMeter_Log_ECF: return AntennaAmplitudeUnit.dBuA;
                default: return unit;
            }
        }
    }
}
