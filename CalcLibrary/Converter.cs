/*
 * Static unit conversions, grouped by quantity in nested classes, each a product or quotient of
 * fixed factors, so each pair of opposite conversions shares its constants and undoes the other;
 * only the temperature pair adds an offset.
 */
namespace CalcLibrary
{
	/// <summary>
	/// Unit conversions; each method's name tells the units from and to.
	/// </summary>
	public static class Converter
	{
		/// <summary>
		/// Metres in one foot; its cube, about 0.0283 m³, is the cubic foot used by the density and
		/// flow-rate conversions.
		/// </summary>
		const double FtInM = 0.3048;
		/// <summary>
		/// Kilopascals in one psi; conversions to psi divide by it and conversions from psi
		/// multiply.
		/// </summary>
		const double KPaInPsi = 6.894757293168361;
		const double LbInKg = 0.45359237;

		public static class Angle
		{
			public static double Degree_To_Radian(double aValue) { return aValue * System.Math.PI / 180.0; }
		}

		public static class Length
		{
			public static double ft_to_m(double aValue) { return aValue * FtInM; }
			public static double m_to_ft(double aValue) { return aValue / FtInM; }
			public static double ft_to_mm(double aValue) { return aValue * FtInM * 1000.0; }
			public static double mm_To_ft(double aValue) { return aValue / 1000.0 / FtInM; }
		}

		/// <summary>
		/// Dividing kg/m³ by LbInKg gives lb/m³, which is then multiplied by a cubic foot or a US
		/// gallon in m³: 1000 kg/m³ gives about 62.43 lb/ft³ or 8.345 ppg.
		/// </summary>
		public static class Density
		{
			/// <summary>kg/m³ to lb/ft³.</summary>
			public static double kgm3_to_lbft3(double aValue) { return aValue / LbInKg * FtInM * FtInM * FtInM; }
			/// <summary>kg/m³ to pounds per US gallon.</summary>
			public static double kgm3_to_ppg(double aValue) { return aValue / LbInKg * 3.785411784e-3; }
		}

		public static class FlowRate
		{
			/// <summary>m³/min to US gallons per minute.</summary>
			public static double M3PM_To_GPM(double aValue) { return aValue / 3.785411784e-3; }
			/// <summary>m³/min to ft³/h.</summary>
			public static double m3pmin_to_ft3ph(double aValue) { return aValue * 60.0 / (FtInM * FtInM * FtInM); }
		}

		public static class Force
		{
			public static double newton_to_kgf(double aValue) { return aValue / 9.80665; }
		}

		/// <summary>
		/// lbp100f2_To_kPa turns pounds into newtons by 9.80665, divides by 100 ft² in m² for
		/// pascals, then by 1000: 1 lb/100 ft² is about 4.79e-4 kPa.
		/// </summary>
		public static class Pressure
		{
			public static double Bar_To_kPa(double aValue) { return aValue * 100.0; }
			public static double kPa_To_Bar(double aValue) { return aValue / 100.0; }
			public static double kPa_to_psi(double aValue) { return aValue / KPaInPsi; }
			public static double psi_to_kPa(double aValue) { return aValue * KPaInPsi; }
			/// <summary>lb/100 ft² to kPa.</summary>
			public static double lbp100f2_To_kPa(double aValue) { return aValue * LbInKg * 9.80665 / (100.0 * FtInM * FtInM) / 1000.0; }
		}

		/// <summary>
		/// An inverse unit converts with the opposite operation to its base unit: 1e-6 1/psi
		/// becomes about 1.45e-7 1/kPa.
		/// </summary>
		public static class InversePressure
		{
			/// <summary>1/psi to 1/kPa.</summary>
			public static double PSI_to_kPascal(double aValue) { return aValue / KPaInPsi; }
		}

		public static class Temperature
		{
			/// <summary>
			/// 100 °C gives 212 °F; the 32 offset makes this more than a plain factor.
			/// </summary>
			public static double C_to_F(double aValue) { return aValue * 1.8 + 32.0; }
			public static double F_to_C(double aValue) { return (aValue - 32.0) / 1.8; }
		}

		/// <summary>
		/// A per-degree value depends only on the size of the degree, so there is no offset: 0.001
		/// 1/°F is 0.0018 1/°C.
		/// </summary>
		public static class InverseTemperature
		{
			/// <summary>1/°F to 1/°C.</summary>
			public static double FahrenheitToCelcius(double aValue) { return aValue * 1.8; }
		}

		public static class SpecificHeatCapacity
		{
			const double Factor = 4186.8;
			/// <summary>J/(kg·K) to Btu/(lb·°F).</summary>
			public static double JuonesKilogramDegKelvin_to_BtuPoundMassDegF(double aValue) { return aValue / Factor; }
			/// <summary>Btu/(lb·°F) to J/(kg·K).</summary>
			public static double BtuPoundMassDegF_to_JuonesKilogramDegKelvin(double aValue) { return aValue * Factor; }
		}

		public static class ThermalConductivity
		{
			/// <summary>W/(m·K) to W/(m·°C): the same size of degree.</summary>
			public static double WattMeterKelvin_to_WattMeterCelcius(double aValue) { return aValue; }
			/// <summary>W/(m·°C) to Btu/(h·ft·°F).</summary>
			public static double WattMeterCelcius_to_BtuHourFootFarenhite(double aValue) { return aValue / 1.730735; }
		}
	}
}
