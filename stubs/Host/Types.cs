// Stand-in for the instrument framework's shared enums (Agilent.SA.Types) that the graph uses.
namespace Agilent.SA.Types
{
    /// <summary>
    /// Y-axis units. The graph files spell some units several ways; each spelling of one unit
    /// shares that unit's value, so every part of the graph agrees on the unit.
    /// </summary>
    public enum YUnitType
    {
        Null,
        Invalid,
        dBm,
        Dbm = dBm,
        DbM = dBm,
        DBm = dBm,
        dBW,
        dBpW,
        DbpW = dBpW,
        dBmV,
        DbmV = dBmV,
        dBuV,
        DbÌV = dBuV,
        dBmA,
        DBmÀ = dBmA,
        dBuA,
        DbÌA = dBuA,
        DbÌpA = dBuA,
        dBmAPerMeter,
        DbmAm = dBmAPerMeter,
        dBuAPerMeter,
        DbuAm = dBuAPerMeter,
        dBmVPerMeter,
        DbmVm = dBmVPerMeter,
        dBuVPerMeter,
        DbuVm = dBuVPerMeter,
        dBuVPerMeterGHz,
        dBm_Per_Meter_Sq,
        dBG,
        DbG = dBG,
        dBpT,
        DbPt = dBpT,
        Linear,
        Watt,
        W = Watt,
        volt,
        V = volt,
        Ampere,
        A = Ampere,
        Voltpermeter,
        mVm,
        Ampere_per_Meter,
        mAm,
        Watt_per_Meter_Sq,
        Tesla,
        Gauss,
        DB,
        Db = DB,
        Percent,
        DEG,
        HZ,
    }

    /// <summary>Display colour themes; ThreeDM is another name for ThreeDMono.</summary>
    public enum Themes
    {
        ThreeD,
        Flat,
        FlatAlt,
        ThreeDMono,
        ThreeDM = ThreeDMono,
        FlatMono,
        ThreeDScpi,
        FlatScpi,
        Dark,
        Adaptive,
        Light,
        HighContrast,
        Hybrid,
        FineGrain,
    }

    public enum FmtMaskType
    {
        FmtTypeFail,
        FmtTypePass,
    }

    public enum FmtTriggerMask
    {
        FmtTriggerMaskOff,
        FmtTriggerMaskFail,
        FmtTriggerMaskPass,
    }

    public enum FmtGraphicalControl
    {
        FmtSpectral,
        FmtDensity,
    }
}
