namespace CalcLibrary.PVT
{
	/// <summary>
	/// Expansion factors of a liquid phase: the density ratio
	/// f(P,T) = A + B·T + C·T² + D·P + E·P² + F·P·T + G·P·T² + H·P²·T + I·P²·T²,
	/// with T in °C and P in psi.
	/// </summary>
	public interface IFactors
	{
		double SpecificGravity { get; }
		double A { get; }
		double B { get; }
		double C { get; }
		double D { get; }
		double E { get; }
		double F { get; }
		double G { get; }
		double H { get; }
		double I { get; }
	}

	/// <summary>
	/// Composition of a mud at its reference conditions (SI units: kg/m³, °C; pressure in bar).
	/// </summary>
	public interface IMudData
	{
		/// <summary>Mud density at the reference conditions, kg/m³.</summary>
		double MudWeigth { get; }
		/// <summary>Reference temperature, °C.</summary>
		double Temperature { get; }
		/// <summary>Reference pressure, bar.</summary>
		double Pressure { get; }
		/// <summary>Oil volume fraction, 0..1.</summary>
		double OilVolumeFraction { get; }
		/// <summary>Oil density at the reference conditions, kg/m³.</summary>
		double OilDensity { get; }
		IFactors OilFactors { get; }
		/// <summary>Brine volume fraction, 0..1.</summary>
		double BrineVolumeFraction { get; }
		/// <summary>Brine density at the reference conditions, kg/m³.</summary>
		double BrineDensity { get; }
		IFactors BrineFactors { get; }
		/// <summary>Solids density, kg/m³.</summary>
		double SolidsInitialDensity { get; }
		/// <summary>Volumetric thermal expansion of a liquid phase without factors, 1/°C.</summary>
		double ThermalExpansion { get; }
		/// <summary>Volumetric pressure coefficient of a liquid phase without factors, 1/kPa (negative: volume shrinks).</summary>
		double PressureCompressibility { get; }
	}

	/// <summary>
	/// One point of a fluid column, ordered from the surface down.
	/// </summary>
	public interface IItem
	{
		/// <summary>True vertical depth, m.</summary>
		double Depth { get; }
		/// <summary>Temperature, °C.</summary>
		double Temperature { get; }
		/// <summary>Cuttings volume concentration, %.</summary>
		double CuttingsVol { get; }
		/// <summary>Pressure, bar.</summary>
		double Pressure { get; set; }
		/// <summary>Mud density without cuttings, kg/m³.</summary>
		double Density { get; set; }
		/// <summary>Equivalent static density, kg/m³.</summary>
		double ESD { get; set; }
	}
}
