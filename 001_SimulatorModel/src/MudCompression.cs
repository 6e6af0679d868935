using System;
using CalcLibrary.PVT;

namespace SimulatorModel {
    /// <summary>
    /// Mud compression relative to a pit-surface reference density.
    /// </summary>
    public static class MudCompression {
        /// <summary>Pressure reference at pit surface, in bar.</summary>
        public const double PitPressureBar = 1.0;
        /// <summary>Density threshold at or below which compression is treated as zero.</summary>
        public const double MinDensity = 100.0;

        /// <summary>
        /// Mud density at the pit-surface pressure and the inlet temperature; 0 without mud.
        /// </summary>
        public static double ReferenceDensity(IMudData aMud, double aInletTemperature) {
            // A null mud gives 0, which Compression then treats as no compression.
            return aMud == null ? 0.0 : Calculator.CalculateDensity(aMud, PitPressureBar, aInletTemperature);
        }

        /// <summary>
        /// Compression = 1 − ρref/LMW, when both densities exceed the threshold.
        /// </summary>
        public static double Compression(double aReferenceDensity, double aLMW) {
            // E.g. ref 1200, LMW 1250 gives 1 − 0.96 = 0.04. The result is negative when LMW <
            // ref. The threshold keeps zero or missing densities out of the division.
            return aReferenceDensity > MinDensity && aLMW > MinDensity
                ? 1.0 - aReferenceDensity / aLMW
                : 0.0;
       }
    }

    /// <summary>
    /// Static arithmetic for the circulating (dynamic-density) pressure profile.
    /// </summary>
    public static class CirculatingPressure {
        /// <summary>Bit position marking that the point lies below the bit.</summary>
        public const byte BelowBit = 2;

        /// <summary>Annulus pressure = static pressure + cumulative annular loss.</summary>
        public static double Annulus(double aStaticPressure, double aCumulativeAnnularLoss) {
            return aStaticPressure + aCumulativeAnnularLoss;
        }

        /// <summary>Pipe pressure = static + standpipe − surface equipment − back pressure − cumulative pipe loss.</summary>
        public static double Pipe(double aStaticPressure, double aStandPipePressure,
                           double aSurfaceEquipmentLoss, double aBackPressure,
                           double aCumulativePipeLoss) {
            // E.g. 20000 + 15000 − 500 − 0 − 3000 = 31500.
            return aStaticPressure + aStandPipePressure - aSurfaceEquipmentLoss
                 - aBackPressure - aCumulativePipeLoss;
        }

        public static bool PipeExists(byte aBitPosition) {
            // Every position except BelowBit counts as having pipe.
            return aBitPosition != BelowBit;
        }

        public static bool PipeIsDefined(byte aBitPosition, double aFlowRate, double aColumnSpeed) {
            if (!PipeExists(aBitPosition))
                return false;
            // Undefined only when the column moves with zero or negative flow. A NaN flow rate
            // passes as defined.
            return aColumnSpeed == 0 || !(aFlowRate <= 0);
        }

        /// <summary>Falls back to the static pressure when the dynamic one is not defined.</summary>
        public static double CouplingPressure(bool aDynamicDefined, double aDynamicPressure,
                                      double aStaticPressure) {
            return aDynamicDefined ? aDynamicPressure : aStaticPressure;
        }

        /// <summary>
        /// Cumulative pipe loss down to the given depth, plus the downhole equipment
        /// loss once the depth reaches the bit.
        /// </summary>
        public static double CumulativePipeLoss<T>(System.Collections.Generic.IList<T> aPipeSections,
                                           Func<T, double> aBottom, Func<T, double> aLoss,
                                           double aMD, double? aBitMD,
                                           double aDownholeEquipmentLoss) {
            double accumulated = CoreExtensions.Sum(aPipeSections, aBottom, aLoss, aMD);
            // The downhole equipment loss is added once the depth is at or below the bit; a null
            // bit depth never adds it.
            if (aBitMD.HasValue && aMD >= aBitMD.Value)
                accumulated += aDownholeEquipmentLoss;
            return accumulated;
        }

        /// <summary>
        /// Generic fixed-point driver: applies a coupling result, re-derives the implied
        /// density profile from the corrected state, and iterates to convergence.
        /// </summary>
        public static CouplingResult Iterate(System.Func<CirculatingDensityProfile> aImplied,
                                      System.Func<CirculatingDensityProfile, bool> aApply,
                                      int aMaxIterations, double aTolerance) {
            // The first profile is taken before any apply. With aMaxIterations ≤ 0, aApply is
            // never called and the result is unconverged, with an infinite delta.
            var profile = aImplied();
            double lastDelta = double.PositiveInfinity;
            for (int iteration = 1; iteration <= aMaxIterations; iteration++) {
                // A rejected apply stops at once as not converged. On the first pass the delta is
                // still infinite.
                if (!aApply(profile))
                    return new CouplingResult(false, iteration, lastDelta);

                CirculatingDensityProfile next = aImplied();
                lastDelta = CirculatingDensityProfile.MaxDifference(profile, next);
                profile = next;
                // Converged when the largest change between successive profiles falls below the
                // tolerance.
                if (lastDelta < aTolerance)
                    return new CouplingResult(true, iteration, lastDelta);
            }
            return new CouplingResult(false, aMaxIterations, lastDelta);
        }
    }
}
