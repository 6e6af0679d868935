using System;
using System.Collections.Generic;

namespace CalcLibrary.PVT
{
	/// <summary>
	/// Compositional density model of a mud (oil, brine and incompressible solids) and the static
	/// pressure down a fluid column.
	/// </summary>
	public static class Calculator
	{
		/// <summary>Hydrostatic pressure (kPa) of a column of equivalent static density <paramref name="aDensity"/> (kg/m³) and height <paramref name="aTVD"/> (m).</summary>
		public static double ESDToPressure(double aDensity, double aTVD)
		{
			return aDensity * 9.80665 * aTVD / 1000.0;
		}

		/// <summary>Equivalent static density (kg/m³) of a pressure (kPa) at <paramref name="aTVD"/> (m); 0 at zero depth.</summary>
		public static double PressureToESD(double aPressure, double aTVD)
		{
			return aTVD == 0 ? 0 : aPressure * 1000.0 / (9.80665 * aTVD);
		}

		const double g = 9.80665;

		/// <summary>
		/// Mud density (kg/m³) at <paramref name="aPressure"/> (bar) and <paramref name="aTemperature"/> (°C).
		/// The mass of a unit volume at the reference conditions is kept; oil and brine change volume
		/// by their expansion factors (or by the mud's linear coefficients when a phase has none),
		/// solids keep their volume.
		/// </summary>
		public static double CalculateDensity(IMudData aMud, double aPressure, double aTemperature)
		{
			if (aMud is Air)
				return Air.DensityAt(aPressure, aTemperature);
			double fo = aMud.OilVolumeFraction;
			double fb = aMud.BrineVolumeFraction;
			double volume = 1 - fo - fb
				+ fo * VolumeRatio(aMud, aMud.OilFactors, aPressure, aTemperature)
				+ fb * VolumeRatio(aMud, aMud.BrineFactors, aPressure, aTemperature);
			return aMud.MudWeigth / volume;
		}

		/// <summary>Volume at (P, T) over the volume at the mud's reference conditions, for one liquid phase.</summary>
		static double VolumeRatio(IMudData aMud, IFactors aFactors, double aPressure, double aTemperature)
		{
			if (aFactors == null)
				return 1 + aMud.ThermalExpansion * (aTemperature - aMud.Temperature)
					+ aMud.PressureCompressibility * Converter.Pressure.Bar_To_kPa(aPressure - aMud.Pressure);
			return Factor(aFactors, aMud.Pressure, aMud.Temperature) / Factor(aFactors, aPressure, aTemperature);
		}

		/// <summary>Density ratio f(P,T) of a factor set; P in bar is taken to psi.</summary>
		static double Factor(IFactors f, double aPressure, double T)
		{
			double P = Converter.Pressure.kPa_to_psi(Converter.Pressure.Bar_To_kPa(aPressure));
			return f.A + f.B * T + f.C * T * T + f.D * P + f.E * P * P
				+ f.F * P * T + f.G * P * T * T + f.H * P * P * T + f.I * P * P * T * T;
		}

		/// <summary>
		/// Fills Pressure (bar), Density and ESD (kg/m³) of the items from the second one down; the
		/// first item's pressure is the surface pressure. With <paramref name="aCompressible"/> the
		/// density follows pressure and temperature, else it is the mud's MudWeigth. Cuttings of
		/// specific gravity <paramref name="aCuttingsSpGr"/> load the column by their volume percent.
		/// </summary>
		public static void Execute(IEnumerable<IItem> aItems, Func<IItem, IMudData> aMud, double aCuttingsSpGr, bool aCompressible)
		{
			IItem last = null;
			double surface = 0, lastLoaded = 0;
			foreach (IItem item in aItems)
			{
				IMudData mud = aMud(item);
				Func<double, double> density = p => aCompressible ? CalculateDensity(mud, p, item.Temperature) : mud.MudWeigth;
				Func<double, double> loaded = rho => rho + (aCuttingsSpGr * 1000 - rho) * item.CuttingsVol / 100;
				if (last == null)
				{
					surface = item.Pressure;
				}
				else
				{
					double dh = item.Depth - last.Depth;
					double p = item.Pressure = last.Pressure + lastLoaded * g * dh / 1e5;
					// Trapezoid step; the density at the lower end depends on its pressure, so iterate.
					for (int i = 0; i < 20; i++)
					{
						item.Pressure = last.Pressure + (lastLoaded + loaded(density(item.Pressure))) / 2 * g * dh / 1e5;
						if (Math.Abs(item.Pressure - p) < 1e-9) break;
						p = item.Pressure;
					}
				}
				item.Density = density(item.Pressure);
				lastLoaded = loaded(item.Density);
				item.ESD = last != null && item.Depth > 0 ? (item.Pressure - surface) * 1e5 / (g * item.Depth) : lastLoaded;
				last = item;
			}
		}
	}
}
