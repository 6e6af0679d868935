/*
 * Supplies IMudData for a fluid without composition data: the given density is returned as mud
 * weight, brine density and solids density. Every volume fraction, the temperature, the pressure
 * and both expansion coefficients are zero, and both factor sets are null.
 */
using CalcLibrary.PVT;

namespace SimulatorModel
{
    public class NotSupportedPVTFluid : IMudData
    {
        private double fluidDensity;

        /// <summary>
        /// The density is kept exactly as passed, with no range check.
        /// </summary>
        public NotSupportedPVTFluid(double aFluidDensity)
        {
            fluidDensity = aFluidDensity;
        }
             
        public double BrineDensity
        {
            get { return fluidDensity; }
        }

        public IFactors BrineFactors
        {
            get { return null; }
        }

        public double BrineVolumeFraction
        {
            get { return 0; }
        }

        public double CuttingsSG
        {
            get { return 1; }
        }

        public double MudWeigth
        {
            get { return fluidDensity; }
        }

        public double OilDensity
        {
            get { return 0; }
        }

        public IFactors OilFactors
        {
            get { return null; }
        }

        public double OilVolumeFraction
        {
            get { return 0; }
        }

        public double Pressure
        {
            get { return 0; }
        }

        public double PressureCompressibility
        {
            get { return 0; }
        }

        public double SolidsInitialDensity
        {
            get { return fluidDensity; }
        }

        public double Temperature
        {
            get { return 0; }
        }

        public double ThermalExpansion
        {
            get { return 0; }
        }
    }
}
