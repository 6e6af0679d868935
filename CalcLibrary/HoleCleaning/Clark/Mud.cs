using System;
using System.Linq;

namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Drilling mud as a Herschel-Bulkley fluid fitted to its Fann readings, for the Clark &amp; Bickham
	/// hole-cleaning model.
	/// </summary>
	public class Mud
	{
		/// <summary>Shear stress of one Fann dial unit, Pa (1.0678 lbf/100 ft²).</summary>
		const double PaPerDial = 0.511;

		/// <summary>
		/// Creates the mud. The yield stress is the low-shear value 2·R3 − R6 (API RP 13D); n and K come
		/// from a least-squares line of log(τ − τy) over log(γ) through the readings above the yield stress.
		/// </summary>
		/// <param name="aDensity">Density, kg/m³.</param>
		public Mud(double aDensity, double aR600, double aR300, double aR200, double aR100, double aR6, double aR3)
		{
			Density = aDensity;
			double lYield = Math.Max(0, 2 * aR3 - aR6);
			var lPoints = new[] { new[] { 600, aR600 }, new[] { 300, aR300 }, new[] { 200, aR200 }, new[] { 100, aR100 }, new[] { 6, aR6 }, new[] { 3, aR3 } }
				.Where(t => t[1] > lYield).ToArray();
			if (lPoints.Length < 2)
			{
				lYield = 0;
				lPoints = new[] { new[] { 600, aR600 }, new[] { 300, aR300 } };
			}
			var lLine = MathNet.Numerics.Fit.Line(lPoints.Select(t => Math.Log(Hydraulic.CustomMethod.GetShearRate(t[0]))).ToArray(),
				lPoints.Select(t => Math.Log((t[1] - lYield) * PaPerDial)).ToArray());
			YieldStress = lYield * PaPerDial;
			N = lLine.Item2;
			K = Math.Exp(lLine.Item1);
		}

		/// <summary>Density, kg/m³.</summary>
		public double Density { get; }

		/// <summary>Yield stress, Pa.</summary>
		public double YieldStress { get; }

		/// <summary>Flow behaviour index.</summary>
		public double N { get; }

		/// <summary>Consistency index, Pa·sⁿ.</summary>
		public double K { get; }

		/// <summary>Apparent viscosity τ(γ)/γ at the given shear rate, Pa·s.</summary>
		public double ApparentViscosity(double aShearRate)
		{
			return (YieldStress + K * Math.Pow(aShearRate, N)) / aShearRate;
		}
	}
}
