/*
 * Runs the simulator model end to end against a freshly seeded store and prints each result to the
 * console. Main keeps one SimulatorContext open and hands the project it builds through Rheology,
 * Check, Simulate and Optimize in turn. Each of these adds fluid tests, simulations or
 * calculations to that shared project. SaveChanges then stores the project, and Reopen reads it
 * back in a second context. Reopen depends on this order: it looks up by name what the earlier
 * steps saved.
 */
using System;
using System.Linq;
using SimulatorModel;
using SimulatorModel.Migrations;

namespace Simulator.Example
{
	/// <summary>
	/// The start of the model's jobs: opens the seeded store, builds a small project and prints what
	/// each job computes, in stored units (m, mm, kg/m³, kPa, m³/min).
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Every console line is written in stored units, so the numbers do not depend on any
		/// current unit system.
		/// </summary>
		static void Main()
		{
			Effort.Provider.EffortProviderConfiguration.RegisterProvider();
			using (var context = new SimulatorContext())
			{
				// The store is seeded before anything reads it, and the unit system and fluid
				// counts printed next come from that seed.
				new Configuration().CreateAndSeed(context);
				Console.WriteLine($"Store: {context._UnitSystems.Count()} unit systems, {context._Fluids.Count()} fluids");

				var project = SampleProject.Build(context, "Example");
				// Single() throws unless the sample project has exactly one drill string.
				Console.WriteLine($"Project {project.Name}: {project.DrilledIntervals.Count} intervals, {project.DrillStrings.Single().Sections.Count} string sections");

				// MudInHole.Single() requires exactly one mud in the hole. Check, Simulate and
				// Optimize then add to the same project, so their order decides what is saved.
				Rheology(project.MudInHole.Single());
				Check(project);
				Simulate(project);
				Optimize(project);
				// Runs once, after every step has added to the project, so the later Reopen finds
				// the simulations and calculations made above.
				context.SaveChanges();
			}
			// Called after the first context is disposed, so the project is read through a new
			// context.
			Reopen("Example");
		}

		/// <summary>Opens the saved project again in a new context, with its stepped simulation and its calculations.</summary>
		static void Reopen(string aName)
		{
			using (var context = new SimulatorContext())
			{
				// Each Single call throws unless exactly one item matches: the project by name,
				// one simulation named "Drilling" and one CirculationModeTest.
				var project = context.Set<Project>().Single(t => t._Name == aName);
				var simulation = project.SimulationResults.Single(t => t.Name == "Drilling");
				var circulation = project.EngineeringCalculations.OfType<CirculationModeTest>().Single();
				// The bit depth is the _MD of the first DataByDepth row flagged as the bit
				// position.
				Console.WriteLine($"Saved and opened again: project {project.Name} with {project.Wellbores.Count} wellbore, {project.SimulationResults.Count} simulations"
					+ $" ({simulation.Name}: {simulation.Operations.Count} operation, bit at {simulation.DataByDepth.First(t => t.BitPosition)._MD:F0} m)"
					+ $" and {project.EngineeringCalculations.Count} calculations (circulation test: ECD {circulation.Calculator.DensitiesAtBottom._ECD:F1} at bottom)");
			}
		}

		/// <summary>The mode tests and the optimizations, each on the open-hole interval.</summary>
		static void Optimize(Project aProject)
		{
			// Bit at 2900 m, 2 m³/min and 100 rpm. PrintMode reads the calculator right after
			// these inputs are set.
			var circulation = SampleProject.AddCalculation<CirculationModeTest>(aProject, "Circulation");
			circulation.BitDepth = 2900;
			circulation.FlowRate = 2;
			circulation.RPM = 100;
			PrintMode("Circulation mode test, bit at 2900 m, 2 m³/min", circulation.Calculator);
			var drilling = SampleProject.AddCalculation<DrillingModeTest>(aProject, "Drilling");
			drilling.FlowRate = 2;
			drilling.ROP = 20;
			drilling.RPM = 100;
			PrintMode("Drilling mode test, 20 m/h, 2 m³/min", drilling.Calculator);
			Console.WriteLine($"  suspended cuttings {drilling.Calculator.HoleCleaning._SuspendedCuttings:F2} %");
			var displacement = SampleProject.AddCalculation<DisplacementModeTest>(aProject, "Displacement");
			// Add(true) returns the new entry. The mud is queued at 20 m³, and the test is read
			// with 10 m³ of it pumped.
			var pumped = displacement.FluidsToBePumped.Add(true);
			pumped.Fluid = aProject.MudInHole.Single();
			pumped.Volume = 20;
			displacement.PumpedVolume = 10;
			displacement.FlowRate = 2;
			PrintMode("Displacement mode test, 10 of 20 m³ pumped at 2 m³/min", displacement.Calculator);
			var tripping = SampleProject.AddCalculation<TrippingModeTest>(aProject, "Tripping");
			tripping.BitDepth = 2900;
			tripping.RunningVelocity = 30;
			tripping.Direction = TrippingDirection.Pulling;
			PrintMode("Tripping mode test, pulling at 30 m/min from 2900 m", tripping.Calculator);

			var ecd = SampleProject.AddCalculation<ECDOptimization>(aProject, "ECD");
			ecd.RPM = 100;
			// The flow rate runs from 1 to 2.5 m³/min in steps of 0.5, and the ROP from 10 to 30
			// m/h in steps of 10. BuildSet runs before FindOptimal, and Results is read only after
			// both.
			ecd.FlowRate._From = 1; ecd.FlowRate._To = 2.5; ecd.FlowRate._Step = 0.5;
			ecd.Rop._From = 10; ecd.Rop._To = 30; ecd.Rop._Step = 10;
			ecd.BuildSet(null, null);
			ecd.FindOptimal();
			Console.WriteLine($"ECD optimization over {ecd.DataSet.Count} pairs of ROP and flow rate: ROP {ecd.Results._ROP} m/h at {ecd.Results._FlowRate} m³/min, ECD {ecd.Results._ECDAtBottom:F1} at bottom, {ecd.Results._ECDAtShoe:F1} at the shoe");

			var jets = SampleProject.AddCalculation<BitJetsOptimization>(aProject, "Bit jets");
			jets.ROP = 20;
			jets.RPM = 100;
			jets.VariableNozzlesCount = 3;
			jets.BuildSet(null, null);
			// JIF selects the largest jet impact force, as the printed text states. The same ROP
			// and RPM apply over the whole set.
			jets.FindOptimalFlowRate(OptimizationWay.JIF);
			Console.WriteLine($"Bit jets optimization for the largest jet impact force: {jets.Results._FlowRate:F2} m³/min through "
				+ string.Join(" + ", jets.Results.Nozzles.Select(t => $"{t._Quantity} × {t._Size:F2} mm")) + $", bit loss {jets.Results.HydraulicsSummary._BitPressureLoss:F0} kPa");

			var map = SampleProject.AddCalculation<IntervalDrillingMap>(aProject, "Drilling map", 1000);
			// Each tuple sets _Value1 of one input row. Single requires each parameter to appear
			// exactly once in InputMatrix.
			foreach (var value in new[] { (VPType.MudWeight, 1200d), (VPType.ROP, 20d), (VPType.FlowRate, 2d), (VPType.RPM, 100d) })
				map.InputMatrix.Single(t => t.Parameter == value.Item1)._Value1 = value.Item2;
			map.Build(null, null);
			// Only SuccessfulCalc results are printed; results of any other type are skipped.
			Console.WriteLine("Interval drilling map, ECD at bottom by hole depth: "
				+ string.Join(", ", map.Results.OfType<SuccessfulCalc>().Select(t => $"{t._HoleDepth:F0} m {t._ECDatBottom:F1}")));

			var trip = SampleProject.AddCalculation<TrippingOptimization>(aProject, "Tripping speeds");
			// From (2900) is deeper than To (2000), which matches pulling out of the hole in 100 m
			// steps.
			trip.BitDepth.From = 2900; trip.BitDepth.To = 2000; trip.BitDepth.Step = 100;
			trip.MaximumVelocity = 150;
			trip.ECDSafetyMargin = 60;
			trip.NumberOfModes = 2;
			// BuildSet fills DataByDepth before BuildModes runs. Both calls receive the same
			// delegate that always returns false.
			trip.BuildSet(null, () => false);
			trip.BuildModes(null, () => false);
			// Min and Max throw if DataByDepth is empty.
			Console.WriteLine($"Tripping optimization, pulling from 2900 to 2000 m: speed {trip.DataByDepth.Min(t => t._RunningSpeed):F1} to {trip.DataByDepth.Max(t => t._RunningSpeed):F1} m/min, {trip.Modes.Count} modes, estimated {trip.EstimatedDuration}");

			var pumping = SampleProject.AddCalculation<DisplacementOptimization>(aProject, "Displacement rates");
			var fluid = pumping.FluidsToBePumped.Add(true);
			fluid.Fluid = aProject.MudInHole.Single();
			fluid.Volume = 20;
			// The 20 m³ is pumped in 2 m³ increments, which gives the points of
			// DataVsPumpedVolume.
			pumping.VolumeIncrement = 2;
			pumping.NumberOfModes = 2;
			pumping.BuildSet(null, () => false);
			pumping.BuildModes(null, () => false);
			Console.WriteLine($"Displacement optimization of 20 m³: flow rate {pumping.DataVsPumpedVolume.Min(t => t._FlowRate):F3} to {pumping.DataVsPumpedVolume.Max(t => t._FlowRate):F3} m³/min, {pumping.Modes.Count} modes, estimated {pumping.EstimatedDuration}");
		}

		/// <summary>
		/// Prints the bottom and shoe ECD and the standpipe pressure of a mode test's calculator.
		/// </summary>
		static void PrintMode(string aTitle, SimulationProcess aCalculator)
		{
			Console.WriteLine($"{aTitle}: ECD {aCalculator.DensitiesAtBottom._ECD:F1} at bottom, {aCalculator.DensitiesAtShoe._ECD:F1} at the shoe, standpipe {aCalculator.HydraulicsSummary._StandPipePressure:F0} kPa");
		}

		/// <summary>Each rheology model fitted by name to the mud's Fann readings: PV, YP and the dial reading at 3 and 600 rpm.</summary>
		static void Rheology(ProjectInitialMud aMud)
		{
			Console.WriteLine($"Rheology of the mud, readings {aMud.rpm600}/{aMud.rpm300}/{aMud.rpm200}/{aMud.rpm100}/{aMud.rpm6}/{aMud.rpm3} at 600/300/200/100/6/3 rpm:");
			// Each name is passed to GetModel as a string, so it must be spelled as GetModel
			// expects, for example "Hershel Bulkley".
			foreach (var name in new[] { "Bingham", "Power Law", "Hershel Bulkley", "HBWA", "API" })
			{
				var model = CustomRheologyModel.GetModel(name, aMud);
				var readings = model.CalcReadings;
				// Single requires CalcReadings to hold exactly one reading at 3 rpm and one at 600
				// rpm.
				Console.WriteLine($"  {name}: PV {model.PV:F1} cP, YP {model.YP:F1} lbf/100 ft², fitted reading {readings.Single(t => t.RPM == 3).Reading:F1} at 3 rpm, {readings.Single(t => t.RPM == 600).Reading:F1} at 600 rpm");
			}

			// A high-temperature, high-pressure test of the fluid: readings of the mud scaled at 50 and 150 °C, 1 and 500 bar.
			var test = aMud.FluidType.PVTTests.Add(true);
			test.Name = "HTHP";
			test._MudWeight = aMud._MudWeight;
			// Each tuple is temperature in °C, pressure in kPa and a factor applied to every
			// reading. For example, at 150 °C and 101.325 kPa the factor 0.5 turns a 600 rpm
			// reading of 60 into 30.
			foreach (var point in new[] { (50d, 101.325, 1d), (150d, 101.325, 0.5), (50d, 50000d, 1.2), (150d, 50000d, 0.6) })
			{
				var data = test.PVTData.Add(true);
				data._Temperature = point.Item1;
				data._Pressure = point.Item2;
				data.Readings.Rpm600 = aMud.rpm600 * point.Item3; data.Readings.Rpm300 = aMud.rpm300 * point.Item3; data.Readings.Rpm200 = aMud.rpm200 * point.Item3;
				data.Readings.Rpm100 = aMud.rpm100 * point.Item3; data.Readings.Rpm6 = aMud.rpm6 * point.Item3; data.Readings.Rpm3 = aMud.rpm3 * point.Item3;
			}
			// The mud is linked to the test before the two controllers below check it.
			aMud.PVTTest = test;
			var predicted = new PipeSectionData();
			// Because && short-circuits, the prediction at 100 °C and 25000 kPa (250 bar) runs
			// only if the mud's own check passes. The predicted readings are then fitted with the
			// mud's model.
			if (new RheologyPredictionController(aMud).Check() && new RheologyPredictionCalcController(test, 100, 25000, predicted, aMud).Check())
			{
				var model = CustomRheologyModel.GetModel(aMud.RheologyModel, predicted);
				Console.WriteLine($"  predicted at 100 °C and 250 bar ({aMud.RheologyModel}): PV {model.PV:F1} cP, YP {model.YP:F1} lbf/100 ft²");
			}
		}

		/// <summary>The checks before a run: the sample passes with warnings only; a drilling without a flow rate is stopped with the check's text.</summary>
		static void Check(Project aProject)
		{
			var good = SampleProject.AddDrillingSimulation(aProject, "Checked");
			// A run passes only if Recalculate returns true and no error is Critical. In that case
			// every counted error is a warning.
			bool passed = good.Recalculate() && !good.Errors.Any(t => t.ErrorType == SEType.Critical);
			Console.WriteLine($"Check of the sample simulation: {(passed ? "passed" : "failed")}, {good.Errors.Count} warnings");
			var bad = SampleProject.AddDrillingSimulation(aProject, "Without flow rate");
			((Drilling)bad.Operations.Single()).FlowRate = 0;
			// Line breaks in each description are replaced so each error prints on one line.
			Console.WriteLine($"Check of a drilling without flow rate: runs {bad.Recalculate()}, " + string.Join("; ", bad.Errors.Where(t => t.ErrorType == SEType.Critical).Select(t => t._Description.Replace("\r\n", " "))));
			// The failed simulation is removed from the project after it has been reported.
			aProject.SimulationResults.Delete(bad);
		}

		/// <summary>Drills 100 m from 2800 m at 20 m/h and 2 m³/min, stepped in time as the process controller steps it.</summary>
		static void Simulate(Project aProject)
		{
			var simulation = SampleProject.AddDrillingSimulation(aProject);
			simulation.Recalculate();
			Print("Simulation at start", simulation);
			// The coupling result reports whether the density converged and how many iterations it
			// took.
			var coupling = simulation.CoupleDensityToCirculatingPressure();
			Console.WriteLine($"  density coupling: converged {coupling.Converged} after {coupling.Iterations} iterations");
			int steps = 0;
			// The loop advances Position by each step until GetNextTimeStep returns zero or less.
			// Because steps++ runs after each body, it counts the steps applied.
			for (var step = simulation.GetNextTimeStep(); step > TimeSpan.Zero; step = simulation.GetNextTimeStep(), steps++)
				simulation.Position += step;
			Print($"Simulation after {steps} steps, at {simulation.Position} of {simulation.Duration}", simulation);
		}

		static void Print(string aTitle, SimulationProcess aSimulation)
		{
			var summary = aSimulation.HydraulicsSummary;
			Console.WriteLine($"{aTitle}: bit at {aSimulation.DataByDepth.First(t => t.BitPosition)._MD:F0} m");
			// The hydraulic power is divided by 1000 to match the kW label.
			Console.WriteLine($"  ECD at bottom {aSimulation.DensitiesAtBottom._ECD:F1} kg/m³, standpipe {summary._StandPipePressure:F0} kPa"
				+ $" (string {summary._DrillStringPressureLoss:F0}, bit {summary._BitPressureLoss:F0}, annulus {summary._AnnulusPressureLoss:F0}), hydraulic power {summary._HydraulicPower / 1000:F0} kW");
			Console.WriteLine($"  hole cleaning: suspended cuttings {aSimulation.HoleCleaning._SuspendedCuttings:F2} %, bed {aSimulation.HoleCleaning._MaxCuttingsBedHeight:F1}");
			// Every error is printed with its type, critical or not.
			foreach (var error in aSimulation.Errors)
				Console.WriteLine($"  {error._ErrorType}: {error._Description}");
		}
	}
}
