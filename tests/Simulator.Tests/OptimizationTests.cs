/*
 * Runs the ECD, bit-jets and interval drilling-map optimizations on a fresh sample project per
 * case, each in its own context. Optimizations are built with BuildSet and then solved with
 * FindOptimal or FindOptimalFlowRate; the map uses Build. Rejected inputs are checked by comparing
 * the exception message with the matching resource string.
 */
using System;
using System.Linq;
using CalcLibrary;
using Simulator.Example;
using SimulatorModel;
using SimulatorModel.Properties;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>The optimizations run on the sample project as the program adds and runs them (stored units: m, kg/m³, kPa, m³/min, m/h).</summary>
	[Collection(nameof(Store))]
	public class OptimizationTests
	{
		/// <summary>The sample project with an optimization of the open-hole interval.</summary>
		static T Add<T>(SimulatorContext aContext, string aName, double aBottomHoleMD = 3000) where T : CustomOptimization
		{
			// Builds the sample project and adds the optimization for its last drilled interval,
			// the open hole.
			return SampleProject.AddCalculation<T>(SampleProject.Build(aContext, aName), aName, aBottomHoleMD);
		}

		static ECDOptimization AddEcd(SimulatorContext aContext, string aName, double aFlowStep)
		{
			var ecd = Add<ECDOptimization>(aContext, aName);
			ecd.RPM = 100;
			// ROP is fixed at 10, 20, 30 m/h. With a 0.5 step, flow rate takes 1, 1.5, 2, 2.5
			// m³/min: 4 × 3 = 12 pairs.
			ecd.FlowRate._From = 1; ecd.FlowRate._To = 2.5; ecd.FlowRate._Step = aFlowStep;
			ecd.Rop._From = 10; ecd.Rop._To = 30; ecd.Rop._Step = 10;
			return ecd;
		}

		[Fact]
		public void EcdOptimumIsTheFastestPairWithEcdInTheWindows()
		{
			using (var context = new SimulatorContext())
			{
				var ecd = AddEcd(context, "ECD optimization", 0.5);
				ecd.BuildSet(null, null);
				ecd.FindOptimal();

				Assert.Equal(12, ecd.DataSet.Count);
				var result = ecd.Results;
				Assert.Null(result._ModeError);
				// The optimum is the highest ROP among pairs the validator accepts.
				Assert.Equal(ecd.DataSet.Where(t => FRvsROPValidator.Validator.IsValid(ecd, t)).Max(t => t._ROP), result._ROP);
				Assert.InRange(result._ROP, 10, 30);
				Assert.InRange(result._FlowRate, 1, 2.5);
				Assert.InRange(result._ECDAtBottom.Value, ecd.OWatBottom._Min, ecd.OWatBottom._Max);
				Assert.True(result._ECDAtBottom > 1200);
				// The shoe of the 9 5/8" casing at 1000 m gives a shoe ECD inside its own window.
				Assert.InRange(result._ECDAtShoe.Value, ecd.OWatShoe._Min, ecd.OWatShoe._Max);

				// A cased interval listed after the optimized one, which has no casing, leaves the shoe where it is.
				double shoeMin = ecd.OWatShoe._Min;
				// The new interval is appended after the open hole and gets a casing shoe at 2500
				// m.
				var later = ecd.Owner.DrilledIntervals.Add(true);
				later._Wellbore = ecd.Interval.Wellbore;
				later.CasingInstalled = true;
				later.CasingString.Sections.Add(true)._Length = 2500;
				later.CasingString._ShoeMD = 2500;
				Assert.Equal(shoeMin, ecd.OWatShoe._Min);
			}
		}

		[Fact]
		public void BitJetsNozzlesSpendThePressureLeftForTheBit()
		{
			using (var context = new SimulatorContext())
			{
				var jets = Add<BitJetsOptimization>(context, "Bit jets optimization");
				jets.ROP = 20;
				jets.RPM = 100;
				jets.VariableNozzlesCount = 3;
				jets.BuildSet(null, null);
				// JIF selects the flow rate whose row has the largest jet impact force.
				jets.FindOptimalFlowRate(OptimizationWay.JIF);

				var result = jets.Results;
				var best = jets.DataByFlowRate.OrderByDescending(t => t.HydraulicsSummary._JetImpactForce).First();
				Assert.Equal(best._FlowRate, result._FlowRate);
				Assert.InRange(result._FlowRate, 0.1, jets.FlowRateRange._To);
				Assert.Equal(3, result.Nozzles.Sum(t => t._Quantity));
				// Total flow area is the sum of nozzle disk areas times their counts. The bit gets
				// whatever the standpipe limit leaves after all other losses; its loss must be
				// within ±5 % of that.
				double tfa = result.Nozzles.Sum(t => Area.Disk(t._Size) * t._Quantity);
				double target = jets.Owner.Rig._MaxStandPipePressure - result.HydraulicsSummary._PressureLossExceptOfBit;
				Assert.True(target > 0);
				Assert.InRange(CalcLibrary.Hydraulic.Calculator.Bit.PressureLoss(tfa, result._FlowRate, 1200), target * 0.95, target * 1.05);
			}
		}

		[Fact]
		public void DrillingMapGivesRowsFromTheIntervalTopToItsBottom()
		{
			using (var context = new SimulatorContext())
			{
				// A bottom-hole MD of 1000 m. The interval top is 1000 m, the casing shoe, and
				// rows still run to the 3000 m hole bottom.
				var map = Add<IntervalDrillingMap>(context, "Interval drilling map", 1000);
				foreach (var value in new[] { (VPType.MudWeight, 1200d), (VPType.ROP, 20d), (VPType.FlowRate, 2d), (VPType.RPM, 100d) })
					map.InputMatrix.Single(t => t.Parameter == value.Item1)._Value1 = value.Item2;
				map.Build(null, null);

				Assert.Equal(1000, map.Interval._TopMD);
				var results = map.Results.ToList();
				Assert.All(results, t => Assert.IsType<SuccessfulCalc>(t));
				// Hole depths span 1000 to 3000 m, include 2000, and none repeats.
				Assert.Equal(1000, results.Min(t => t._HoleDepth));
				Assert.Equal(3000, results.Max(t => t._HoleDepth));
				Assert.Contains(results, t => t._HoleDepth == 2000);
				Assert.Equal(results.Count, results.Select(t => t._HoleDepth).Distinct().Count());
				foreach (SuccessfulCalc result in results)
					Assert.InRange(result._ECDatBottom, result.PoreFractureEqDensity._Min, result.PoreFractureEqDensity._Max);
				Assert.Equal(0, map.DataVsHoleDepth.Min(t => t._MD));
				Assert.Equal(3000, map.DataVsHoleDepth.Max(t => t._MD));
				// Two tripping rows are expected for each depth row.
				Assert.Equal(2 * map.DataVsHoleDepth.Count, map.TrippingDataVsBitDepth.Count);
				Assert.NotEmpty(map.ProfileAtFinalDepth);

				// A delegate returning true cuts the build short and clears both tables.
				map.Build(null, () => true);
				Assert.Empty(map.DataVsHoleDepth);
				Assert.Empty(map.TrippingDataVsBitDepth);
			}
		}

		[Fact]
		public void EcdOptimizationRefusesAZeroStepAndAWindowNoPairMeets()
		{
			using (var context = new SimulatorContext())
			{
				var ecd = AddEcd(context, "ECD optimization rules", 0);
				// A zero flow-rate step is refused by BuildSet before any row is made.
				Assert.Equal(Resources.StepByFlowRateGThZero, Assert.Throws<ApplicationException>(() => ecd.BuildSet(null, null)).Message);

				// Single-valued ranges give exactly one pair: 2 m³/min at 20 m/h.
				ecd.FlowRate._From = 2; ecd.FlowRate._To = 2; ecd.FlowRate._Step = 1;
				ecd.Rop._From = 20; ecd.Rop._To = 20;
				ecd.BuildSet(null, null);
				Assert.Single(ecd.DataSet);
				// A margin of 300 kg/m³, set on the built data set, lifts the bottom window above the ECD of 1200 kg/m³ mud.
				ecd.ECDSafetyMargin = 300;
				Assert.Equal(Resources.PairROPFlowRateWithECDNotFound, Assert.Throws<ApplicationException>(() => ecd.FindOptimal()).Message);
			}
		}

		[Fact]
		public void BitJetsOptimizationNeedsTheRigPressureLimit()
		{
			using (var context = new SimulatorContext())
			{
				var jets = Add<BitJetsOptimization>(context, "Bit jets without a limit");
				// With no standpipe limit, BuildSet and FindOptimalFlowRate both throw.
				jets.Owner.Rig.MaxStandPipePressure = 0;
				Assert.Equal(Resources.MaxStandpipePressureMustBeGreaterThanZero, Assert.Throws<ApplicationException>(() => jets.BuildSet(null, null)).Message);
				Assert.Throws<ApplicationException>(() => jets.FindOptimalFlowRate(OptimizationWay.JIF));
			}
		}
	}
}
