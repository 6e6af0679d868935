using System.Linq;
using EFCore.ValidationExt;
using Simulator.Example;
using SimulatorModel;
using SimulatorModel.Properties;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>
	/// A project is checked before it runs: Recalculate hands each controller to
	/// SimulationError.HandleError (PreCheck list, interval, initial depth, the active operation's
	/// validation attributes, fluids, drill string, column type, the depth loop's checks).
	/// </summary>
	[Collection(nameof(Store))]
	public class ValidationTests
	{
		static SimulationProcess Simulation(SimulatorContext aContext, string aName)
		{
			return SampleProject.AddDrillingSimulation(SampleProject.Build(aContext, aName));
		}

		static string GreaterThanZero(string aProperty)
		{
			return new GreaterThanAttribute(0.0).FormatErrorMessage(aProperty);
		}

		[Fact]
		public void GoodProjectPassesAndAnEmptyFlowRateIsReportedCritical()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = Simulation(context, "Validation job");
				Assert.True(simulation.Recalculate());
				Assert.DoesNotContain(simulation.Errors, t => t._ErrorType == SEType.Critical);

				var drilling = (Drilling)simulation.Operations.Single();
				drilling._FlowRate = 0;
				Assert.False(simulation.Recalculate());

				var error = Assert.Single(simulation.Errors, t => t._ErrorType == SEType.Critical);
				Assert.Equal(new ValidationController(drilling).Code, error._Code);
				Assert.Equal(string.Format(Resources.ErrorIn_F2, drilling, Resources.FlowRate + ": " + GreaterThanZero(nameof(Drilling.FlowRate))), error._Description);
			}
		}

		[Fact]
		public void HandleErrorLogsAFailureOnceStopsOnCriticalAndSkipsIgnoredCodes()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = Simulation(context, "Validation handle error");
				var stop = new ErrorController(() => false, 9001, "STOP", "stop", SEType.Critical);
				var warn = new ErrorController(() => false, 9002, "WARN", "warn");

				// A critical failure is logged, then thrown; a repeat throws again but is not logged twice.
				Assert.Throws<SimulationErrorException>(() => SimulationError.HandleError(simulation, stop));
				Assert.Throws<SimulationErrorException>(() => SimulationError.HandleError(simulation, stop));
				Assert.Single(simulation.Errors, t => t._Code == 9001 && t._Description == "stop");
				Assert.Equal(HandleErrorResult.DataIsWrong, SimulationError.HandleError(simulation, stop, false));

				// A warning is logged once and never stops.
				Assert.Equal(HandleErrorResult.ErrorAdded, SimulationError.HandleError(simulation, warn));
				Assert.Equal(HandleErrorResult.DataIsWrong, SimulationError.HandleError(simulation, warn));
				Assert.Single(simulation.Errors, t => t._Code == 9002 && t._ErrorType == SEType.Warning);

				// The PreCheck list runs first in Recalculate: its critical failure stops the run
				// unless its code is ignored.
				simulation.PreCheck.Add(stop);
				Assert.False(simulation.Recalculate());
				Assert.Contains(simulation.Errors, t => t._Code == 9001);
				simulation.IgnoredErrors.Add(9001);
				Assert.Equal(HandleErrorResult.DataIsCorrect, SimulationError.HandleError(simulation, stop));
				Assert.True(simulation.Recalculate());
				Assert.DoesNotContain(simulation.Errors, t => t._ErrorType == SEType.Critical);
			}
		}

		[Fact]
		public void ValidationListsEveryFailedAttributeAndForgetsThemOnceMended()
		{
			using (var context = new SimulatorContext())
			{
				var drilling = (Drilling)Simulation(context, "Validation many").Operations.Single();
				var check = new ValidationController(drilling);
				drilling._ROP = 0;
				drilling._FlowRate = 0;

				Assert.False(check.Check());
				Assert.Equal(SEType.Critical, check.ErrorType);
				Assert.Equal(string.Format(Resources.ErrorsIn_F2, drilling,
					"\r\n - " + Resources.ROP + ": " + GreaterThanZero(nameof(Drilling.ROP))
					+ "\r\n - " + Resources.FlowRate + ": " + GreaterThanZero(nameof(Drilling.FlowRate))), check.Description);

				drilling._ROP = 20;
				drilling._FlowRate = 2;
				Assert.True(check.Check());
			}
		}

		[Fact]
		public void DepthLoopWarnsOfEcdOutOfWindowAndStopsOnACollapsedWindow()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = Simulation(context, "Validation window");
				var fracture = simulation.Project.FracturePressureProfile.Last();

				// Fracture gradient 1200 kg/m³ at 3000 m TVD: the deep open hole's ECD (about
				// 1270) is above the window, a warning logged once for the whole loop.
				fracture._EqDensity = 1200;
				Assert.True(simulation.Recalculate());
				var ecd = Assert.Single(simulation.Errors, t => t._Code == 121);
				Assert.Equal(SEType.Warning, ecd._ErrorType);
				Assert.Equal(Resources.ECDOutOfOperationWindow, ecd._Description);

				// 1000 kg/m³ at 3000 m crosses the pore line (1030 to 1080) near 2631 m TVD: the
				// first 50 m grid point below it, 2700 m MD, stops the run once the depth table is
				// rebuilt (its constant data are filled only for new rows).
				fracture._EqDensity = 1000;
				Assert.False(simulation.Recalculate(true));
				var collapsed = Assert.Single(simulation.Errors, t => t._ErrorType == SEType.Critical);
				Assert.Equal(105, collapsed._Code);
				Assert.Equal(string.Format(Resources.OperationWindowIsCollapsed_F1, 2700d), collapsed._Description);
			}
		}

		[Fact]
		public void StartAboveTheIntervalIsMovedToItsTopWithAWarning()
		{
			using (var context = new SimulatorContext())
			{
				var simulation = Simulation(context, "Validation start depth");
				// The open hole is the second interval: it starts at the casing shoe, 1000 m.
				Assert.Equal(1000, simulation.Interval._TopMD);
				simulation._InitialDepth = 500;
				Assert.True(simulation.Recalculate());
				var warning = Assert.Single(simulation.Errors, t => t._Code == new InitialDepthController(simulation).Code);
				Assert.Equal(SEType.Warning, warning._ErrorType);
				Assert.Equal(1000, simulation._CorrectedInitialDepth);
			}
		}
	}
}
