/*
 * Maps amplitude units between the antenna unit enum and the y-axis unit enum, sorts y-axis units
 * into power, linear or logarithmic, and holds the current y-axis unit and the input impedance for
 * callers to read later. The two mapping methods are separate switches. A round trip collapses
 * each _Log_ECF variant onto its base unit, and any value outside a switch becomes dBm.
 * YSideAnnotGenerator reads CurrentUnit and InputZ on each annotation update to configure its
 * formatting parameter, so set them before that call.
 */
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// The classification methods do not consult CurrentUnit, so callers pass in the unit they want
    /// checked.
    /// </summary>
    public class UnitConversion
    {
        /// <summary>
        /// Starts at dBm, which ConvertToAntennaAmplitudeUnit maps to AntennaAmplitudeUnit.dBm and
        /// which IsLogUnit reports as a log unit.
        /// </summary>
        YUnitType m_currentUnit = YUnitType.dBm;
        /// <summary>
        /// Default input impedance of 50, copied into the annotation parameter's impedance on each
        /// update; the setter does no range check.
        /// </summary>
        double m_inputZ = 50;

        public UnitConversion()
        {
        }

        public bool IsPowerUnit(YUnitType type)
        {
            // Exactly five units count as power: Watt, dBm, dBmV, dBuV and dBpW; any other value
            // returns false.
            if (type == YUnitType.Watt || type == YUnitType.dBm || type == YUnitType.dBmV || type == YUnitType.dBuV || type == YUnitType.dBpW)
            {
                return true;
            }
            return false;
        }

        public bool IsLogUnit(YUnitType type)
        {
            // Defined as the complement of IsLinUnit, so every unit not on the linear list reports
            // as log, whether it is a dB unit or a value not named there; GetSideAnnot relies on
            // this to decide whether to cut the unit suffix.
            return !IsLinUnit(type);
        }

        public bool IsLinUnit(YUnitType type)
        {
            // Nine units are linear: Linear, volt, Watt, Ampere, Voltpermeter, Watt_per_Meter_Sq,
            // Ampere_per_Meter, Tesla and Gauss.
            if (type == YUnitType.Linear || type == YUnitType.volt || type == YUnitType.Watt || type == YUnitType.Ampere || type == YUnitType.Voltpermeter || type == YUnitType.Watt_per_Meter_Sq || type == YUnitType.Ampere_per_Meter || type == YUnitType.Tesla || type == YUnitType.Gauss)
            {
                return true;
            }
            return false;
        }

        public YUnitType ConvertToYUnitType(AntennaAmplitudeUnit unit)
        {
            // Each _Log_ECF variant shares a case with its base unit, e.g. dBuV_Log_ECF returns
            // dBuV, so the ECF distinction is lost here.
            switch (unit)
            {
                case AntennaAmplitudeUnit.Linear:
                    return YUnitType.Linear;
                case AntennaAmplitudeUnit.dBW:
                    return YUnitType.dBW;
                case AntennaAmplitudeUnit.dBmV:
                case AntennaAmplitudeUnit.dBmV_Log_ECF:
                    return YUnitType.dBmV;
                case AntennaAmplitudeUnit.dBuAPerMeter:
                case AntennaAmplitudeUnit.dBuAPerMeter_Log_ECF:
                    return YUnitType.dBuAPerMeter;
                case AntennaAmplitudeUnit.dBmVPerMeter:
                case AntennaAmplitudeUnit.dBmVPerMeter_Log_ECF:
                    return YUnitType.dBmVPerMeter;
                case AntennaAmplitudeUnit.dBuVPerMeter:
                case AntennaAmplitudeUnit.dBuVPerMeter_Log_ECF:
                    return YUnitType.dBuVPerMeter;
                case AntennaAmplitudeUnit.dBG:
                case AntennaAmplitudeUnit.dBG_Log_ECF:
                    return YUnitType.dBG;
                case AntennaAmplitudeUnit.dBm_Per_Meter_Sq:
                case AntennaAmplitudeUnit.dBm_Per_Meter_Sq_Log_ECF:
                    return YUnitType.dBm_Per_Meter_Sq;
                case AntennaAmplitudeUnit.dBmA:
                case AntennaAmplitudeUnit.dBmA_Log_ECF:
                    return YUnitType.dBmA;
                case AntennaAmplitudeUnit.dBuA:
                case AntennaAmplitudeUnit.dBuA_Log_ECF:
                    return YUnitType.dBuA;

                // dBm, Volt, Watt, Linear, dBW and dBpT have no ECF case, and each comes back
                // unchanged through ConvertToAntennaAmplitudeUnit.
                case AntennaAmplitudeUnit.dBm:
                    return YUnitType.dBm;

                case AntennaAmplitudeUnit.dBuV:
                case AntennaAmplitudeUnit.dBuV_Log_ECF:
                    return YUnitType.dBuV;

                case AntennaAmplitudeUnit.Volt:
                    return YUnitType.volt;

                case AntennaAmplitudeUnit.Watt:
                    return YUnitType.Watt;

                case AntennaAmplitudeUnit.dBuVPerMeterGHz:
                case AntennaAmplitudeUnit.dBuVPerMeterGHz_Log_ECF:
                    return YUnitType.dBuVPerMeterGHz;

                case AntennaAmplitudeUnit.dBpT:
                    return YUnitType.dBpT;

                // Any unmapped unit falls back to dBm rather than throwing.
                default:
                    return YUnitType.dBm;
            }
        }

        public AntennaAmplitudeUnit ConvertToAntennaAmplitudeUnit(YUnitType unit)
        {
            // Not the inverse of the method above: the ECF variants and any unlisted unit come
            // back as dBm.
            switch (unit)
            {
                // Round trip example: dBmA_Log_ECF becomes YUnitType.dBmA above and returns here
                // as dBmA; YUnitType.dBpW has no case here and returns dBm.
                case YUnitType.Watt:
                    return AntennaAmplitudeUnit.Watt;
                case YUnitType.dBm:
                    return AntennaAmplitudeUnit.dBm;
                case YUnitType.dBmV:
                    return AntennaAmplitudeUnit.dBmV;
                case YUnitType.dBuV:
                    return AntennaAmplitudeUnit.dBuV;
                case YUnitType.volt:
                    return AntennaAmplitudeUnit.Volt;
                case YUnitType.Linear:
                    return AntennaAmplitudeUnit.Linear;
                case YUnitType.dBuA:
                    return AntennaAmplitudeUnit.dBuA;
                case YUnitType.dBmA:
                    return AntennaAmplitudeUnit.dBmA;
                case YUnitType.dBuVPerMeter:
                    return AntennaAmplitudeUnit.dBuVPerMeter;
                case YUnitType.dBuAPerMeter:
                    return AntennaAmplitudeUnit.dBuAPerMeter;
                case YUnitType.dBpT:
                    return AntennaAmplitudeUnit.dBpT;
                case YUnitType.dBG:
                    return AntennaAmplitudeUnit.dBG;
                case YUnitType.dBm_Per_Meter_Sq:
                    return AntennaAmplitudeUnit.dBm_Per_Meter_Sq;
                case YUnitType.dBmVPerMeter:
                    return AntennaAmplitudeUnit.dBmVPerMeter;
                case YUnitType.dBW:
                    return AntennaAmplitudeUnit.dBW;
                case YUnitType.dBuVPerMeterGHz:
                    return AntennaAmplitudeUnit.dBuVPerMeterGHz;
                default:
                    return AntennaAmplitudeUnit.dBm;
            }
        }

        /// <summary>
        /// Read by YSideAnnotGenerator.UpdateAnnotations on every call and written into the
        /// formatting parameter's impedance.
        /// </summary>
        public double InputZ
        {
            get { return m_inputZ; }
            set { m_inputZ = value; }
        }

        /// <summary>
        /// UpdateAnnotations reads this to pick the displayed unit, and GetSideAnnot reads it to
        /// decide on trimming, so a change takes effect on the next update.
        /// </summary>
        public YUnitType CurrentUnit
        {
            get { return m_currentUnit; }
            set { m_currentUnit = value; }
        }

    }
}
