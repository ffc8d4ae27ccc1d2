using System;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Type of interpolation used for filling the space between bars in the graph.<br/>
    /// IF set to DrawBarType.Line THEN TraceDrawMode.Slope <br/>
    /// IF set to DrawBarType.Bar  then TraceDrawMode.Step <br/>
    /// IF set to DrawBarType.Spike THEN TraceDrawMode.Bars 
    /// </summary>
    public enum TraceDrawMode
    {
        /// <summary>Linear-linear connecting lines.</summary>
        Slope = 0,
        /// <summary>Step-wise connecting lines.</summary>
        Step = 1,
        /// <summary>No connecting lines.</summary>
        Bars = 2,
        /// <summary>Automatic mode.</summary>
        Auto = 3
    }

    /// <summary>
    /// Type of marker being used and how it drags.
    /// </summary>
    /// 
    public enum MkrDragMode
    {
        /// <summary>Regular x,y,z marker display, no corrections and thresholding</summary>
        RawData = 0,
        /// <summary>Relative display, Corrections and thresholding</summary>
        Delta = 1
    }

    /// <summary>
    /// Type of mode of markers to display on the grid.
    /// </summary>
    /// 
    public enum MarkerMode
    {
        /// <summary>Markers off</summary>
        Off = 0,
        /// <summary>Normal, Absolute markers</summary>
        Normal = 1,
        /// <summary>First vertical line relative to second marker</summary>
        Delta = 2,
        /// <summary>Fixed marker, Like Delta but second marker does not move</summary>
        Fixed = 3,
        /// <summary>Polar marker following a trace</summary>
        Polar = 4,
        /// <summary>First polar marker is a reference for the second maker</summary>
        PolarDelta = 5,
        /// <summary>Normal marker that will "lock" to a measured point (for SCPI reference only)</summary>
        Point = 6,
        /// <summary>Delta marker that will "lock" to a measured point (for SCPI reference only)</summary>
        PointDelta = 7
    }

    /// <summary>
    /// Type of Scale being used and how it displays.
    /// </summary>
    /// 
    public enum ScaleType
    {
        /// <summary>Linear - logarithmic (decibel)</summary>
        Log = 0,
        /// <summary>Linear - linear</summary>
        Lin = 1,
        /// <summary>Polar</summary>
        Polar = 2
    }
}

namespace Agilent.SA.Spectrum
{
    /// <summary>
    /// Which analysis type the data is in. 
    /// </summary>
    /// 
    public enum XUnitType
    {
        /// <summary>Frequency in hertz</summary>       
        Frequency = 0,
        /// <summary>Time in seconds</summary>
        Time = 1,
        /// <summary>Period in seconds</summary>
        Period = 2,
        /// <summary>Inverse Time in per second</summary>
        InverseTime = 3
    }

    /// <summary>
    /// Class that defines BandFunction Enum types, Off, Noise, Power, Density.
    /// </summary>
    public enum BandFunctionType
    {
        /// <summary>Off</summary>       
        Off = 0,
        /// <summary>Noise</summary>
        Noise = 1,
        /// <summary>Power</summary>
        Power = 2,
        /// <summary>Density</summary>
        Density = 3
    }
}
