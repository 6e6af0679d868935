/*
 * Defines two built-in reference fluids and fills in their stored properties in the database where
 * those values are empty. Ensure loads every fluid with its group and pairs each reference with
 * the single fluid whose trimmed name and group match, ignoring case. Each pair goes to Apply
 * through FluidTarget, which reads and writes the fluid entity and its first expansion factors
 * row. Apply only fills gaps and returns the changes as text. All edits are saved once in a
 * transaction if any occurred, and the change lines are traced. Any exception is traced and turned
 * into false.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace SimulatorModel
{
	public static class ReferenceFluids
	{
		// property names of factors A to G of a FluidExpansionFactors row
		public static readonly string[] PropertyFactors = new[] { "factor A", "factor B", "factor C", "factor D", "factor E", "factor F", "factor G" };
		/// <summary>
		/// Each factor array is listed in order A to G, matching PropertyFactors.
		/// </summary>
		public static readonly ReferenceFluid Saraline185V = new ReferenceFluid(
			"Saraline 185V", "Oil bases", 0.78, 2170.01844000, 0.058,
			new[] { 0.997756240831086, 0.000367453282826876, -7.97854897576785e-06, 4.62725239842448e-07, 4.58194184260678e-10, -2.43939347690922e-09, -6.57346293174451e-11 });
		public static readonly ReferenceFluid FreshWater = new ReferenceFluid(
			"Fresh water", "Water bases", 1.0, 4195.1736, 0.34,
			new[] { 1.00013654683814, -3.79265026707786e-05, -3.66331934644536e-06, 1.17051764441286e-06, 3.2411942290421e-11, 1.074359600084e-08, -4.64955393328242e-11 });

		/// <summary>
		/// True only when there are at least seven values, the first seven are all finite, and they
		/// are not all zero. Extra values are ignored, and seven zeros count as no factors.
		/// </summary>
		public static bool HasFactors(double[] aFactors)
		{
			return aFactors != null
				&& aFactors.Length >= PropertyFactors.Length
				&& aFactors.Take(PropertyFactors.Length).All(t => !double.IsNaN(t) && !double.IsInfinity(t))
				&& aFactors.Take(PropertyFactors.Length).Any(t => t != 0.0);
		}

		// zero, NaN and infinity count as empty
		public static bool IsEmpty(double aStored)
		{
			return aStored == 0.0 || double.IsNaN(aStored) || double.IsInfinity(aStored);
		}

		// invariant-culture round-trip format
		private static string Format(double aValue) { return aValue.ToString("R", CultureInfo.InvariantCulture); }

		/// <summary>
		/// Factors are replaced only when the target has no factor row, recorded as compressibility
		/// switched on plus each factor from none, or when its row fails HasFactors, with each old
		/// value recorded. Valid factors are never touched. Each scalar property is then checked on
		/// its own and overwritten only when IsEmpty, e.g. a specific gravity of 0 becomes 0.78 for
		/// Saraline 185V.
		/// </summary>
		public static ReferenceFluidChanges Apply(ReferenceFluid aReference, IReferenceFluidTarget aTarget)
		{
			var lChanges = new ReferenceFluidChanges();
			var lReference = aReference.Factors;
			var lCurrent = aTarget.GetFactors();
			// no FluidExpansionFactors row at all: the reference factors switch compressibility on
			if (lCurrent == null)
			{
				lChanges.Add(PropertyCompressibility, "off", "on");
				for (var i = 0; i < PropertyFactors.Length; i++)
					lChanges.Add(PropertyFactors[i], "(none)", Format(lReference[i]));
				aTarget.SetFactors(lReference);
			}
			else if (!HasFactors(lCurrent))
			{
				for (var i = 0; i < PropertyFactors.Length; i++)
					lChanges.Add(PropertyFactors[i],
						Format(i < lCurrent.Length ? lCurrent[i] : double.NaN),
						Format(lReference[i]));
				aTarget.SetFactors(lReference);
			}
			if (IsEmpty(aTarget.SpecificGravity))
			{
				lChanges.Add(PropertySpecificGravity, Format(aTarget.SpecificGravity), Format(aReference.SpecificGravity));
				aTarget.SpecificGravity = aReference.SpecificGravity;
			}
			if (IsEmpty(aTarget.SpecificHeatCapacity))
			{
				lChanges.Add(PropertySpecificHeatCapacity, Format(aTarget.SpecificHeatCapacity), Format(aReference.SpecificHeatCapacity));
				aTarget.SpecificHeatCapacity = aReference.SpecificHeatCapacity;
			}
			if (IsEmpty(aTarget.ThermalConductivity))
			{
				lChanges.Add(PropertyThermalConductivity, Format(aTarget.ThermalConductivity), Format(aReference.ThermalConductivity));
				aTarget.ThermalConductivity = aReference.ThermalConductivity;
			}
			return lChanges;
		}

		private static string Normalize(string aText) { return (aText ?? string.Empty).Trim(); }

		/// <summary>
		/// Both sides are trimmed, with null treated as empty, and compared ordinally ignoring
		/// case. Every match is returned so the caller can reject ambiguous names.
		/// </summary>
		public static List<T> Match<T>(ReferenceFluid aReference, IEnumerable<T> aFluids, Func<T, string> aName, Func<T, string> aGroupName)
		{
			return aFluids.Where(t => string.Equals(Normalize(aName(t)), Normalize(aReference.Name), StringComparison.OrdinalIgnoreCase)
				&& string.Equals(Normalize(aGroupName(t)), Normalize(aReference.GroupName), StringComparison.OrdinalIgnoreCase)).ToList();
		}

		public static bool Ensure(string aConnectionString)
		{
			return Ensure(() => new SimulatorContext(aConnectionString), WriteTrace);
		}

		public static bool Ensure(Func<SimulatorContext> aCreateContext, Action<string> aTrace)
		{
			// A null trace becomes a no-op, so the rest of the method never checks for it.
			Action<string> lTrace = aTrace ?? (t => { });
			try
			{
				using (var ctx = aCreateContext())
				{
					// The group is loaded eagerly so the match below can read its name. A fluid
					// without a group yields null, normalized to empty, which neither built-in
					// reference has.
					var lFluids = ctx.Set<Fluid>().Include("_FluidGroup").ToList();
					var lMatched = new List<KeyValuePair<ReferenceFluid, Fluid>>();
					foreach (var lReference in All)
					{
						var lMatches = Match(lReference, lFluids, t => t._Name, t => t._FluidGroup?._Name);
						// Zero or several matches skip that reference rather than guessing which
						// fluid to change.
						if (lMatches.Count == 0)
							lTrace(string.Format("{0}: not found, skipped.", lReference));
						else if (lMatches.Count > 1)
							lTrace(string.Format("{0}: {1} matches, skipped.", lReference, lMatches.Count));
						else
							lMatched.Add(new KeyValuePair<ReferenceFluid, Fluid>(lReference, lMatches[0]));
					}
					// With nothing matched, no entity is edited and false is returned.
					if (lMatched.Count == 0)
						return false;
					var lLines = new List<string>();
					var lChanged = false;
					foreach (var lPair in lMatched)
					{
						// FluidTarget edits entities tracked by this context, and nothing reaches
						// the database before SaveChanges below.
						var lChanges = Apply(lPair.Key, new FluidTarget(ctx, lPair.Value));
						if (lChanges.Any)
						{
							lChanged = true;
							lLines.AddRange(lChanges.Items.Select(t => string.Format("{0}: {1}.", lPair.Key, t)));
						}
						else
							lLines.Add(string.Format("{0}: {1}.", lPair.Key, lChanges));
					}
					// one save within a transaction
					if (lChanged)
						using (var lTransaction = ctx.Database.BeginTransaction())
						{
							// Explicit detection makes sure SaveChanges sees property edits on
							// tracked entities even when automatic change detection is switched
							// off.
							ctx.ChangeTracker.DetectChanges();
							ctx.SaveChanges();
							lTransaction.Commit();
						}
					// Lines are traced only after a save has succeeded, so a failure leaves just
					// the failure message.
					lLines.ForEach(lTrace);
					return lChanged;
				}
			}
			catch (Exception e)
			{
				// The trace call is guarded so that a failing trace cannot escape.
				// GetBaseException gives the message of the innermost error.
				try { lTrace("check failed, nothing changed: " + e.GetBaseException().Message); }
				catch { }
				return false;
			}
		}

		public const int FactorCount = 7;
		public const string TraceCategory = "ReferenceFluids";
		public const string PropertySpecificGravity = "specific gravity";
		public const string PropertySpecificHeatCapacity = "specific heat capacity";
		public const string PropertyThermalConductivity = "thermal conductivity";
		public const string PropertyCompressibility = "compressibility factors";

		/// <summary>
		/// A new array is built on each read, so callers cannot replace the shared entries.
		/// </summary>
		public static ReferenceFluid[] All { get { return new[] { Saraline185V, FreshWater }; } }

		private static void WriteTrace(string aMessage) { Trace.WriteLine(aMessage, TraceCategory); }

		private sealed class FluidTarget : IReferenceFluidTarget
		{
			private readonly SimulatorContext context;
			private readonly Fluid fluid;

			public FluidTarget(SimulatorContext aContext, Fluid aFluid) { context = aContext; fluid = aFluid; }
			public double SpecificGravity { get { return fluid._SpecificGravity; } set { fluid._SpecificGravity = value; } }
			public double SpecificHeatCapacity { get { return fluid._SpecificHeatCapacity; } set { fluid._SpecificHeatCapacity = value; } }
			public double ThermalConductivity { get { return fluid._ThermalConductivity; } set { fluid._ThermalConductivity = value; } }
			/// <summary>
			/// Only the first expansion factors row is read or written, and any further rows are
			/// left alone.
			/// </summary>
			private FluidExpansionFactors FirstRow { get { return fluid.ExpansionFactors.FirstOrDefault(); } }

			public double[] GetFactors()
			{
				var lRow = FirstRow;
				return lRow == null ? null : new[] { lRow._A, lRow._B, lRow._C, lRow._D, lRow._E, lRow._F, lRow._G };
			}
			public void SetFactors(double[] aFactors)
			{
				var lRow = FirstRow;
				// If there is no row yet, a new one owned by this fluid is added to the context so
				// that SaveChanges inserts it.
				if (lRow == null)
				{
					lRow = new FluidExpansionFactors { Owner = fluid };
					context.Set<FluidExpansionFactors>().Add(lRow);
				}
				lRow._A = aFactors[0]; lRow._B = aFactors[1]; lRow._C = aFactors[2]; lRow._D = aFactors[3];
				lRow._E = aFactors[4]; lRow._F = aFactors[5]; lRow._G = aFactors[6];
			}
		}
	}
}
