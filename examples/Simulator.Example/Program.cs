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

				Simulate(project);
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
