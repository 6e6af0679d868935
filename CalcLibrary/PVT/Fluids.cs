namespace CalcLibrary.PVT
{
	/// <summary>
	/// Dry air as an ideal gas; its density is worked out by <see cref="Calculator"/> from the gas law.
	/// </summary>
	public class Air : IMudData
	{
		/// <summary>Molar mass of dry air, kg/mol.</summary>
		public const double MolarMass = 0.0289647;
		/// <summary>Universal gas constant, J/(mol·K).</summary>
		public const double R = 8.314462618;

		public Air(double aTemperature) { Temperature = aTemperature; }

		public double Temperature { get; private set; }
		public double Pressure => 1;
		public double MudWeigth => DensityAt(Pressure, Temperature);

		/// <summary>Density at a pressure in bar and a temperature in °C, kg/m³.</summary>
		public static double DensityAt(double aPressureBar, double aTemperature)
		{
			return aPressureBar * 1e5 * MolarMass / (R * (aTemperature + 273.15));
		}

		public double OilVolumeFraction => 0;
		public double OilDensity => 0;
		public IFactors OilFactors => null;
		public double BrineVolumeFraction => 0;
		public double BrineDensity => 0;
		public IFactors BrineFactors => null;
		public double SolidsInitialDensity => 0;
		public double ThermalExpansion => 0;
		public double PressureCompressibility => 0;
	}

	/// <summary>
	/// Standard sea water (1025 kg/m³ at 15 °C and 1 bar) as a single liquid phase with linear
	/// thermal expansion (2.0e-4 1/°C) and compressibility (4.4e-7 1/kPa).
	/// </summary>
	public class SeaWater : IMudData
	{
		public double MudWeigth => 1025;
		public double Temperature => 15;
		public double Pressure => 1;
		public double OilVolumeFraction => 0;
		public double OilDensity => 0;
		public IFactors OilFactors => null;
		public double BrineVolumeFraction => 1;
		public double BrineDensity => 1025;
		public IFactors BrineFactors => null;
		public double SolidsInitialDensity => 0;
		public double ThermalExpansion => 2.0e-4;
		public double PressureCompressibility => -4.4e-7;
	}
}
