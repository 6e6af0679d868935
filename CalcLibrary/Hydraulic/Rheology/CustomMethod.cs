using System;
using System.Collections.Generic;
using System.Linq;

namespace CalcLibrary.Hydraulic
{
	/// <summary>Power-law factors of a fit: reading = k·rpm^n.</summary>
	public interface INKFactors
	{
		double n { get; }
		double k { get; }
	}

	/// <summary>Herschel-Bulkley factors of a fit: reading = t0 + k·rpm^n.</summary>
	public interface INKt0Factors : INKFactors
	{
		double t0 { get; }
	}

	/// <summary>The factors every fit returns: yield (t0), consistency (k) and flow index (n) in dial units per rpm.</summary>
	public class NKt0Factors : INKt0Factors
	{
		public double n { get; set; }
		public double k { get; set; }
		public double t0 { get; set; }
	}

	/// <summary>
	/// A rheology model fitted to the viscometer readings: the factors come from the readings, and the
	/// model gives back the reading (dial degrees) and the apparent viscosity (cP) at any speed.
	/// </summary>
	public abstract class CustomMethod
	{
		/// <summary>Shear rate (1/s) of a standard rotational viscometer at <paramref name="aRPM"/>.</summary>
		public static double GetShearRate(double aRPM) => 1.703 * aRPM;

		/// <summary>The model's name, as fluids store it.</summary>
		public abstract string Name { get; }

		/// <summary>Fits the model to the readings.</summary>
		public abstract object GetRHFactors(IRPMData aData);

		/// <summary>The dial reading the fitted model gives at <paramref name="aRPM"/>.</summary>
		public virtual double GetCalcRheology(object aFactors, double aRPM)
		{
			var f = (INKt0Factors)aFactors;
			return f.t0 + f.k * System.Math.Pow(aRPM, f.n);
		}

		/// <summary>Apparent viscosity (cP) at <paramref name="aRPM"/>: 300·reading/rpm.</summary>
		public double GetViscosity(object aFactors, double aRPM) => aRPM > 0 ? 300.0 * GetCalcRheology(aFactors, aRPM) / aRPM : 0;

		/// <summary>The positive readings as (rpm, reading) points, slowest first.</summary>
		protected static List<KeyValuePair<double, double>> Points(IRPMData aData) =>
			RPMData.RPMs.OrderBy(t => t).Select(t => new KeyValuePair<double, double>(t, aData.Get(t))).Where(t => t.Value > 0).ToList();

		/// <summary>Least-squares fit of reading − t0 = k·rpm^n in log–log space; the sum of squared residuals is returned.</summary>
		protected static double FitPowerLaw(List<KeyValuePair<double, double>> aPoints, double aT0, bool aRelative, out double aN, out double aK)
		{
			var pts = aPoints.Where(t => t.Value - aT0 > 0).ToList();
			aN = 0; aK = 0;
			if (pts.Count < 2)
				return double.MaxValue;
			var fit = MathNet.Numerics.Fit.Line(pts.Select(t => System.Math.Log(t.Key)).ToArray(), pts.Select(t => System.Math.Log(t.Value - aT0)).ToArray());
			aK = System.Math.Exp(fit.Item1);
			aN = fit.Item2;
			double n = aN, k = aK;
			return aPoints.Sum(t =>
			{
				var r = aT0 + k * System.Math.Pow(t.Key, n) - t.Value;
				return aRelative ? r * r / (t.Value * t.Value) : r * r;
			});
		}

		/// <summary>Herschel-Bulkley fit: the yield stress between 0 and the lowest reading that leaves the least squared error.</summary>
		protected static NKt0Factors FitHerschelBulkley(IRPMData aData, bool aRelative)
		{
			var pts = Points(aData);
			var best = new NKt0Factors();
			if (pts.Count == 0)
				return best;
			double bestError = double.MaxValue, min = pts.Min(t => t.Value);
			for (int i = 0; i < 100; i++)
			{
				double t0 = min * i / 100.0, n, k;
				var error = FitPowerLaw(pts, t0, aRelative, out n, out k);
				if (error < bestError)
				{
					bestError = error;
					best = new NKt0Factors { n = n, k = k, t0 = t0 };
				}
			}
			return best;
		}
	}

	/// <summary>Bingham plastic: reading = YP + PV·rpm/300, fitted by least squares over all readings.</summary>
	public class BinghamMethod : CustomMethod
	{
		public override string Name => "Bingham";

		public override object GetRHFactors(IRPMData aData)
		{
			var pts = Points(aData);
			if (pts.Count < 2)
				return new NKt0Factors { n = 1 };
			var fit = MathNet.Numerics.Fit.Line(pts.Select(t => t.Key).ToArray(), pts.Select(t => t.Value).ToArray());
			return new NKt0Factors { n = 1, k = fit.Item2, t0 = fit.Item1 };
		}
	}

	/// <summary>Power law fitted by least squares over all readings.</summary>
	public class PowerLaw : CustomMethod
	{
		public override string Name => "Power Law";

		public override object GetRHFactors(IRPMData aData)
		{
			double n, k;
			FitPowerLaw(Points(aData), 0, false, out n, out k);
			return new NKt0Factors { n = n, k = k };
		}
	}

	/// <summary>Herschel-Bulkley fitted by least squared error of the readings.</summary>
	public class HershelBulkley : CustomMethod
	{
		public override string Name => "Hershel Bulkley";

		public override object GetRHFactors(IRPMData aData) => FitHerschelBulkley(aData, false);
	}

	/// <summary>Herschel-Bulkley weighted: each reading weighs by its relative error, so the low speeds count as much as the high ones.</summary>
	public class HBWeightedAvg : CustomMethod
	{
		public override string Name => "HBWA";

		public override object GetRHFactors(IRPMData aData) => FitHerschelBulkley(aData, true);
	}

	/// <summary>
	/// API power law: the pipe factors from the 600/300 rpm readings serve above 100 rpm, the annular
	/// factors from the 100/3 rpm readings at and below it.
	/// </summary>
	public class API : CustomMethod
	{
		/// <summary>The two API power laws.</summary>
		public class APIFactors : INKFactors
		{
			public double n { get; set; }
			public double k { get; set; }
			public double nA { get; set; }
			public double kA { get; set; }
		}

		public override string Name => "API";

		public override object GetRHFactors(IRPMData aData)
		{
			var f = new APIFactors();
			if (aData.R600 > 0 && aData.R300 > 0)
			{
				f.n = 3.32 * System.Math.Log10(aData.R600 / aData.R300);
				f.k = aData.R600 / System.Math.Pow(600, f.n);
			}
			if (aData.R100 > 0 && aData.R3 > 0)
			{
				f.nA = 0.657 * System.Math.Log10(aData.R100 / aData.R3);
				f.kA = aData.R100 / System.Math.Pow(100, f.nA);
			}
			return f;
		}

		public override double GetCalcRheology(object aFactors, double aRPM)
		{
			var f = (APIFactors)aFactors;
			return aRPM > 100 ? f.k * System.Math.Pow(aRPM, f.n) : f.kA * System.Math.Pow(aRPM, f.nA);
		}
	}

	public static partial class Calculator
	{
		/// <summary>The rheology models a fluid may name.</summary>
		public static readonly IReadOnlyList<CustomMethod> Methods = new CustomMethod[] { new API(), new BinghamMethod(), new PowerLaw(), new HershelBulkley(), new HBWeightedAvg() };

		/// <summary>The plain viscometer numbers: PV (cP), YP and LSYP (lbf/100 ft²), and the check of the readings.</summary>
		public static class Rheology
		{
			public static double GetPV(double aR600, double aR300) => aR600 - aR300;

			public static double GetPV(IRPMData aData) => GetPV(aData.R600, aData.R300);

			public static double GetYP(double aR600, double aR300) => 2 * aR300 - aR600;

			public static double GetYP(IRPMData aData) => GetYP(aData.R600, aData.R300);

			public static double GetLSYP(IRPMData aData) => 2 * aData.R3 - aData.R6;

			/// <summary>The rules the readings break, one per line; empty when they break none.</summary>
			public static string Check(IRPMData aData)
			{
				var problems = new List<string>();
				var readings = RPMData.RPMs.OrderByDescending(t => t).Select(t => aData.Get(t)).ToList();
				if (!(aData.R600 > 0) || readings.Zip(readings.Skip(1), (a, b) => b > a || b < 0).Any(t => t))
					problems.Add(Properties.Resources.RheologyRule1);
				if (!(GetYP(aData) > 0))
					problems.Add(Properties.Resources.RheologyRule2);
				if (GetLSYP(aData) < 0)
					problems.Add(Properties.Resources.RheologyRule3);
				return string.Join(Environment.NewLine, problems);
			}
		}
	}
}
