/*
 * Supplies IMudData for a fluid known only by its density: mud weight, brine density and solids
 * density all return that density, every fraction, temperature, pressure, expansion and
 * compressibility is zero, the factor sets are null and CuttingsSG is 1.
 */
using CalcLibrary.PVT;

namespace SimulatorModel
{
    public class NotSupportedPVTFluid : IMudData
    {
        double fluidDensity;
        public NotSupportedPVTFluid(double aFluidDensity)
        {
            fluidDensity = aFluidDensity;
        }
        public double BrineDensity => fluidDensity;

        public IFactors BrineFactors => null;

        public double BrineVolumeFraction => 0;

        public double CuttingsSG => 1;

        public double MudWeigth => fluidDensity;

        public double OilDensity => 0;

        public IFactors OilFactors => null;

        public double OilVolumeFraction => 0;

        public double Pressure => 0;

        public double PressureCompressibility => 0;

        public double SolidsInitialDensity => fluidDensity;

        public double Temperature => 0;

        public double ThermalExpansion => 0;
    }
}
