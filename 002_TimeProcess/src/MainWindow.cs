using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;

namespace TimeProcess
{
	/// <summary>
	/// Enumeration showing if the process is stopped, executing, paused, finished or failed.
	/// </summary>
	public enum ControllerStatus
	{
		[DescriptionRes(typeof(Properties.Resources), "Stopped")]
		Stopped,
                [DescriptionRes(typeof(Properties.Resources), "Executing")]
        Executing,
                [DescriptionRes(typeof(Properties.Resources), "Paused")]
        Paused,
                [DescriptionRes(typeof(Properties.Resources), "Finished")]
        Finished,
                [DescriptionRes(typeof(Properties.Resources), "Failed")]
        Failed
	}

	/// <summary>
	/// Controls the stepwise execution of an IProcess in the background.
	/// </summary>
	public class ProcessController : System.ComponentModel.INotifyPropertyChanged
	{
		#region Members

		/// <summary>
		/// Process to be controlled.
		/// </summary>
		private IProcess process;

		/// <summary>
		/// If the execution is paused.
		/// </summary>
		private bool paused = false;

		/// <summary>
		/// If the process is running.
		/// </summary>
		private bool running = false;

		/// <summary>
		/// True if the process is changing it's position.
		/// </summary>
		private bool positionChanging = false;

		/// <summary>
		/// Time execution runs before each recalculation.
		/// </summary>
		private int sleepTime = 20;

		/// <summary>
		/// The current processing speed.
		/// </summary>
		private int speed = 0;

		/// <summary>
		/// Declares a delegate to run the calculations in a different thread.
		/// </summary>
		private StartProcessDelegate startCalculations;

		/// <summary>
		/// A delegate to send progress events back to the GUI thread.
		/// </summary>
		private System.Threading.SendOrPostCallback processProgress;

		/// <summary>
		/// A delegate to send the finished event back to the GUI thread.
		/// </summary>
		private System.Threading.SendOrPostCallback processFinished;

		/// <summary>
		/// The AsyncOperation/SynchronizationContext used to access the GUI thread.
		/// </summary>
		private AsyncOperation asyncOperation;

		/// <summary>
		/// An IAsyncResult used to manage the calculation on a different thread.
		/// </summary>
		private IAsyncResult asyncResult;

		#endregion

		#region Constructors and destructors

		public ProcessController()
		{
			Initialize();
		}

		public ProcessController(IProcess aProcess)
		{
			Initialize();
			// Assigns through the Process setter, which attaches the PositionChanged handler
			// and sets Controller.
			Process = aProcess;			
		}
		
		#endregion

		#region Public

		/// <summary>
		/// Runs the process.
		/// </summary>
		public void Run(bool aPaused = false) 
		{
			if (Process == null) return;
			if (paused && running)
			{
				paused = false;
			}
			else
			{
				if (running) return;
				running = true;
				// Lets a run start paused. A later Run only clears the flag.
				paused = aPaused;
				// This captures the caller's SynchronizationContext. Run must be called on the GUI
				// thread so that Progress and Finished run there.
				asyncOperation = AsyncOperationManager.CreateOperation(null);
				asyncResult = startCalculations.BeginInvoke(null, null);
			}

			OnPropertyChanged("Status");
		}

		/// <summary>
		/// Stops execution.
		/// </summary>
		public void Stop() 
		{
			if (running)
			{
				running = false;
				// Blocks until the worker loop sees running == false and returns, which takes up
				// to one sleepTime.
				startCalculations.EndInvoke(asyncResult);
			}
			if (Process != null) Process.Position = TimeSpan.Zero;
			paused = false;

			OnPropertyChanged("Status");
		}

		public void Pause()
		{
			paused = true;

			OnPropertyChanged("Status");
		}
		
		#endregion

		#region Properties
		/// <summary>
		/// Gets the duration of the process.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				if (Process == null) return TimeSpan.Zero;
				return Process.Duration;
			}
		}

		/// <summary>
		/// Gets or sets the current position.
		/// </summary>
		public TimeSpan Position
		{
			get
			{
				if (Process == null) return TimeSpan.Zero;
				return Process.Position;
			}
			set
			{
				// Writes only on change, which avoids redundant position updates.
				if (process != null && process.Position != value) process.Position = value;
			}
		}

		/// <summary>
		/// Gets the Process.
		/// </summary>
		public IProcess Process
		{
			get { return process; }
			set 
			{ 
				if(process == value)
					return;

				// Stops the worker so it cannot step the process being replaced.
				if(Status == ControllerStatus.Executing)
					Stop ();
                	
				if (process != null)
				{
					process.PositionChanged -= ProcessPositionChanged;
					process.Controller = null;
				}
				
				process = value;

				if (process != null)
				{
					process.PositionChanged += ProcessPositionChanged;
					process.Controller = this;
				}
				OnPropertyChanged("Duration");
				OnPropertyChanged("Position");
			}
		}

		/// <summary>
		/// Gets if the process is running.
		/// </summary>
		public bool Running
		{
			get{ return running; }
		}

		/// <summary>
		/// Speed (1/(2^value) seconds between steps).
		/// </summary>
		public int Speed
		{
			get { return speed; }
			set
			{
				speed = Math.Max(-3,Math.Min(value,3));
				OnPropertyChanged("Speed");
			}
		}

		/// <summary>
		/// Gets the current status of the process.
		/// </summary>

		public ControllerStatus Status
		{
			get
			{
				// Finished needs a nonzero duration reached exactly. A stop partway leaves Failed,
				// unless Stop reset the position to zero.
				if(running)
				{
					if(paused)
						return ControllerStatus.Paused;
					else
						return ControllerStatus.Executing;
				}
				else if(process != null && Process.Duration > TimeSpan.Zero
					&& process.Position == process.Duration)
					return ControllerStatus.Finished;
				else if(process != null && Process.Position > TimeSpan.Zero)
					return ControllerStatus.Failed;
				else
					return ControllerStatus.Stopped;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Private

		private void Initialize()
		{
			startCalculations = new StartProcessDelegate (StartProcess);
			processProgress = new System.Threading.SendOrPostCallback (Progress);
			processFinished = new System.Threading.SendOrPostCallback (Finished);
		}

		private void StartProcess()
		{
			ProcessArg param = new ProcessArg();
			int waitedTime = 0;

			while (running && param.Continue)
			{
				System.Threading.Thread.Sleep (sleepTime);
				waitedTime += sleepTime;

				// Step interval in milliseconds is 1000 / 2^Speed. With Speed clamped to -3..3
				// this ranges from 8000 down to 125. The check runs only once per sleepTime, so
				// Speed 3 actually steps every 140 (7 × 20).
				if (waitedTime >= 1000 / Math.Pow(2, Speed) && !positionChanging)
				{
					// While a step is still running on the GUI thread, no new step is posted.
					// waitedTime keeps growing, so the next tick posts straight away.
					asyncOperation.Post(processProgress, param);
					waitedTime = 0;
				}
			}

			// The flag is cleared before the finish notice is posted, so Status no longer reports
			// Executing or Paused when the interface reads it.
			running = false;
			asyncOperation.Post (processFinished, null);
		}

		private void Progress(object arg)
		{
			// Steps still queued after Stop are ignored.
			if (!running || positionChanging)
				return;

			// Guards against re-entry, because the Dispatcher.Invoke below and the MessageBox both
			// process pending messages.
			positionChanging = true;

			try
			{
				if(!paused)
				{
					try
					{
						TimeSpan timestep = Process.GetNextTimeStep ();
						// A zero step ends the loop and leaves the position unchanged.
						if (timestep.TotalSeconds != 0)
							Process.Position += timestep;
						else
							(arg as ProcessArg).Continue = false;
						// Invoking an empty action at Background priority from the GUI thread
						// waits for higher-priority work, such as rendering, so each step is
						// drawn.
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, 
							new Action(delegate { }));
					}
					catch (ApplicationException e)
					{
						// Only ApplicationException is reported, and it stops the run. Any other
						// exception propagates, and the finally block still clears
						// positionChanging.
						MessageBox.Show(string.Format(Properties.Resources.err_fmt_StopProcess, e.Message), Properties.Resources.Error,
							MessageBoxButton.OK, MessageBoxImage.Hand);
						(arg as ProcessArg).Continue = false;
					}
				}
			}
			finally
			{
				positionChanging = false;
			}
		}

		private void Finished(object arg)
		{
			OnPropertyChanged("Status");
		}

		private void ProcessPositionChanged(IProcess Sender)
		{
			OnPropertyChanged("Position");
		}

		public void OnPropertyChanged(string aPropertyName)
		{
			if(PropertyChanged != null)
				PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (aPropertyName));
		}

		private delegate void StartProcessDelegate ();

		internal class ProcessArg
		{
			internal bool Continue = true;
		}
		#endregion
	}

	/// <summary>
	/// Interface to implement by the objects that can be "played" with a ProcessController.
	/// </summary>
	public interface IProcess
	{
		/// <summary>
		/// Time duration of the process.
		/// </summary>
		TimeSpan Duration { get;} 

		/// <summary>
		/// Current position of the process.
		/// </summary>
		TimeSpan Position {get; set;} 

		/// <summary>
		/// Calculates and returns the next time step and executes all the commands in the interval (will stop if returns TimeSpan.Zero).
		/// </summary>
		TimeSpan GetNextTimeStep();

		ProcessController Controller { get;set; }

		event PositionChangedEventHandler PositionChanged;
	}

	public delegate void PositionChangedEventHandler(IProcess Sender);
}
