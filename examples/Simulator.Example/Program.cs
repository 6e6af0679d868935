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
		static void Main()
		{
			Effort.Provider.EffortProviderConfiguration.RegisterProvider();
			using (var context = new SimulatorContext())
			{
				new Configuration().CreateAndSeed(context);
				Console.WriteLine($"Store: {context._UnitSystems.Count()} unit systems, {context._Fluids.Count()} fluids");

				var project = SampleProject.Build(context, "Example");
				Console.WriteLine($"Project {project.Name}: {project.DrilledIntervals.Count} intervals, {project.DrillStrings.Single().Sections.Count} string sections");

				Rheology(project.MudInHole.Single());
				Simulate(project);
			}
		}

		/// <summary>Each rheology model fitted by name to the mud's Fann readings: PV, YP and the dial reading at 3 and 600 rpm.</summary>
		static void Rheology(ProjectInitialMud aMud)
		{
			Console.WriteLine($"Rheology of the mud, readings {aMud.rpm600}/{aMud.rpm300}/{aMud.rpm200}/{aMud.rpm100}/{aMud.rpm6}/{aMud.rpm3} at 600/300/200/100/6/3 rpm:");
			foreach (var name in new[] { "Bingham", "Power Law", "Hershel Bulkley", "HBWA", "API" })
			{
				var model = CustomRheologyModel.GetModel(name, aMud);
				var readings = model.CalcReadings;
				Console.WriteLine($"  {name}: PV {model.PV:F1} cP, YP {model.YP:F1} lbf/100 ft², fitted reading {readings.Single(t => t.RPM == 3).Reading:F1} at 3 rpm, {readings.Single(t => t.RPM == 600).Reading:F1} at 600 rpm");
			}

			// A high-temperature, high-pressure test of the fluid: readings of the mud scaled at 50 and 150 °C, 1 and 500 bar.
			var test = aMud.FluidType.PVTTests.Add(true);
			test.Name = "HTHP";
			foreach (var point in new[] { (50d, 101.325, 1d), (150d, 101.325, 0.5), (50d, 50000d, 1.2), (150d, 50000d, 0.6) })
			{
				var data = test.PVTData.Add(true);
				data._Temperature = point.Item1;
				data._Pressure = point.Item2;
				data.Readings.Rpm600 = aMud.rpm600 * point.Item3; data.Readings.Rpm300 = aMud.rpm300 * point.Item3; data.Readings.Rpm200 = aMud.rpm200 * point.Item3;
				data.Readings.Rpm100 = aMud.rpm100 * point.Item3; data.Readings.Rpm6 = aMud.rpm6 * point.Item3; data.Readings.Rpm3 = aMud.rpm3 * point.Item3;
			}
			aMud.PVTTest = test;
			var predicted = new PipeSectionData();
			if (new RheologyPredictionController(aMud).Check() && new RheologyPredictionCalcController(test, 100, 25000, predicted, aMud).Check())
			{
				var model = CustomRheologyModel.GetModel(aMud.RheologyModel, predicted);
				Console.WriteLine($"  predicted at 100 °C and 250 bar ({aMud.RheologyModel}): PV {model.PV:F1} cP, YP {model.YP:F1} lbf/100 ft²");
			}
		}

		/// <summary>Drills 100 m from 2800 m at 20 m/h and 2 m³/min, stepped in time as the process controller steps it.</summary>
		static void Simulate(Project aProject)
		{
			var simulation = SampleProject.AddDrillingSimulation(aProject);
			simulation.Recalculate();
			Print("Simulation at start", simulation);
			var coupling = simulation.CoupleDensityToCirculatingPressure();
			Console.WriteLine($"  density coupling: converged {coupling.Converged} after {coupling.Iterations} iterations");
			int steps = 0;
			for (var step = simulation.GetNextTimeStep(); step > TimeSpan.Zero; step = simulation.GetNextTimeStep(), steps++)
				simulation.Position += step;
			Print($"Simulation after {steps} steps, at {simulation.Position} of {simulation.Duration}", simulation);
		}

		static void Print(string aTitle, SimulationProcess aSimulation)
		{
			var summary = aSimulation.HydraulicsSummary;
			Console.WriteLine($"{aTitle}: bit at {aSimulation.DataByDepth.First(t => t.BitPosition)._MD:F0} m");
			Console.WriteLine($"  ECD at bottom {aSimulation.DensitiesAtBottom._ECD:F1} kg/m³, standpipe {summary._StandPipePressure:F0} kPa"
				+ $" (string {summary._DrillStringPressureLoss:F0}, bit {summary._BitPressureLoss:F0}, annulus {summary._AnnulusPressureLoss:F0}), hydraulic power {summary._HydraulicPower / 1000:F0} kW");
			Console.WriteLine($"  hole cleaning: suspended cuttings {aSimulation.HoleCleaning._SuspendedCuttings:F2} %, bed {aSimulation.HoleCleaning._MaxCuttingsBedHeight:F1}");
			foreach (var error in aSimulation.Errors)
				Console.WriteLine($"  {error._ErrorType}: {error._Description}");
		}
	}
}
