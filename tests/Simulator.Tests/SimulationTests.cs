/*
 * Runs the sample drilling simulation end to end. It recalculates, checks hydraulics, bottom-hole
 * densities and hole cleaning against worked values, and steps the simulation through a
 * ProcessController to its end. It then saves the simulation and reopens it in a new context.
 * Further tests cover a simulation with no operations and a rerun after a depth step that failed
 * its check.
 */
using System;
using System.Linq;
using Simulator.Example;
using SimulatorModel;
using TimeProcess;
using Xunit;

namespace Simulator.Tests
{
	[Collection(nameof(Store))]
	public class SimulationTests
	{
		[Fact]
		public void SimulationRecalculatesAndIsSteppedToItsEnd()
		{
			long id;
			using (var context = new SimulatorContext())
			{
				var simulation = SampleProject.AddDrillingSimulation(SampleProject.Build(context, "Simulated"));
				Assert.True(simulation.Recalculate());
				Assert.DoesNotContain(simulation.Errors, t => t.ErrorType == SEType.Critical);

				// 2 m³/min through three 12/32 in nozzles of 1200 kg/m³ mud: ρv²/(2·0.95²).
				double velocity = 2.0 / 60 / (3 * Math.PI / 4 * Math.Pow(0.009525, 2));
				var summary = simulation.HydraulicsSummary;
				// 1200·155.9²/(2·0.95²) Pa, divided by 1000, is about 16160 kPa. It is compared at
				// zero decimal places.
				Assert.Equal(1200 * velocity * velocity / (2 * 0.95 * 0.95) / 1000, summary._BitPressureLoss.Value, 0);
				// Standpipe pressure less the imbalance must equal the total pressure loss.
				Assert.Equal(summary._TotalPressureLoss, summary._StandPipePressure - summary._PressureImbalance, 6);
				Assert.True(summary._AnnulusPressureLoss > 0 && summary._DrillStringPressureLoss > summary._AnnulusPressureLoss);
				// Circulating: heavier than the mud at rest, lighter than the fracture gradient.
				double ecd = simulation.DensitiesAtBottom._ECD.Value;
				// The lower bound sits just above the 1200 kg/m³ mud weight, so any circulating
				// pressure must show.
				Assert.InRange(ecd, 1200.5, 1700);
				Assert.True(simulation.CoupleDensityToCirculatingPressure().Converged);
				Assert.True(simulation.HoleCleaning._SuspendedCuttings > 0);

				// Stepped as the process controller steps it, to the end of 100 m drilled at 20 m/h.
				var controller = new ProcessController { Process = simulation };
				// 100 m at 20 m/h takes 5 hours.
				Assert.Equal(TimeSpan.FromHours(5), controller.Duration);
				// The loop takes the simulation's own next step each time and stops when it
				// returns zero. Each Position change reaches the simulation through the
				// controller.
				for (var step = simulation.GetNextTimeStep(); step > TimeSpan.Zero; step = simulation.GetNextTimeStep())
					controller.Position += step;
				Assert.Equal(ControllerStatus.Finished, controller.Status);
				// Worked depth: after the drilling, the bit row of the depth data must be at 2900
				// MD.
				Assert.Equal(2900, simulation.DataByDepth.First(t => t.BitPosition)._MD, 1);
				// ECD must move from its first value once the simulation has stepped.
				Assert.NotEqual(ecd, simulation.DensitiesAtBottom._ECD.Value);
				context.SaveChanges();
				id = simulation.Id;
			}

			// Opened again with its operation and the depth rows of its last step.
			using (var context = new SimulatorContext())
			{
				var simulation = context.Set<SimulationProcess>().Single(t => t.Id == id);
				// The saved drilling operation must report its whole 100 drilled.
				Assert.Equal(100, ((Drilling)simulation.Operations.Single()).DrillingProgress);
				Assert.Equal(2900, simulation.DataByDepth.First(t => t.BitPosition)._MD, 1);
			}
		}

		[Fact]
		public void SimulationWithoutOperationsStopsOnACriticalError()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = SampleProject.AddDrillingSimulation(SampleProject.Build(context, "Nothing to do"));
				// With every operation deleted, recalculation must fail with a critical error, and
				// the next time step is zero so a controller would not step it.
				simulation.Operations.DeleteAll();
				Assert.False(simulation.Recalculate());
				Assert.Equal(SEType.Critical, simulation.Errors.Last().ErrorType);
				Assert.Equal(TimeSpan.Zero, simulation.GetNextTimeStep());
			}
		}

		[Fact]
		public void DepthRowsAreReportedAgainAfterAStepThatFailedItsCheck()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = SampleProject.AddDrillingSimulation(SampleProject.Build(context, "Bad depth step"));
				// A depth step of zero is expected to fail its check, so Recalculate returns
				// false.
				simulation._StepByDepth = 0;
				Assert.False(simulation.Recalculate(true));

				simulation._StepByDepth = 100;
				int changes = 0;
				// Counts every change to the depth rows during the second recalculation; at least
				// one must occur.
				simulation.DataByDepth.ListChanged += (s, e) => changes++;
				Assert.True(simulation.Recalculate(true));
				Assert.NotEqual(0, changes);
			}
		}
	}
}
