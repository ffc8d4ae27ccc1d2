// Stand-in for the instrument framework's parameter system (Keysight.SA.Data): the amplitude
// parameter that formats a value in the chosen amplitude unit, the frequency parameter, the
// parameter interfaces the library takes from its host, and the external mixer setup.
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

    /// <summary>Writes numbers as "{0:A&lt;n&gt;}" asks: n significant digits, an SI prefix where asked, then a space.</summary>
    internal static class Engineering
    {
        public static int Digits(string format)
        {
            int digits = 3;
            int at = format == null ? -1 : format.IndexOf(":A", StringComparison.Ordinal);
            if (at >= 0)
            {
                int end = at + 2;
                while (end < format.Length && char.IsDigit(format[end])) end++;
                int.TryParse(format.Substring(at + 2, end - at - 2), out digits);
            }
            return Math.Max(1, digits);
        }

        public static string Format(double value, int digits, bool withPrefix)
        {
            string prefix = "";
            if (withPrefix && value != 0)
            {
                string[] prefixes = { "a", "f", "p", "n", "µ", "m", "", "k", "M", "G", "T" };
                int step = Math.Max(-6, Math.Min(4, (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3)));
                value /= Math.Pow(1000, step);
                prefix = prefixes[step + 6];
            }
            double magnitude = Math.Abs(value);
            int integerDigits = magnitude < 1 ? 1 : (int)Math.Floor(Math.Log10(magnitude)) + 1;
            return value.ToString("F" + Math.Max(0, digits - integerDigits), CultureInfo.InvariantCulture) + " " + prefix;
        }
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
                return Engineering.Format(shown, Engineering.Digits(FormatString), IsLinear(unit)) + UnitName(unit);
            }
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

    public interface IFrequencyParameter
    {
        double Value { get; set; }
        double MinValue { get; }
        double MaxValue { get; }
        string FormattedValue { get; }
    }

    /// <summary>A frequency in Hz within MinValue..MaxValue, written as FormatString asks ("{0:A4}Hz" gives "1.500 GHz").</summary>
    public class FrequencyParameter : IFrequencyParameter, ISetting, IDataObject
    {
        public double Value { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; } = double.MaxValue;
        public string Key { get; set; }
        public string FormatString { get; set; } = "{0:A4}Hz";

        public string FormattedValue
        {
            get
            {
                int end = FormatString.IndexOf('}');
                return Engineering.Format(Value, Engineering.Digits(FormatString), true) + (end < 0 ? "" : FormatString.Substring(end + 1).Trim());
            }
        }
    }

    public interface IIntParameter
    {
        int Value { get; }
    }

    public interface IListParameter
    {
        System.Collections.Generic.IEnumerable<double> Value { get; }
    }

    public interface IListParameterArray
    {
        IListParameter this[int index] { get; }
    }
}

namespace Agilent.SAPhysics.ExternalMixing
{
    /// <summary>The external mixer's bands: harmonic, LO doubler and frequency range of each.</summary>
    public class MixerSetup
    {
        public int[] Harmonic { get; set; }
        public bool[] LODoubler { get; set; }
        public double[] MinFreq { get; set; }
        public double[] MaxFreq { get; set; }
    }
}
