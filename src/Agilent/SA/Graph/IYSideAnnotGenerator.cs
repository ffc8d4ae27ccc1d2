using System;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;

namespace Agilent.SA.Graph
{
    public interface IYSideAnnotGenerator
    {
        /// <summary>
        /// Gets or sets the value to set unit pr: Watt or dBm or dBW
        /// </summary>
        UnitConversion UnitConversion { get; set; }

        /// <summary>
        /// Gets or sets the Func delegate that would need to be instantiated by depending on the AmpScaleType
        /// </summary>
        Func<int, double> GetYAnnotFunc { get; set; }
        /// <summary>
        /// Called with an index and a string; when set, it receives the annotation text produced
        /// for each index.
        /// </summary>
        Action<int, string> UpdateResultAction { get; set; }
        /// <summary>
        /// Defaults to a logarithmic scale with four-digit support and two-digit volt output off,
        /// so callers can pass only the per-division value and the count.
        /// </summary>
        void UpdateAnnotations(double yScalePerDiv, int numOfAnnotations, ScaleType yScaleType = ScaleType.Log, bool support4Digits = true, bool support2DigitsVolt = false);
    }
}
