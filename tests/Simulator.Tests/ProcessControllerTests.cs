/*
 * Checks how a ProcessController attaches to an IProcess, follows its position and status, and
 * lets it go again. The process used here advances in one-second steps up to its Duration and
 * counts the handlers on its PositionChanged event. That count lets the tests see the controller
 * subscribe when it is given the process and unsubscribe when the process is set to null. The
 * tests move the controller's Position and read Status, Duration and Speed back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TimeProcess;
using Xunit;

namespace Simulator.Tests
{
	public class ProcessControllerTests
	{
		private class StepProcess : IProcess
		{
			private TimeSpan position;

			public TimeSpan Duration { get; set; }

			public TimeSpan Position
			{
				get { return position; }
				// The value is stored before PositionChanged is raised, so a subscribed controller
				// reads the new position from the process.
				set { position = value; PositionChanged?.Invoke(this); }
			}

			/// <summary>
			/// One second while short of Duration, then zero; with Duration 3 s a process starting
			/// at zero gives three steps before stopping.
			/// </summary>
			public TimeSpan GetNextTimeStep() => Position < Duration ? TimeSpan.FromSeconds(1) : TimeSpan.Zero;

			public ProcessController Controller { get; set; }

			public event PositionChangedEventHandler PositionChanged;

			/// <summary>
			/// Zero when nobody is subscribed; the tests expect 1 after attaching a controller and
			/// 0 after detaching it.
			/// </summary>
			public int Listeners => PositionChanged?.GetInvocationList().Length ?? 0;
		}

		[Fact]
		public void ControllerFollowsTheProcessPositionAndStatus()
		{
			var process = new StepProcess { Duration = TimeSpan.FromSeconds(3) };
			var controller = new ProcessController();
			var changed = new List<string>();
			controller.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

			controller.Process = process;
			Assert.Same(controller, process.Controller);
			Assert.Equal(1, process.Listeners);
			Assert.Equal(ControllerStatus.Stopped, controller.Status);
			Assert.Equal(process.Duration, controller.Duration);

			changed.Clear();
			controller.Position = TimeSpan.FromSeconds(1);
			Assert.Contains("Position", changed);
			// A position partway through the process, 1 s of 3 s, is expected to read as Failed.
			Assert.Equal(ControllerStatus.Failed, controller.Status);

			controller.Position = process.Duration;
			Assert.Equal(ControllerStatus.Finished, controller.Status);

			controller.Stop();
			// Stop is expected to move the process itself back to zero, not only the controller.
			Assert.Equal(TimeSpan.Zero, process.Position);
			Assert.Equal(ControllerStatus.Stopped, controller.Status);

			controller.Process = null;
			Assert.Null(process.Controller);
			Assert.Equal(0, process.Listeners);
		}

		[Fact]
		public void ControllerMadeForAProcessFollowsItAndStopsWithoutOne()
		{
			var process = new StepProcess { Duration = TimeSpan.FromSeconds(3) };
			var controller = new ProcessController(process);
			Assert.Same(controller, process.Controller);
			Assert.Equal(1, process.Listeners);

			// Stop on a controller with no process must not throw.
			new ProcessController().Stop();
		}

		[Fact]
		public void ZeroDurationNeverFinishesAndSpeedIsClamped()
		{
			// Duration is left at its default of zero, so the process has no time to run.
			var controller = new ProcessController { Process = new StepProcess() };
			Assert.Equal(ControllerStatus.Stopped, controller.Status);

			// Speed is expected to be held within ±3: 10 reads back as 3 and −10 as −3.
			controller.Speed = 10;
			Assert.Equal(3, controller.Speed);
			controller.Speed = -10;
			Assert.Equal(-3, controller.Speed);
		}

		[Fact]
		public void StatusDescriptionsComeFromTheResources()
		{
			var field = typeof(ControllerStatus).GetField(nameof(ControllerStatus.Paused));
			var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			// The attribute text must be the resource string, and that string must be the word
			// "Paused".
			Assert.Equal(TimeProcess.Properties.Resources.Paused, description.Description);
			Assert.Equal("Paused", description.Description);
		}
	}
}
