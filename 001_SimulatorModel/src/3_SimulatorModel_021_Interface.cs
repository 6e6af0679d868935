/*
 * Stores pipe and annulus values sampled at the same measured depths, reads either one at any
 * depth, and finds the largest change at any point between two profiles on an identical depth
 * grid. CouplingResult carries a converged flag, an iteration count and a residual, with a
 * fallback flag and elapsed milliseconds set afterwards by code in the same assembly.
 * FixedDensityMud reports a fixed weight and passes every other property through to the wrapped
 * mud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalcLibrary.PVT;

namespace SimulatorModel
{
	public class CirculatingDensityProfile
	{
		/// <summary>
		/// The arrays are kept as given, not copied, and are read by index in parallel, so they
		/// need equal lengths with MD ascending for the interpolation to hold.
		/// </summary>
		public CirculatingDensityProfile(double[] aMD, double[] aPipe, double[] aAnnulus)
		{
			MD = aMD; Pipe = aPipe; Annulus = aAnnulus;
		}
		public double[] MD { get; private set; }
		public double[] Pipe { get; private set; }
		public double[] Annulus { get; private set; }

		public double PipeAt(double aMD) { return At(Pipe, aMD); }
		public double AnnulusAt(double aMD) { return At(Annulus, aMD); }
		/// <summary>
		/// An exact depth match returns the stored value. Otherwise the indices 0..n-1 feed
		/// GetIntermediate with boundary values on, so depths before the first MD or past the last
		/// return the end values and anything between is linearly interpolated, e.g. MD {0, 1000},
		/// Pipe {1.2, 1.4} at 500 gives 1.3.
		/// </summary>
		private double At(double[] aValues, double aMD)
		{
			int i = System.Array.IndexOf(MD, aMD);
			if (i >= 0) return aValues[i];
			var idx = new List<int>();
			for (var j = 0; j < MD.Length; j++) idx.Add(j);
			return idx.GetIntermediate(x => MD[x], x => aValues[x], aMD, true);
		}

		public static double MaxDifference(CirculatingDensityProfile aFrom, CirculatingDensityProfile aTo)
		{
			// Positive infinity marks profiles that cannot be compared: a null, a different point
			// count, any differing depth, or a NaN or infinite difference. Otherwise the result is
			// the largest absolute change over both arrays, e.g. a pipe change of 0.02 and an
			// annulus change of 0.05 at one depth give 0.05.
			if (aFrom == null || aTo == null || aFrom.MD.Length != aTo.MD.Length) return double.PositiveInfinity;
			var lDiff = 0.0;
			for (var i = 0; i < aFrom.MD.Length; i++)
			{
				if (aFrom.MD[i] != aTo.MD[i]) return double.PositiveInfinity; // grids differ somewhere
				var d = Math.Max(Math.Abs(aFrom.Pipe[i] - aTo.Pipe[i]), Math.Abs(aFrom.Annulus[i] - aTo.Annulus[i]));
				if (double.IsNaN(d) || double.IsInfinity(d)) return double.PositiveInfinity;
				lDiff = Math.Max(lDiff, d);
			}
			return lDiff;
		}
	}

	public class CouplingResult
	{
		public CouplingResult(bool aConverged, int aIterations, double aResidual)
		{
			Converged = aConverged; Iterations = aIterations; Residual = aResidual;
		}
		public bool Converged { get; private set; }
		public int Iterations { get; private set; }
		public double Residual { get; private set; }
		public bool FellBack { get; internal set; }
		public long Milliseconds { get; internal set; }
	}

	// A mud whose density is fixed at a given value; all other properties come from
	// the wrapped mud.
	public class FixedDensityMud : IMudData
	{
		private readonly IMudData inner;
		private readonly double density;
		public FixedDensityMud(IMudData aInner, double aDensity) { inner = aInner; density = aDensity; }
		public double MudWeigth { get { return density; } }
		public double Temperature { get { return inner.Temperature; } }
		public double Pressure { get { return inner.Pressure; } }
		public double OilVolumeFraction { get { return inner.OilVolumeFraction; } }
		public double OilDensity { get { return inner.OilDensity; } }
		public IFactors OilFactors { get { return inner.OilFactors; } }
		public double BrineVolumeFraction { get { return inner.BrineVolumeFraction; } }
		public double BrineDensity { get { return inner.BrineDensity; } }
		public IFactors BrineFactors { get { return inner.BrineFactors; } }
		public double SolidsInitialDensity { get { return inner.SolidsInitialDensity; } }
		public double ThermalExpansion { get { return inner.ThermalExpansion; } }
		public double PressureCompressibility { get { return inner.PressureCompressibility; } }
	}
}
