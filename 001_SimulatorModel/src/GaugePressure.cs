using System;
using static CalcLibrary.Converter;

namespace SimulatorModel
{
    /// <summary>
    /// Converts absolute pressures (kPa) to gauge pressures and labels gauge units.
    /// </summary>
    public static class GaugePressure {
        /// <summary>
        /// One bar in kPa, e.g. 1100 kPa absolute becomes 1000 gauge.
        /// </summary>
        public static readonly double Atmosphere = Pressure.Bar_To_kPa(1.0);

        /// <summary>
        /// Absolute → gauge: subtracts one atmosphere.
        /// </summary>
        public static double ToGauge(double aAbsoluteKPa) { return aAbsoluteKPa - Atmosphere; }
        public static double? ToGauge(double? aAbsoluteKPa) {
            return aAbsoluteKPa == null ? null : (double?)ToGauge(aAbsoluteKPa.Value);
        }

        /// <summary>
        /// The heading a pressure unit carries once it is a gauge value.
        /// </summary>
        public static string UnitLabel(string aSymbol) {
            // Null or empty stays as given. psi becomes "psig" after trimming, e.g. " psi " gives
            // "psig". Other symbols keep their spacing and get " (gauge)".
            if (string.IsNullOrEmpty(aSymbol))
                return aSymbol;
            if (aSymbol.Trim().Equals("psi", StringComparison.OrdinalIgnoreCase))
                return aSymbol.Trim() + "g";
            return aSymbol + " (gauge)";
        }
    }
}
