/*
 * ReferenceFluid is an immutable set of default fluid properties whose seven factors are copied on
 * the way in and on the way out. ReferenceFluidChange and ReferenceFluidChanges record, as text,
 * which property was set and its old and new values, and only code in this assembly can add
 * entries. DatabaseConnectCheck runs a migration at most once per key for the life of the
 * instance, and runs the reference fluid check on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorModel
{
	// Default properties of a reference mud with its expansion factors A to G.
	public sealed class ReferenceFluid
	{
		private readonly double[] factors;

		public ReferenceFluid(string aName, string aGroupName,
			double aSpecificGravity, double aSpecificHeatCapacity,
			double aThermalConductivity, double[] aFactors)
		{
			if (aFactors == null || aFactors.Length != 7)
				throw new ArgumentException("Factors A to G are required.", "aFactors");
			Name = aName;
			GroupName = aGroupName;
			SpecificGravity = aSpecificGravity;
			SpecificHeatCapacity = aSpecificHeatCapacity;
			ThermalConductivity = aThermalConductivity;
			// The array is cloned so that later edits by the caller cannot change this fluid.
			factors = (double[]) aFactors.Clone();
		}

		public string Name { get; }
		public string GroupName { get; }
		public double SpecificGravity { get; }
		public double SpecificHeatCapacity { get; }
		public double ThermalConductivity { get; }
		/// <summary>
		/// Each read returns a fresh copy, so writing into the result leaves the stored factors
		/// unchanged.
		/// </summary>
		public double[] Factors { get { return (double[]) factors.Clone(); } }

		public override string ToString() { return string.Format("{0} ({1})", Name, GroupName); }
	}

	// What a reference fluid changed in a target: property, previous value and new value as text.
	public sealed class ReferenceFluidChange
	{
		public ReferenceFluidChange(string aProperty, string aOld, string aNew)
		{
			Property = aProperty; Old = aOld; New = aNew;
		}
		public string Property { get; }
		public string Old { get; }
		public string New { get; }
		public override string ToString() { return string.Format("{0} {1} -> {2}", Property, Old, New); }
	}

	public sealed class ReferenceFluidChanges
	{
		private readonly List<ReferenceFluidChange> items = new List<ReferenceFluidChange>();
		public IList<ReferenceFluidChange> Items { get { return items.AsReadOnly(); } }
		public bool Any { get { return items.Count > 0; } }
		/// <summary>
		/// Exact, case-sensitive comparison of the property text.
		/// </summary>
		public bool Contains(string aProperty) { return items.Any(t => t.Property == aProperty); }
		internal void Add(string aProperty, string aOld, string aNew) { items.Add(new ReferenceFluidChange(aProperty, aOld, aNew)); }
		/// <summary>
		/// Without entries the text says nothing was empty. With entries it lists each one as
		/// property, old and new value, e.g. set specific gravity 0 -&gt; 0.78.
		/// </summary>
		public override string ToString() { return Any ? "set " + string.Join(", ", items) : "nothing empty, left as it is"; }
	}

	// Runs the migration once per key, then the reference fluid check.
	public sealed class DatabaseConnectCheck
	{
		private readonly Action<string> migrate;
		private readonly Func<string, bool> ensureReferenceFluids;
		private readonly System.Collections.Generic.HashSet<string> migrated = new System.Collections.Generic.HashSet<string>();

		public DatabaseConnectCheck(Action<string> aMigrate, Func<string, bool> aEnsureReferenceFluids)
		{
			if (aMigrate == null) throw new ArgumentNullException("aMigrate");
			if (aEnsureReferenceFluids == null) throw new ArgumentNullException("aEnsureReferenceFluids");
			migrate = aMigrate;
			ensureReferenceFluids = aEnsureReferenceFluids;
		}

		public bool Run(string aConnectionString, string aKey)
		{
			// The key is recorded only after migrate returns, so if migrate throws, the same key
			// is migrated again on the next call.
			if (!migrated.Contains(aKey))
			{
				migrate(aConnectionString);
				migrated.Add(aKey);
			}
			return ensureReferenceFluids(aConnectionString);
		}
	}
}
