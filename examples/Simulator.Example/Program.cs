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
