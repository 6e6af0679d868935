/*
 * Checks the mode tests and the tripping and displacement optimizations derived from
 * CustomOptimization. Each case opens its own SimulatorContext, builds a fresh sample project,
 * sets inputs and reads the results. Mode tests are read through their Calculator right after
 * their properties are set, with no separate run call. Optimizations are driven by BuildSet and
 * then BuildModes. The Store collection keeps these cases from running in parallel with others in
 * that collection.
 */
using System;
using System.Linq;
using Simulator.Example;
using SimulatorModel;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>
	/// The optimizations and mode tests that derive from CustomOptimization, each added to the sample
	/// project as the program adds it and run through its own calculation, in stored units.
	/// </summary>
	[Collection(nameof(Store))]
	public class OperationOptimizationTests
	{
		/// <summary>
		/// The project is named after the calculation so each case's data stays apart; bottom-hole
		/// MD keeps its default of 3000 m.
		/// </summary>
		static T Add<T>(SimulatorContext aContext, string aName, out Project aProject) where T : CustomOptimization
		{
			aProject = SampleProject.Build(aContext, aName);
			return SampleProject.AddCalculation<T>(aProject, aName);
		}

		/// <summary>A circulating run: rows from surface to the hole bottom, ECD above the mud weight and inside the window at the shoe.</summary>
		static void AssertCirculating(SimulationProcess aCalculator)
		{
			// The last row must reach 3000 m, the bottom Build gives the wellbore.
			Assert.Equal(3000, aCalculator.DataByDepth.Last()._MD, 3);
			Assert.True(aCalculator.DataByDepth.All(t => t.InsideAnnulas._ECD > 0));
			Assert.True(aCalculator.DensitiesAtBottom._ECD > 1200);
			// Stored pressures are in kPa, so this means more than 10000 kPa at the standpipe.
			Assert.True(aCalculator.HydraulicsSummary._StandPipePressure > 10000);
			// InRange is inclusive: pore ≤ ECD ≤ fracture at the 1000 m casing shoe.
			Assert.InRange(aCalculator.DensitiesAtShoe._ECD.Value, aCalculator.DensitiesAtShoe._PoreEqDensity.Value, aCalculator.DensitiesAtShoe._FractureEqDensity.Value);
		}

		[Fact]
		public void CirculationModeTestCirculatesAtItsFlowRateFromTheBitDepth()
		{
			using (var context = new SimulatorContext())
			{
				var test = Add<CirculationModeTest>(context, "Circulation mode test", out _);
				test.BitDepth = 2900;
				test.FlowRate = 2;
				test.RPM = 100;
				AssertCirculating(test.Calculator);
				// The first row flagged as bit position must be at the 2900 m bit depth set above,
				// not at hole bottom.
				Assert.Equal(2900, test.Calculator.DataByDepth.First(t => t.BitPosition)._MD, 3);
			}
		}

		[Fact]
		public void DrillingModeTestDrillsWithCuttingsInTheAnnulus()
		{
			using (var context = new SimulatorContext())
			{
				var test = Add<DrillingModeTest>(context, "Drilling mode test", out _);
				test.FlowRate = 2;
				test.ROP = 20;
				test.RPM = 100;
				AssertCirculating(test.Calculator);
				// At a 20 m/h ROP, cuttings must appear in suspension.
				Assert.True(test.Calculator.HoleCleaning._SuspendedCuttings > 0);
			}
		}

		[Fact]
		public void DisplacementModeTestPumpsItsFluidsAtItsFlowRate()
		{
			using (var context = new SimulatorContext())
			{
				var test = Add<DisplacementModeTest>(context, "Displacement mode test", out var project);
				var fluid = test.FluidsToBePumped.Add(true);
				fluid.Fluid = project.MudInHole.Single();
				fluid.Volume = 20;
				test.PumpedVolume = 10;
				test.FlowRate = 2;
				AssertCirculating(test.Calculator);
				// The cast assumes the calculator holds exactly one operation, a displacement, and
				// that it receives the 10 m³ pumped volume.
				Assert.Equal(10, ((OptDisplacement)test.Calculator.Operations.Single())._PumpedVolume);
			}
		}

		[Fact]
		public void TrippingModeTestSwabsWhenPulling()
		{
			using (var context = new SimulatorContext())
			{
				var test = Add<TrippingModeTest>(context, "Tripping mode test", out _);
				test.BitDepth = 2900;
				test.RunningVelocity = 30;
				test.Direction = TrippingDirection.Pulling;
				var bottom = test.Calculator.DensitiesAtBottom;
				// Pulling at 30 must swab the bottom ECD at least 1 kg/m³ below the static density
				// while keeping it at or above pore density.
				Assert.InRange(bottom._ECD.Value, bottom._PoreEqDensity.Value, bottom._ESD.Value - 1);
				Assert.True(test.Calculator.DensitiesAtShoe._ECD < test.Calculator.DensitiesAtShoe._ESD);

				// Changed after results were read; the new column end must still reach the
				// tripping operation.
				test.ColumnEnd = ColumnEndType.OpenEnd;
				Assert.Equal(ColumnEndType.OpenEnd, ((OptTripping)test.Calculator.Operations.Single())._ColumnEnd);
			}
		}

		[Fact]
		public void TrippingOptimizationFindsSpeedsThatKeepSwabInTheWindow()
		{
			using (var context = new SimulatorContext())
			{
				var optimization = Add<TrippingOptimization>(context, "Tripping optimization", out _);
				// From 2900 up to 2000 in 100 m steps gives ten bit depths, both ends included.
				optimization.BitDepth.From = 2900;
				optimization.BitDepth.To = 2000;
				optimization.BitDepth.Step = 100;
				optimization.MaximumVelocity = 150;
				optimization.ECDSafetyMargin = 60;
				optimization.NumberOfModes = 2;
				// The delegate returns false, so the build runs to the end. In the drilling map
				// case, one returning true leaves the results empty.
				optimization.BuildSet(null, () => false);
				optimization.BuildModes(null, () => false);

				// Direction is never set here; the case checks the value held for a range run from
				// 2900 up to 2000.
				Assert.Equal(TrippingDirection.Pulling, optimization.Direction);
				Assert.Equal(10, optimization.DataByDepth.Count);
				Assert.Contains(optimization.DataByDepth, t => t._RunningSpeed < 150);
				Assert.All(optimization.DataByDepth, t =>
				{
					// Each row's mode speed lies between 1 and that depth's allowed running speed.
					Assert.InRange(t._ModeRunningSpeed, 1, t._RunningSpeed);
					Assert.InRange(t._ECDAtBottom.Value, optimization.OWatBottom._Min, optimization.OWatBottom._Max);
					Assert.InRange(t._ECDAtShoe.Value, optimization.OWatShoe._Min, optimization.OWatShoe._Max);
				});
				Assert.Equal(2, optimization.Modes.Count);
				// Modes run in order from the range top at 2000 m to its bottom at 2900 m.
				Assert.Equal(2000, optimization.Modes.First()._Top);
				Assert.Equal(2900, optimization.Modes.Last()._Bottom);
				// The stages' time is the duration variant with that many stages, counted from the range top.
				var stages = TimeSpan.FromTicks(optimization.Durations.Single(t => t._StagesCount == 2)._Duration).TotalSeconds;
				// Two seconds of slack either way.
				Assert.InRange(optimization.EstimatedDuration.TotalSeconds, stages - 2, stages + 2);
			}
		}

		[Fact]
		public void DisplacementOptimizationFindsFlowRatesUnderTheStandpipeLimit()
		{
			using (var context = new SimulatorContext())
			{
				var optimization = Add<DisplacementOptimization>(context, "Displacement optimization", out var project);
				var fluid = optimization.FluidsToBePumped.Add(true);
				fluid.Fluid = project.MudInHole.Single();
				fluid.Volume = 20;
				optimization.VolumeIncrement = 2;
				optimization.NumberOfModes = 2;
				optimization.BuildSet(null, () => false);
				optimization.BuildModes(null, () => false);

				// 20 m³ in 2 m³ increments gives rows at 0, 2, …, 20: eleven in all.
				Assert.Equal(11, optimization.DataVsPumpedVolume.Count);
				Assert.All(optimization.DataVsPumpedVolume, t =>
				{
					// The upper bound of 3 and the 35000 kPa ceiling match the rig's pump and
					// standpipe limits set in Build.
					Assert.InRange(t._FlowRate, 1, 3);
					Assert.Equal(MaxCriterion.SPPressure, t._MaxFRCriterion);
					Assert.InRange(t._ModeFlowRate, 1, t._FlowRate);
					Assert.InRange(t._StandpipePressure, 10000, 35000);
					Assert.InRange(t._ECDAtShoe.Value, optimization.OWatShoe._Min, optimization.OWatShoe._Max);
				});
				// The first mode starts at zero volume, and the modes together pump exactly the 20
				// m³ of fluid.
				Assert.Equal(0, optimization.Modes.First()._TurnOnAfter);
				Assert.Equal(20, optimization.Modes.Sum(t => t._VolumeToBePumped), 6);
				var stages = TimeSpan.FromTicks(optimization.Durations.Single(t => t._StagesCount == optimization.Modes.Count)._Duration).TotalSeconds;
				Assert.InRange(optimization.EstimatedDuration.TotalSeconds, stages - 2, stages + 2);
			}
		}

		[Fact]
		public void TrippingOptimizationRejectsAStepThatSplitsTheRangeIntoFewerThanTenIntervals()
		{
			using (var context = new SimulatorContext())
			{
				var optimization = Add<TrippingOptimization>(context, "Tripping step", out _);
				optimization.BitDepth.From = 2900;
				optimization.BitDepth.To = 2000;
				// A 300 m step gives only four depths (2900, 2600, 2300, 2000). BuildSet throws
				// and must leave no rows behind.
				optimization.BitDepth.Step = 300;
				optimization.MaximumVelocity = 30;
				var error = Assert.Throws<ApplicationException>(() => optimization.BuildSet(null, () => false));
				Assert.Equal(SimulatorModel.Properties.Resources.ValueOfStepMustSplitIntervalMoreThan10, error.Message);
				Assert.Empty(optimization.DataByDepth);
			}
		}

		[Fact]
		public void DisplacementModeTestPumpsNoMoreThanItsFluids()
		{
			using (var context = new SimulatorContext())
			{
				var test = Add<DisplacementModeTest>(context, "Displacement volume", out var project);
				var fluid = test.FluidsToBePumped.Add(true);
				fluid.Fluid = project.MudInHole.Single();
				fluid.Volume = 20;
				test.FlowRate = 2;
				test.PumpedVolume = 30;
				// Asking for 30 m³ with only 20 m³ of fluid caps the operation at 20. The
				// validator returns a non-null result for 30.
				Assert.Equal(20, ((OptDisplacement)test.Calculator.Operations.Single())._PumpedVolume);
				Assert.NotNull(DisplacementModeTest.PumpedVolumeValidation(30, new System.ComponentModel.DataAnnotations.ValidationContext(test)));
			}
		}
	}
}
