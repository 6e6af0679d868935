/*
 * Models one persisted drilling simulation and recomputes the whole well state for the current
 * time position. Recalculate drives each pass in a fixed order: it trims errors, runs checks,
 * rebuilds the well construction, picks the active operation, copies its drilling parameters,
 * places pumped fluids along the pipe, under the bit and up the annulus, and rebuilds the depth
 * table with PVT, rheology, hole cleaning and hydraulics. After that it fills the summaries, the
 * time log and the temperatures. All steps share the depth rows, fluid segments, pumped muds, well
 * construction, the cached active operation and an optional fixed-density profile. The density
 * coupling reruns Recalculate with that profile until it converges, or clears the profile and
 * recalculates once more.
 */
using CalcLibrary.HoleCleaning;
using CalcLibrary.PVT;
using CalcLibrary.TemperatureGradient;
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;
using MathNet.Numerics;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
	[Table("SimulationProcesses")]
	public class SimulationProcess : DrillingProcess, TimeProcess.IProcess, IHydraulicsSummaryOwner
	{
		#region DrillingVar
		/// <summary>
		/// When true, which is the default, UpdateHoleCleaning returns before moving feeding
		/// concentrations between time steps, so cuttings volumes are not carried forward in time.
		/// </summary>
		[NotMapped]
		[Browsable(false)]
		public bool UseStaticCuttingsConcentration { get; set; } = true;

		/// <summary>
		/// Created once and kept. The HoleCleaning setter copies values into this instance with
		/// ReadFrom instead of replacing it, so code holding a reference keeps seeing current
		/// values.
		/// </summary>
		HoleCleaningSummary holeCleaning = new HoleCleaningSummary();

		/// <summary>
		/// Set by BeginCalculations and cleared by EndCalculations. While it is set, the finally
		/// block of Recalculate skips the property notification and the Recalculated event, so a
		/// batch of recalculations raises a single notification when it ends.
		/// </summary>
		private bool silentCalculations;
		/// <summary>
		/// Fraction between 0 and 1 that UpdateDataByDepth_New solves for open-end tripping. Every
		/// pass resets it to 1 before the solve, so without tripping it stays 1.
		/// </summary>
		private double trippingFlowDistribution;
		/// <summary>
		/// Created lazily by UpdateTemperatureData the first time a dynamic temperature profile is
		/// recalculated, and reused after that. UpdateDataByDepth_New reads row temperatures from
		/// it only when it exists.
		/// </summary>
		protected HTAdapter HTAdapter;
		/// <summary>
		/// When non-null, UpdateDataByDepth_New wraps every mud in FixedDensityMud at the density
		/// from this profile instead of letting PVT compute density. The coupling iteration sets
		/// it, and fallback or ResetCirculatingDensities clears it.
		/// </summary>
		private CirculatingDensityProfile circulatingDensities;
		#endregion

		/// <summary>
		/// Cup je pozvan pri svakom azuriranju svake procedure
		/// </summary>
		public event TimeProcess.PositionChangedEventHandler PositionChanged;

		public event EventHandler Recalculated;

		/// <summary>
		/// Controllers supplied from outside. Each is passed to SimulationError.HandleError at the
		/// start of every Recalculate, before the built-in checks.
		/// </summary>
		[NotMapped]
		[Browsable(false)]
		public List<CustomErrorController> PreCheck { get; private set; } = new List<CustomErrorController>();

		/// <summary>
		/// Each EF collection helper gets an expression naming its backing property and a setter
		/// for the child's back-reference. That setter is what ties rows added through Add() to
		/// this simulation.
		/// </summary>
		public SimulationProcess()
		{
			_Project = new EFOwnership<Project, SimulationProcess>(this, ownerProperty, t => t.SimulationResults);
			_InitialComponents = new EFList<SimulationProcess, WCDetail>(this, icsProperty, (t, v) => t.SimulationProcess = v);
			_FluidsInHole = new EFList<SimulationProcess, MudDetail>(this, afsProperty, (t, v) => t.SimulationProcess = v);
			_WellConstruction = new EFSingleChild<SimulationProcess, WellConstruction>(this, wellConstructionProperty,
				(t, v) => t.SimulationProcess = v, false);
			// Default time step of three minutes. GetNextTimeStep passes it to each operation.
			this._TimeStep = TimeSpan.FromMinutes(3);
			_DataByDepth = new EFList<SimulationProcess, DepthData>(this, dataByDepthProperty, (t, v) => t.SimulationProcess = v);
			_PumpedMuds = new EFList<SimulationProcess, MudPortion>(this, pumpedMudsProperty, (t, v) => t.Owner = v);
			_TimeLog = new EFList<SimulationProcess, TimeRecord>(this, timeLogProperty, (t, v) => t.Owner = v);
			_Errors = new EFList<SimulationProcess, SimulationError>(this, errorProperty, (t, v) => t.Owner = v);
			_FCDistribution = new EFList<SimulationProcess, FeedingConcentration>(this, fcProperty, (t, v) => t.Owner = v);
			IntervalLink = new SPInterval(this);
			ColumnLink = new SPColumn(this);
			_InitialFluids = new EFList<SimulationProcess, SPFluidInHole>(this, fluidsProperty, (t, v) => t.Owner = v);
			// Forwarding list edits as property changes matters because "InitialFluids" and
			// "Operations" are in RecalculateProperties. Any edit to either list therefore runs
			// Recalculate(true) through the _PropertyChanged override.
			_InitialFluids.ListChanged += _InitialFluids_ListChanged;
			_Operations.ListChanged += _Operations_ListChanged;

			DrillingParameters = new DrillingParameters();
			DensitiesAtShoe = new DensitiesData();
			DensitiesAtBottom = new DensitiesData();

			hydraulicsSummary = new HydraulicsSummary(this);

			IgnoredErrors = new List<int>();
		}

		private void _Operations_ListChanged(object sender, ListChangedEventArgs e)
		{
			_PropertyChanged("Operations");
		}

		private void _InitialFluids_ListChanged(object sender, ListChangedEventArgs e)
		{
			_PropertyChanged("InitialFluids");
		}

		#region Project
		/// <summary>
		/// Ovo polje ne treba setovati direktno. Ukoliko se posebno setuje trebace na kraju operacije setovati i Interval.Project na isto
		/// </summary>
		[Browsable(false)]
		public EFOwnership<Project, SimulationProcess> _Project { get; set; }

		/// <summary>
		/// Second column of the unique index whose first column is _Name, so the same name cannot
		/// appear twice within one project.
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.DataAnnotations.Schema.Index("IX_SimulationProcess_Name", 2, IsUnique = true)]
		public long? ProjectId
		{
			get
			{
				return _Project.OwnerId;
			}
			set
			{
				_Project.OwnerId = value;
			}
		}

		public Project Project
		{
			get
			{
				return _Project.Owner;
			}
			set
			{
				_Project.Owner = value;
			}
		}
		#endregion

		#region Interval
		[NotMapped]
		[Browsable(false)]
		public EFLink<SimulationProcess, DrillingInterval> IntervalLink { get; set; }

		[Browsable(false)]
		public long? _IntervalId { get { return IntervalLink.Id; } set { IntervalLink.Id = value; } }

		/// <summary>
		/// The setter used when the entity is loaded goes through OnContextLoad. The public
		/// Interval setter instead assigns IntervalLink.Entity inside SetValue, which is the path
		/// that reports the change.
		/// </summary>
		[Browsable(false)]
		public DrillingInterval _Interval { get { return IntervalLink.Entity; } set { IntervalLink.OnContextLoad(value); } }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.Interval))]
		public DrillingInterval Interval
		{
			get { return _Interval; }
			set
			{
				SetValue(_Interval, value, v => IntervalLink.Entity = v);
			}
		}

		/// <summary>
		/// Clamps _InitialDepth into the interval's MD range. For example, with top 1000 and bottom
		/// 2000, an initial depth of 2500 gives 2000 and 500 gives 1000. Without an interval the
		/// raw value is returned.
		/// </summary>
		[Browsable(false)]
		public double _CorrectedInitialDepth
		{
			get
			{
				if (Interval == null)
				{
					return _InitialDepth;
				}
				return Math.Min(Interval._BottomMD, Math.Max(Interval._TopMD, _InitialDepth));
			}
		}
		#endregion

		#region Column
		[NotMapped]
		[Browsable(false)]
		public EFLink<SimulationProcess, DrillString> ColumnLink { get; set; }

		[Browsable(false)]
		public long? _ColumnId { get { return ColumnLink.Id; } set { ColumnLink.Id = value; } }

		[Browsable(false)]
		public DrillString _Column { get { return ColumnLink.Entity; } set { ColumnLink.OnContextLoad(value); } }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.DrillString))]
		public DrillString Column
		{
			get { return _Column; }
			set
			{
				SetValue(_Column, value, v => ColumnLink.Entity = v);
			}
		}
		#endregion


		[Browsable(false)]
		public EFList<SimulationProcess, SPFluidInHole> _InitialFluids { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.FluidsInHole))]
		public EFList<SimulationProcess, SPFluidInHole> InitialFluids
		{
			// Every collection getter in this class calls LoadData before returning the list, so
			// callers always get a loaded collection. The underscore properties skip that load.
			get
			{
				_InitialFluids.LoadData();
				return _InitialFluids;
			}
		}

		/// <summary>
		/// Zove se Name, obzorom da je .Description polje koje bi bilo iskorisno u jednom klijentu
		/// Inace, ovakva situacija se moze javiti za neko drugo polje
		/// </summary>
		[Browsable(false)]
		[MaxLength(450)]
		[System.ComponentModel.DataAnnotations.Schema.Index("IX_SimulationProcess_Name",1, IsUnique = true)]
		public string _Name { get; set; }

		/// <summary>
		/// Required. Together with ProjectId, the backing _Name field forms the unique index.
		/// </summary>
		[NotMapped]
		[EFCore.ValidationExt.Required]
		[DisplayNameRes(typeof(Resources), nameof(Resources.Name))]
		public string Name
		{
			set { _Name = value; }
			get { return _Name; }
		}

		/// <summary>
		/// Zove se Description, obzorom da je .Description polje koje bi bilo iskorisno u jednom klijentu
		/// Inace, ovakva situacija se moze javiti za neko drugo polje
		/// </summary>
		[Browsable(false)]
		public string _Description { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.Description))]
		public string Description
		{
			get { return _Description; }
		}

		[Browsable(false)]
		public DateTime _CreationDate { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.CreationDate))]
		public DateTime CreationDate
		{
			get { return _CreationDate; }
		}

		[Browsable(false)]
		public DateTime _ModificationDate { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.ModificationDate))]
		public DateTime ModificationDate
		{
			get { return _ModificationDate; }
		}

		[Browsable(false)]
		public TemperatureProfile _TemperatureProfile { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.TemperatureProfile))]
		[DescriptionRes(typeof(Resources), nameof(Resources.TemperatureProfileDesc))]
		public TemperatureProfile TemperatureProfile
		{
			get { return _TemperatureProfile; }
			set { SetValue(TemperatureProfile, value, v => _TemperatureProfile = v); }
		}

		[Browsable(false)]
		public double _InitialInletTemperature { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.InitialInletTemperature))]
		public double InitialInletTemperature
		{
			// Public measured properties pass the raw underscore field through GetMeasured and
			// SetMeasured with a domain id. The calculations in this class read only the
			// underscore fields.
			get { return GetMeasured(() => _InitialInletTemperature, SimulatorContext.DomainIds.Temperature); }
			set { SetMeasured(InitialInletTemperature, value, v => _InitialInletTemperature = v, SimulatorContext.DomainIds.Temperature); }
		}

		[Browsable(false)]
		public double _InletTempDifference { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.InOutTempDifference))]
		public double InletTempDifference
		{
			get { return GetMeasured(() => _InletTempDifference, SimulatorContext.DomainIds.Temperature); }
			set { SetMeasured(InletTempDifference, value, v => _InletTempDifference = v, SimulatorContext.DomainIds.Temperature); }
		}

		[Browsable(false)]
		public bool _RheologyPrediction { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.RheologyPrediction))]
		public bool RheologyPrediction
		{
			get { return _RheologyPrediction; }
			set { SetValue(RheologyPrediction, value, v => _RheologyPrediction = v); }
		}

		[Browsable(false)]
		public double _StepByDepth { get; set; }
		/// <summary>
		/// Validation requires a value above zero. UpdateDataByDepth_New divides the hole depth by
		/// _StepByDepth to size the depth grid.
		/// </summary>
		[NotMapped]
		[GreaterThan(0d, ErrorMessageResourceName = nameof(Resources.StepByDepthMustBeGreaterThanZero), ErrorMessageResourceType = typeof(Resources))]
		[DisplayNameRes(typeof(Resources), nameof(Resources.StepByDepth))]
		public double StepByDepth
		{
			get { return GetMeasured(() => _StepByDepth, SimulatorContext.DomainIds.DepthAndLength); }
			set { SetMeasured(StepByDepth, value, v => _StepByDepth = v, SimulatorContext.DomainIds.DepthAndLength); }
		}

		[Browsable(false)]
		public bool _UseInPLCRPM { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfRPM))]
		[DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfRPMInPressureLoss))]
		public bool UseInPLCRPM
		{
			get { return _UseInPLCRPM; }
			set { SetValue(UseInPLCRPM, value, v => _UseInPLCRPM = v); }
		}

		[Browsable(false)]
		public bool _UseInPLCCuttings { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfCuttings))]
		[DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfCuttingsPressureLoss))]
		public bool UseInPLCCuttings
		{
			get { return _UseInPLCCuttings; }
			set { SetValue(UseInPLCCuttings, value, v => _UseInPLCCuttings = v); }
		}

		[Browsable(false)]
		public bool _UseInPLCEccentricity { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfEccentricity))]
		[DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfEccentricityInPressureLoss))]
		public bool UseInPLCEccentricity
		{
			get { return _UseInPLCEccentricity; }
			set { SetValue(UseInPLCEccentricity, value, v => _UseInPLCEccentricity = v); }
		}

		[Browsable(false)]
		public bool _UseInPLCToolJoint { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.UseEffectOfTJ))]
		[DescriptionRes(typeof(Resources), nameof(Resources.UseEffectOfToolJointsInPressureLoss))]
		public bool UseInPLCToolJoint
		{
			get { return _UseInPLCToolJoint; }
			set { SetValue(UseInPLCToolJoint, value, v => _UseInPLCToolJoint = v); }
		}

		[Browsable(false)]
		public TimeSpan _TimeStep { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.TimeStep))]
		public TimeSpan TimeStep
		{
			get { return _TimeStep; }
			set { SetValue(TimeStep, value, v => _TimeStep = v); }
		}

		/// <summary>
		/// Reads and writes the same TimeStep in minutes, so setting it goes through SetValue like
		/// TimeStep does.
		/// </summary>
		[NotMapped]
		[Browsable(false)]
		public double TimeStepMins
		{
			get { return TimeStep.TotalMinutes; }
			set { TimeStep = TimeSpan.FromMinutes(value); }
		}


		/// <summary>
		/// Persisted under the column name given in the attribute, which differs from the property
		/// name. Renaming only one side breaks the mapping.
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.DataAnnotations.Schema.Column("_ECDSafetiMargin")]
		public double _ECDSafetyMargin { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.ECDSafetyMargin))]
		public double ECDSafetyMargin
		{
			// UpdateOthers adds this margin to pore equivalent densities and subtracts it from
			// fracture equivalent densities, which narrows the reported window at the shoe and at
			// the bottom.
			get { return GetMeasured(_ECDSafetyMargin, SimulatorContext.DomainIds.Density); }
			set { SetMeasured(ECDSafetyMargin, value, v => _ECDSafetyMargin = v, SimulatorContext.DomainIds.Density); }
		}

		/// <summary>
		/// When true, SinchronizeErrorsLog returns at once, so errors from positions at or after
		/// the current one are kept instead of being trimmed before a recalculation.
		/// </summary>
		[NotMapped]
		[Browsable(false)]
		public bool _AccumulateErrors { get; set; }

		#region InitialComponents
		[Browsable(false)]
		public EFList<SimulationProcess, WCDetail> _InitialComponents { get; private set; }

		[NotMapped]
		[Browsable(false)]
		public EFList<SimulationProcess, WCDetail> InitialComponents
		{
			get
			{
				_InitialComponents.LoadData();
				return _InitialComponents;
			}
		}
		#endregion

		#region FluidsInHole
		[Browsable(false)]
		public EFList<SimulationProcess, MudDetail> _FluidsInHole { get; private set; }

		[NotMapped]
		[Browsable(false)]
		public EFList<SimulationProcess, MudDetail> FluidsInHole
		{
			get
			{
				_FluidsInHole.LoadData();
				return _FluidsInHole;
			}
		}
		#endregion

		#region DataByDepth
		[Browsable(false)]
		public EFList<SimulationProcess, DepthData> _DataByDepth { get; private set; }

		[DisplayNameRes(typeof(Resources), nameof(Resources.DataVsDepths))]
		[NotMapped]
		public EFList<SimulationProcess, DepthData> DataByDepth
		{
			get
			{
				_DataByDepth.LoadData();
				return _DataByDepth;
			}
		}
		#endregion

		#region PumpedMuds
		[Browsable(false)]
		public EFList<SimulationProcess, MudPortion> _PumpedMuds { get; private set; }

		[DisplayNameRes(typeof(Resources), nameof(Resources.PumpedMuds))]
		[NotMapped]
		public EFList<SimulationProcess, MudPortion> PumpedMuds
		{
			get
			{
				_PumpedMuds.LoadData();
				return _PumpedMuds;
			}
		}
		#endregion

		#region TimeLog
		[Browsable(false)]
		public EFList<SimulationProcess, TimeRecord> _TimeLog { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.TimeLog))]
		public EFList<SimulationProcess, TimeRecord> TimeLog
		{
			get
			{
				_TimeLog.LoadData();
				return _TimeLog;
			}
		}
		#endregion

		#region Errors
		[Browsable(false)]
		public EFList<SimulationProcess, SimulationError> _Errors { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.SimulationErrors))]
		public EFList<SimulationProcess, SimulationError> Errors
		{
			get
			{
				_Errors.LoadData();
				return _Errors;
			}
		}
		#endregion

		/// <summary>
		/// Stored as ticks. ProcessProgress converts in both directions.
		/// </summary>
		[Browsable(false)]
		public long _ProcessProgress { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.ProcessProgress))]
		public TimeSpan ProcessProgress
		{
			get { return TimeSpan.FromTicks(_ProcessProgress); }
			set
			{
				// After the stored value changes, the whole state is recalculated. The depth table
				// is reset only when the new position is zero.
				SetValue(ProcessProgress, value, v => _ProcessProgress = v.Ticks);
				Recalculate(Position == TimeSpan.Zero);
			}
		}

		[Browsable(false)]
		public double TrippingFlowDistribution
		{
			get
			{
				return trippingFlowDistribution;
			}
		}

		/// <summary>
		/// Starts a batch: Recalculate calls made until EndCalculations raise no notifications.
		/// </summary>
		public void BeginCalculations()
		{
			silentCalculations = true;
		}

		public void EndCalculations()
		{
			silentCalculations = false;
			// A single notification with an empty property name ends the batch in place of the
			// ones suppressed during it.
			_PropertyChanged(string.Empty);
		}

		/// <summary>
		/// Apdejtuje sve sto zavisi od trenutne pozicije. Koristi se za azuriranje simulacije
		/// </summary>
		/// <returns>Rezultat da li je uspesno azurirano</returns>
		public bool Recalculate(bool aResetDataByDepth = false)
		{
			// Returns false without doing anything while notifications are locked or between
			// BeginUpdate and EndUpdate. Callers must finish the update before the state becomes
			// current.
			if (notificationsLocked || updating)
			{
				return false;
			}

			try
			{
				// Errors logged at or after the current position are removed first, so the checks
				// below do not duplicate entries from an earlier pass over the same time.
				SinchronizeErrorsLog();

				// External checks run before the interval, wellbore and initial-depth checks. A
				// check that raises SimulationErrorException ends the pass in the first catch,
				// which returns false and adds no log entry.
				PreCheck.ForEach(t => SimulationError.HandleError(this, t));

				SimulationError.HandleError(this, new IntervalController(this));
				SimulationError.HandleError(this, new MissingDataController(SEType.Critical, Interval, nameof(Interval.Wellbore)));
				SimulationError.HandleError(this, new InitialDepthController(this));

				// At position zero the initial components are rebuilt from the project for the
				// clamped initial depth, and the well construction follows. At later positions the
				// construction is rebuilt after the operation is chosen, because hole depth and
				// bit position come from operation progress.
				if (Position == TimeSpan.Zero)
				{
					InitialComponents.DeleteAll();
					global::SimulatorModel.Project.BuildWellConstruction(Project, InitialComponents, Interval, _CorrectedInitialDepth);
					UpdateWC();
				}

				// SetActiveOperation clears the cached operation, so ActiveOperation is found
				// again for the current Position. UpdateDrillingParameters then copies the current
				// activity's values.
				SetActiveOperation();
				UpdateDrillingParameters();

				if (Position > TimeSpan.Zero)
				{
					UpdateWC();
				}

				if (ActiveOperation != null)
				{
					ActiveOperation.HandleError(this);
				}

				// Order matters here. Fluid placement needs the well construction. The depth table
				// needs the fluid segments. The well-construction hydraulics and summaries read
				// the depth table. Temperatures come last because the adapter uses the filled
				// depth rows.
				UpdatePumpedMuds();

				UpdateDataByDepth_New(aResetDataByDepth);

				UpdateWCData();
				UpdateOthers();
				UpdateTimeLog();

				UpdateTemperatureData();

				return true;
			}
			catch (SimulationErrorException)
			{
				//error nece biti zabelezena
				//direktan fall through
				return false;
			}
			catch (ApplicationException e)
			{
				// Any other ApplicationException, including the open-end tripping failure and the
				// bit-position failure in UpdateWC, is logged as a critical error with code -1 and
				// the exception message.
				SimulationError se = Errors.Add();
				se._ErrorType = SEType.Critical;
				se._Description = e.Message;
				se._Code = -1;

				return false;
			}
			finally
			{
				// Runs after success and after both failure paths, so listeners are notified even
				// when the pass failed, unless a batch is open.
				if (!silentCalculations)
				{
					_PropertyChanged(string.Empty);
					Recalculated?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		private void UpdateTemperatureData()
		{
			// Only the two dynamic temperature profiles use the adapter. Other profiles get their
			// temperatures while the depth table is built.
			if (TemperatureProfile == TemperatureProfile.DynamicWithFloatIntlet || TemperatureProfile == TemperatureProfile.DynamicWithConstantInlet)
			{
				if (HTAdapter == null)
				{
					// HTAdapter can't use DataByDepth before first update of DataByDepth list
					HTAdapter = new HTAdapter(this);

					// An adapter created at a later position restores its stored state before
					// recalculating. At position zero it is reset instead.
					if (Position != TimeSpan.Zero)
					{
						HTAdapter.Restore();
					}
				}
				if (Position == TimeSpan.Zero)
				{
					HTAdapter.Reset();
				}
				else
				{
					HTAdapter.Recalculate();
				}
			}
		}

		/// <summary>
		/// Appends one fluid segment to FluidsInHole. OD and ID are kept as given, and the
		/// placement code divides diameters by 1000 before each volume call.
		/// </summary>
		private MudDetail AddMudData(double aOD, double aID, double aTop, double aBottom, MudPortion aMudPortion, InsideWellLocation aLocation)
		{
			MudDetail data = FluidsInHole.Add();
			data._OD = aOD;
			data._ID = aID;
			data._TopMD = aTop;
			data._BottomMD = aBottom;
			data._MudPortion = aMudPortion;
			data._Location = aLocation;

			return data;
		}

		/// <summary>
		/// Ova procedura mudi ceo dictionary izmedju PumpedMuds i FluidsInHole
		/// </summary>
		private void UpdatePumpedMuds()
		{
			// Runs in two phases. First, PumpedMuds is rebuilt in pumping order: the initial
			// fluids, then whatever each operation has pumped up to the current progress. Second,
			// those volumes are laid out as FluidsInHole segments, starting with the newest.
			PumpedMuds.BeginUpdate();
			try
			{
				PumpedMuds.DeleteAll();

				SimulationError.HandleError(this, new FluidsInHoleController(this));
				foreach (var fs in InitialFluids)
				{
					// Initial fluids with no fluid or no fluid type are left out of the pumped
					// list.
					if (fs.Fluid != null && fs.Fluid.FluidType != null)
					{
						MudPortion mp = PumpedMuds.Add();
						mp.ReadFrom(fs.Fluid, new ReadContext(fs.Fluid, Context));
						mp._Name = fs.Fluid.FluidType.Name;
						mp._Volume = fs._Volume;
					}
				}

				// Each operation gets the remaining elapsed time capped at its duration. For
				// example, with progress 5 h and operations of 2 h and 4 h, the first gets 2 h and
				// leaves 3 h, then the second gets 3 h and the loop stops at zero.
				TimeSpan time = ProcessProgress;
				foreach (DrillingOperation da in Operations)
				{
					TimeSpan dioai = da._OperationDuration;
					if (time <= dioai)
					{
						da.AddMudData(time, this);
					}
					else
					{
						da.AddMudData(dioai, this);
					}

					time -= da._OperationDuration;

					if (time <= TimeSpan.Zero)
					{
						break;
					}
				}

				// Weight, rheology model and Fann readings are checked for every pumped portion
				// after the list is complete.
				PumpedMuds.ForEach(t => SimulationError.HandleError(this, new MudWeightController(t)));
				PumpedMuds.ForEach(t => SimulationError.HandleError(this, new RheologyModelController(t)));
				PumpedMuds.ForEach(t => SimulationError.HandleError(this, new MPFannReadingsController(t)));
			}
			finally
			{
				PumpedMuds.EndUpdate();
			}

			FluidsInHole.BeginUpdate();
			FluidsInHole.Clear();
			try
			{
				InsideWellLocation location = InsideWellLocation.InsidePipe;
				double pos = 0;

				// Runs from newest to oldest. The last pumped portion sits at the top of the
				// string, so placement starts at depth 0 inside the pipe and pushes older fluid
				// further down and around.
				for (int i = PumpedMuds.Count - 1; i >= 0; i--)
				{
					MudPortion mpf = PumpedMuds[i];

					// Zero-volume portions take no space. The oldest portion is still placed
					// because it fills whatever the newer portions leave.
					if (mpf._Volume == 0 && mpf != PumpedMuds.FirstOrDefault())
					{
						continue;
					}

					double cv = mpf._Volume;

					// The oldest portion is treated as unlimited so that it fills the rest of the
					// well. When the bit is off bottom, every portion is unlimited, so the first
					// one placed fills every space it reaches.
					if (mpf == PumpedMuds.FirstOrDefault() || WellConstruction._BitDepth != WellConstruction._HoleDepth)
					{
						cv = double.MaxValue;
					}

					if (location == InsideWellLocation.InsidePipe)
					{
						#region Inside Pipes
						foreach (WCPipeSection wps in WellConstruction.PipeSections)
						{
							if (cv <= 0)
							{
								break;
							}
							if (wps._Bottom <= pos)
							{
								continue;
							}

							// Length from the current position to this section's bottom. If the
							// whole cylinder fits in the remaining volume, it is taken whole.
							// Otherwise the length is scaled by volume: a section holding 10 with
							// 4 left over 100 length units gives a segment 40 long.
							double baseDepth = wps._Bottom - pos;
							//Polje celo unutar deonice cevi

							double baseite = CalcLibrary.Volume.Cilinder(wps._Pipe._ID / 1000, baseDepth);

							if (baseite <= cv) //cela deonica u ovom polju
							{
								AddMudData(wps._Pipe._ID, 0, pos, wps._Bottom, mpf, location);

								cv -= baseite;
								pos = wps._Bottom;
							}
							else//deonica u delu polja
							{
								baseDepth = cv / baseite * baseDepth;
								AddMudData(wps._Pipe._ID, 0, pos, pos + baseDepth, mpf, location);
								pos += baseDepth;
								cv = 0;
							}
						}
						// Fluid still left after the whole string continues below the bit.
						if (cv > 0)
						{
							location = InsideWellLocation.UnderBit;
						}
						#endregion
					}
					if (location == InsideWellLocation.UnderBit && cv > 0)
					{
						#region Under bit
						// Below the bit the hole sections are walked downward from the current
						// position, using the hole diameter as the cylinder size.
						foreach (HoleSection ws in WellConstruction.HoleSections)
						{
							if (cv <= 0)
							{
								break;
							}
							if (ws._Bottom <= pos)
							{
								continue;
							}

							double baseDepth = ws._Bottom - pos;
							//Polje celo unutar deonice cevi

							double baseite = CalcLibrary.Volume.Cilinder(ws._Diameter / 1000, baseDepth);

							if (baseite <= cv) //cela deonica u ovom polju
							{
								AddMudData(ws._Diameter, 0, pos, ws._Bottom, mpf, location);

								cv -= baseite;
								pos = ws._Bottom;
							}
							else//deonica u delu polja
							{
								baseDepth = cv / baseite * baseDepth;
								AddMudData(ws._Diameter, 0, pos, pos + baseDepth, mpf, location);
								pos += baseDepth;
								cv = 0;
							}
						}
						// Whatever is left turns up into the annulus, so the position jumps back
						// to bit depth.
						if (cv > 0)
						{
							location = InsideWellLocation.InsideAnnulas;
							pos = WellConstruction._BitDepth;
						}
						#endregion
					}
					if (location == InsideWellLocation.InsideAnnulas && cv > 0)
					{
						#region Inside Annulas
						// Annular sections are walked in reverse list order, with the position
						// decreasing. Each segment runs from the section top up to the current
						// position, using the OD and ID annular volume.
						for (int i1 = WellConstruction.AnnularSections.Count - 1; i1 >= 0; i1--)
						{
							if (cv <= 0)
							{
								break;
							}
							AnnularSection ann = WellConstruction.AnnularSections[i1];
							if (ann._Top >= pos)
							{
								continue;
							}

							double baseDepth = pos - ann._Top;
							//Polje celo unutar deonice cevi

							double baseite = CalcLibrary.Volume.Cilinder(ann._OD / 1000, ann._ID / 1000, baseDepth);

							if (baseite <= cv) //cela deonica u ovom polju
							{
								AddMudData(ann._OD, ann._ID, ann._Top, pos, mpf, location);

								cv -= baseite;
								pos = ann._Top;
							}
							else//deonica u delu polja
							{
								baseDepth = cv / baseite * baseDepth;
								AddMudData(ann._OD, ann._ID, pos - baseDepth, pos, mpf, location);
								pos -= baseDepth;
								cv = 0;
							}
						}
						#endregion
					}
					// Once the annulus is filled to the surface, older portions have no room, so
					// the loop stops.
					if (location == InsideWellLocation.InsideAnnulas && pos <= 0)
					{
						//Prekidamo, dalje nema potrebe za azurianjem...
						break;
					}
				}
			}
			finally
			{
				FluidsInHole.EndUpdate();
			}
		}

		private void SetActiveOperation()
		{
			// Missing operations are a critical error. Clearing the cache below makes
			// ActiveOperation search again for the current Position.
			SimulationError.HandleError(this, new MissingDataController(SEType.Critical, this, nameof(Operations)));

			DrillingOperation last = activeOperation;
			activeOperation = null;
			// The operation is validated only when it differs from the one before or at position
			// zero, so it is not validated again on every time step.
			if (ActiveOperation != last || Position == TimeSpan.Zero)
			{
				if (ActiveOperation != null)
				{
					SimulationError.HandleError(this, new ValidationController(ActiveOperation));
				}
			}
		}

		public double GetDynamicPressure(SectionData aData)
		{
			// Annulus rows add the accumulated annular loss to their pressure. Pipe rows combine
			// their pressure with standpipe pressure, surface equipment loss, back pressure, and
			// the pipe losses summed from the row down to the bit, including downhole equipment
			// losses.
			DepthData dd = aData.Owner;
			if (aData is AnnularSectionData) //IsAnnulase
			{
				return CirculatingPressure.Annulus(aData._Pressure, dd.InsideAnnulas._OverbalancePressure);
			}

			DepthData bitData = DataByDepth.FirstOrDefault(t => t.BitPosition);

			double addLoss = CirculatingPressure.CumulativePipeLoss(WellConstruction.PipeSections, t => t._Bottom, t => t.Hydraulics._PressureLoss, dd._MD, bitData?._MD, HydraulicsSummary._DownholeEquipmentPressureLosses);

			return CirculatingPressure.Pipe(aData._Pressure, HydraulicsSummary._StandPipePressure, HydraulicsSummary._SurfaceEquipmentPressureLoss, DrillingParameters._BackPressure, addLoss);
		}

		/// <summary>
		/// Get calculated densities for each depth for the coupling
		/// </summary>
		///
		/// <returns>active circulating densities</returns>
		///
		public CirculatingDensityProfile GetCirculatingDensities()
		{
			// For each depth row, CouplingPressure chooses between the dynamic and the static
			// pressure, depending on HasDynamicPressure. The chosen pressure is converted from kPa
			// to bar and passed with the row's mud and temperature to the PVT density calculation,
			// separately for pipe and annulus.
			int n = DataByDepth.Count;

			double[] depths = new double[n];

			double[] pipeLMW = new double[n];
			double[] annulusLMW = new double[n];

			for (int i = 0; i < n; i++)
			{
				DepthData dd = DataByDepth[i];

				depths[i] = dd._MD;
				double pipeDynamic = CirculatingPressure.CouplingPressure(
					HasDynamicPressure(dd.InsidePipe),
					GetDynamicPressure(dd.InsidePipe),
					dd.InsidePipe._Pressure);
				double annulusDynamic = CirculatingPressure.CouplingPressure(
					HasDynamicPressure(dd.InsideAnnulas),
					GetDynamicPressure(dd.InsideAnnulas),
					dd.InsideAnnulas._Pressure);

				pipeLMW[i] = CalcLibrary.PVT.Calculator.CalculateDensity(GetInsidePipeMud(dd), CalcLibrary.Converter.Pressure.kPa_To_Bar(pipeDynamic), dd.InsidePipe._Temperature);
				annulusLMW[i] = CalcLibrary.PVT.Calculator.CalculateDensity(GetInsideAnnulasMud(dd), CalcLibrary.Converter.Pressure.kPa_To_Bar(annulusDynamic), dd.InsideAnnulas._Temperature);
			}

			return new CirculatingDensityProfile(depths, pipeLMW, annulusLMW);
		}

		/// <summary>
		/// Executes LMW coupling using fixed-point iteration on (depth, density)
		/// </summary>
		///
		/// <returns>If simulator has converged</returns>
		///
		public CouplingResult CoupleDensityToCirculatingPressure()
		{
			return CoupleDensityToCirculatingPressure(() => Recalculate());
		}

		/// <summary>
		/// Coupling limits: at most 20 iterations and a tolerance of 0.01. Code 131 marks the
		/// warning logged when coupling does not converge.
		/// </summary>
		public const int CouplingMaxIterations = 20;
		public const double CouplingTolerance = 0.01;
		public const int CouplingNotConvergedCode = 131;

		/// <summary>
		/// Executes LMW coupling using fixed-point iteration on (depth, density)
		/// </summary>
		///
		/// <returns>If simulator has converged</returns>
		public CouplingResult CoupleDensityToCirculatingPressure(Func<bool> aRecalculate)
		{
			Stopwatch sw = Stopwatch.StartNew();

			// With no positive flow rate, coupling is skipped and reported as converged after zero
			// iterations with state NoFlow.
			if (DrillingParameters._FlowRate <= 0)
			{
				SetCouplingState(CouplingState.NoFlow);
				return new CouplingResult(true, 0, 0) { Milliseconds = sw.ElapsedMilliseconds };
			}

			CouplingResult result;
			string reason = null;
			try
			{
				// Iterate passes each density profile it produces to the second delegate. That
				// delegate stores the profile so that the following recalculation builds the depth
				// table with those fixed densities.
				result = CirculatingPressure.Iterate(
					GetCirculatingDensities,
					t =>
					{
						circulatingDensities = t;
						return aRecalculate();
					},
					CouplingMaxIterations, CouplingTolerance);
			}
			catch (Exception e)
			{
				result = new CouplingResult(false, 0, double.PositiveInfinity);
				reason = e.Message;
			}

			// On non-convergence, or on an exception during iteration, the fixed profile is
			// dropped and the state is recalculated once without it. That recalculated state is
			// what stays, and a warning records the iterations, the residual and any exception
			// text.
			if (!result.Converged)
			{
				circulatingDensities = null;
				aRecalculate();
				result.FellBack = true;

				SimulationError se = Errors.Add();
				se._ErrorType = SEType.Warning;
				se._Code = CouplingNotConvergedCode;
				se._Description = string.Format(Resources.LMWCouplingNotConverged_F2, result.Iterations, result.Residual)
					+ (reason != null ? " " + reason : string.Empty);
			}

			// State ends as FellBack after a failed coupling and On after a converged one.
			SetCouplingState(result.FellBack ? CouplingState.FellBack : CouplingState.On);
			result.Milliseconds = sw.ElapsedMilliseconds;
			return result;
		}

		public void ResetCirculatingDensities()
		{
			circulatingDensities = null;
			SetCouplingState(CouplingState.Off);
		}

		[NotMapped]
		[Browsable(false)]
		public CouplingState LMWCouplingState { get; private set; }

		[NotMapped]
		[Browsable(false)]
		public string LMWCouplingStateText
		{
			get { return CouplingStateText(LMWCouplingState); }
		}

		public static string CouplingStateText(CouplingState aState)
		{
			switch (aState)
			{
				case CouplingState.On: return Resources.LMWCouplingStateOn;
				case CouplingState.NoFlow: return Resources.LMWCouplingStateNoFlow;
				case CouplingState.FellBack: return Resources.LMWCouplingStateFellBack;
				default: return Resources.LMWCouplingStateOff;
			}
		}

		private void SetCouplingState(CouplingState aState)
		{
			// Notifies only on a real change, through SkipItemChanged with the derived text
			// property.
			if (LMWCouplingState != aState)
			{
				LMWCouplingState = aState;
				_PropertyChanged(new SkipItemChanged("LMWCouplingStateText"));
			}
		}

		public bool HasDynamicPressure(SectionData aData)
		{
			// Annulus rows always count as dynamic. Pipe rows depend on their bit-position flag (0
			// above, 1 at, 2 below the bit, as set in UpdateDataByDepth_New), the flow rate and
			// the column speed. A row without an owner uses flag 0.
			if (aData is AnnularSectionData) //IsAnnulase
			{
				return true;
			}

			DepthData dd = aData.Owner;

			return CirculatingPressure.PipeIsDefined(dd?._BitPosition ?? 0, DrillingParameters._FlowRate, DrillingParameters._ColumnSpeed);
		}

		private void UpdateOthers()
		{
			// Bottom values come from the deepest depth row. Pore and fracture equivalents at hole
			// TVD are shifted by the safety margin. For example, pore 1.20 with margin 0.05 gives
			// 1.25, and fracture 1.60 gives 1.55.
			DensitiesAtBottom._ECD = DataByDepth.LastOrDefault().InsideAnnulas._ECD;
			DensitiesAtBottom._ESD = DataByDepth.LastOrDefault().InsideAnnulas._ESD;
			DensitiesAtBottom._LMW = DataByDepth.LastOrDefault().InsidePipe._LMW;
			DensitiesAtBottom._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, WellConstruction._HoleTVD, true) + _ECDSafetyMargin;
			DensitiesAtBottom._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, WellConstruction._HoleTVD, true) - _ECDSafetyMargin;

			double? tvd = WellConstruction._ShoeTVD;

			// Shoe values exist only when the construction has a shoe TVD. Densities and pressure
			// are interpolated from the depth rows at the shoe MD.
			if (tvd != null)
			{
				DensitiesAtShoe._ECD = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._ECD, WellConstruction._ShoeMD.Value);
				DensitiesAtShoe._ESD = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._ESD, WellConstruction._ShoeMD.Value);
				DensitiesAtShoe._LMW = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._LMW, WellConstruction._ShoeMD.Value);
				DensitiesAtShoe._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, tvd.Value, true) + _ECDSafetyMargin;
				DensitiesAtShoe._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, tvd.Value, true) - _ECDSafetyMargin;
				if (DensitiesAtShoe._ECD != null)
				{
					DensitiesAtShoe._StaticPressure = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._Pressure, WellConstruction._ShoeMD.Value);
					// Dynamic shoe pressure adds the annular section losses summed up to the shoe
					// MD to the interpolated static pressure.
					DensitiesAtShoe._DynamicPressure = DensitiesAtShoe._StaticPressure + WellConstruction.AnnularSections.Sum(t => t._Bottom, t => t.Hydraulics._PressureLoss, WellConstruction._ShoeMD.Value);
				}
			}

			DepthData bitData = DataByDepth.FirstOrDefault(t => t.BitPosition);

			if (bitData != null)
			{
				// Imbalance at the bit is the annulus pressure minus the pipe pressure, plus back
				// pressure.
				HydraulicsSummary._PressureImbalance = bitData.InsideAnnulas._Pressure - bitData.InsidePipe._Pressure + DrillingParameters._BackPressure;
			}

			HydraulicsSummary._SurfaceEquipmentPressureLoss = WellConstruction.SurfaceEquipment.Sum(t => t.Hydraulics._PressureLoss);
			HydraulicsSummary._DrillStringPressureLoss = WellConstruction.PipeSections.Sum(t => t.Hydraulics._PressureLoss);
			HydraulicsSummary._AnnulusPressureLoss = WellConstruction.AnnularSections.Sum(t => t.Hydraulics._PressureLoss);

			DensitiesAtBottom._StaticPressure = DataByDepth.LastOrDefault().InsideAnnulas._Pressure;
			DensitiesAtBottom._DynamicPressure = DataByDepth.LastOrDefault().InsideAnnulas._Pressure + HydraulicsSummary._AnnulusPressureLoss;

			// Recomputed from zero on every pass. Only downhole equipment that passes its
			// controller adds its loss at the bit mud, plus the differential pressure. If no row
			// is at the bit, the total stays zero.
			HydraulicsSummary._DownholeEquipmentPressureLosses = 0;
			DepthData bitPos = DataByDepth.FirstOrDefault(t => t.BitPosition);
			if (bitPos != null)
			{
				foreach (DSDownholeEquipment de in Column.DownholeEquipment)
				{
					if (SimulationError.HandleError(this, new DownholeEquipmentController(de)) == 0)
					{
						HydraulicsSummary._DownholeEquipmentPressureLosses += de.Converter.GetPressureLoss(DrillingParameters._FlowRate, bitPos.InsidePipe.MudInside.RheologyModel, bitPos.InsidePipe._LMW, bitPos.InsidePipe);
					}
				}

				HydraulicsSummary._DownholeEquipmentPressureLosses += DrillingParameters._DifferentialPressure;
			}

			if (DrillingParameters._FlowRate > 0)
			{
				SimulationError.HandleError(this, new TFAController(this));
			}

			// The required minimum flow rate is the largest over all depth rows, or 0 when the
			// table is empty.
			HoleCleaning._MinFlowRate = DataByDepth.Count > 0 ? DataByDepth.Max(t => t.InsideAnnulas._MinFlowRate) : 0;
		}

		private void UpdateDrillingParameters()
		{
			// The current activity writes into the one shared DrillingParameters object. With no
			// activity, the previous values stay in place.
			DrillingOperation o = CurrentActivity;
			if (o != null)
			{
				o.Write(DrillingParameters);
			}
		}

		private void SinchronizeErrorsLog()
		{
			if (_AccumulateErrors)
			{
				return;
			}

			Errors.BeginUpdate();
			try
			{
				// Removes from the end while the newest error's time is at or after Position. This
				// relies on errors being appended in time order.
				while (Errors.LastOrDefault() != null && Errors.LastOrDefault().Time >= Position)
				{
					Errors.Delete(Errors.LastOrDefault());
				}
			}
			finally
			{
				Errors.EndUpdate();
			}
		}

		private void UpdateTimeLog()
		{
			TimeLog.BeginUpdate();

			try
			{
				// Records later than Position are dropped. A record is added only when the newest
				// remaining one is earlier, and the newest record is then refreshed. For example,
				// with records at 0, 3 and 6 min and Position at 3, the 6 min record is removed
				// and the 3 min record is read again. At 4.5 a new record is added.
				while (TimeLog.LastOrDefault() != null && TimeLog.LastOrDefault().Time > Position)
				{
					TimeLog.Delete(TimeLog.LastOrDefault());
				}
				if (TimeLog.LastOrDefault() == null || TimeLog.LastOrDefault().Time < Position)
				{
					TimeLog.Add();
				}
				TimeLog.LastOrDefault().ReadData();
			}
			finally
			{
				TimeLog.EndUpdate();
			}
		}

		private void UpdateWCData()
		{
			DrillingOperation od = CurrentActivity;
			WellConstruction.SurfaceEquipment.BeginUpdate();
			try
			{
				// Surface equipment with a positive diameter is modelled as a disk-area pipe
				// carrying the mud of the shallowest depth row, with no extra options.
				foreach (SESection se in WellConstruction.SurfaceEquipment)
				{
					if (se._Diameter > 0)
					{
						PipeSectionData pipeInside = DataByDepth.FirstOrDefault().InsidePipe;
						od.UpdateHydraulic(se.Hydraulics, se._Diameter, CalcLibrary.Area.Disk(se._Diameter), se._Length, pipeInside.MudInside.RheologyModel, pipeInside._LMW, pipeInside, HydraulicCalculationOptions.None);
					}
				}
			}
			finally
			{
				WellConstruction.SurfaceEquipment.EndUpdate();
			}

			WellConstruction.PipeSections.BeginUpdate();
			try
			{
				foreach (WCPipeSection ps in WellConstruction.PipeSections)
				{
					ps.ReadHydraulic(this);
				}

				double returnLoss = 0;
				// Running sum of annular losses in list order. Each section's ECD is the ESD at
				// its bottom plus the density equivalent of that sum at its bottom TVD, with the
				// loss scaled by 1000 before the conversion.
				foreach (AnnularSection ann in WellConstruction.AnnularSections)
				{
					ann.ReadHydraulic(this);
					returnLoss += ann.Hydraulics._PressureLoss;
					ann._ECD = DepthData.GetESDAtDepth(DataByDepth, ann._Bottom, v => v.InsideAnnulas) + CalcLibrary.Hydraulic.Calculator.PressureToDensity(returnLoss * 1000, ann._BottomTVD);
				}

				DataByDepth.BeginUpdate();
				try
				{
					DataByDepth.ForEach(t =>
					{
						// Each row's overbalance is the sum of annular losses down to its MD. ECD
						// adds that loss as an equivalent density only when TVD is positive, which
						// avoids converting at zero TVD.
						t.InsideAnnulas._OverbalancePressure
							= WellConstruction.AnnularSections.Sum(v => v._Bottom, v => v.Hydraulics._PressureLoss, t._MD);

						if (t._TVD > 0.0)
						{
							t.InsideAnnulas._ECD = t.InsideAnnulas._ESD
								+ CalcLibrary.Hydraulic.Calculator.PressureToDensity(t.InsideAnnulas._OverbalancePressure * 1000, t._TVD);
						}
					});
				}
				finally
				{
					DataByDepth.EndUpdate();
				}
			}
			finally
			{
				WellConstruction.PipeSections.EndUpdate();
			}

			WellConstruction._PropertyChanged(string.Empty);
		}

		public CalcLibrary.PVT.IMudData GetInsidePipeMud(CalcLibrary.PVT.IItem aDepthPoint)
		{
			// Takes the first pipe or under-bit segment that covers the row's MD. Its PVT details
			// are used when the PVT controller accepts them, and otherwise a fallback fluid built
			// from the mud weight is used.
			double md = (aDepthPoint as DepthData)._MD;
			MudDetail mud = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsideAnnulas && t._TopMD <= md && t._BottomMD >= md);
			if (SimulationError.HandleError(this, new PVTDataController(mud.MudPortion)) == 0)
			{
				return mud.MudPortion.Details as CalcLibrary.PVT.IMudData;
			}
			return new NotSupportedPVTFluid(mud.MudPortion._MudWeight);
		}

		public CalcLibrary.PVT.IMudData GetInsideAnnulasMud(CalcLibrary.PVT.IItem aDepthPoint)
		{
			// Rows above the air gap get air at the project surface temperature. Rows outside any
			// hole section get sea water, and the segment lookup is skipped for both.
			if ((aDepthPoint as DepthData)._HoleType == WCDetailType.DeepWater)
			{
				return new CalcLibrary.PVT.Air(Project._SurfaceTemperature);
			}
			if ((aDepthPoint as DepthData)._HoleType == WCDetailType.SeaWater)
			{
				return new CalcLibrary.PVT.SeaWater();
			}

			double md = (aDepthPoint as DepthData)._MD;

			// When no annulus or under-bit segment covers the MD, the deepest pipe segment's mud
			// is used instead.
			MudDetail mud = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsidePipe && t._TopMD <= md && t._BottomMD >= md);
			if (mud == null)
			{
				mud = FluidsInHole.LastOrDefault(t => t._Location == InsideWellLocation.InsidePipe);
			}

			if (SimulationError.HandleError(this, new PVTDataController(mud.MudPortion)) == 0)
			{
				return mud.MudPortion.Details as CalcLibrary.PVT.IMudData;
			}
			return new NotSupportedPVTFluid(mud.MudPortion._MudWeight);
		}


		/// <summary>
		/// Fills a newly added depth row with values that depend only on its depth: TVD, hole
		/// geometry, pore and fracture equivalents, wellbore data and starting temperatures. At MD
		/// 0 both pressures start at 1 bar plus back pressure.
		/// </summary>
		private void FillConstantWithTimeData(DepthData aData)
		{

			aData._TVD = Interval.Wellbore.GetTVD(aData._MD);
			if (aData._MD == 0)
			{
				aData.InsideAnnulas._Pressure = CalcLibrary.Converter.Pressure.Bar_To_kPa(1) + DrillingParameters._BackPressure;
				aData.InsidePipe._Pressure = CalcLibrary.Converter.Pressure.Bar_To_kPa(1) + DrillingParameters._BackPressure;
			}

			HoleSection hs = WellConstruction.HoleSections.FirstOrDefault(t => t._Top <= aData._MD && t._Bottom >= aData._MD);

			if (hs != null)
			{
				aData._HoleDiameter = hs._Diameter;
				// In open hole, the diameter is multiplied by the washout factor at that depth and
				// rounded to one decimal.
				if (hs.SectionType == WCDetailType.OpenHole)
				{
					WashoutFactorController washout = new WashoutFactorController(this, aData._MD);
					SimulationError.HandleError(this, washout);
					aData._HoleDiameter = Math.Round(aData._HoleDiameter * washout.BitSizeMultiplier, 1);
				}
				aData._HoleType = hs._SectionType;
			}
			else if (aData._MD < Project.Rig._AirGap)
			{
				aData._HoleType = WCDetailType.DeepWater;
			}
			else
			{
				aData._HoleType = WCDetailType.SeaWater; //irelevant type
			}

			aData._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, aData._TVD, true);
			aData._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, aData._TVD, true);

			SimulationError.HandleError(this, new OperationWindowController(aData));
			Interval.Wellbore.FillIntermediate(aData);

			// The InletTemperature profile uses the initial inlet temperature everywhere. Other
			// profiles start from the geothermal profile at the row's TVD, or from the last point
			// of the profile when the geothermal check fails.
			if (TemperatureProfile == TemperatureProfile.InletTemperature)//ovde je ugradjen i static inlet
			{
				aData.InsidePipe._Temperature = _InitialInletTemperature;
				aData.InsideAnnulas._Temperature = _InitialInletTemperature;
			}
			else // i setovacu se u svakom updateu
			{
				if (SimulationError.HandleError(this, new GeothermalTemperatureController(aData)) == 0)
				{
					aData.InsidePipe._Temperature = Project.TemperatureProfile.GetTemperatureAtDepth(aData._TVD);
				}
				else// global resource surface temperature
				{
					aData.InsidePipe._Temperature = Project.TemperatureProfile.LastOrDefault()._Temperature;
				}

				aData.InsideAnnulas._Temperature = aData.InsidePipe._Temperature;
			}
		}

		/// <summary>
		/// Setuje holecleaning parametre, za sada se koristi za poziciju pre svega
		/// </summary>
		public void UpdateHoleCleaning()
		{

			// Nothing is done for casing strings, or when the cuttings option is not enabled in
			// HCOptions.
			if (Column._ColumnType == ColumnType.CasingString)
			{
				return;
			}

			if ((HCOptions & HydraulicCalculationOptions.Cuttings) != HydraulicCalculationOptions.Cuttings)
			{
				return;
			}

			// At position zero the feeding-concentration list starts empty, and the drilling
			// solids are validated.
			if (Position == TimeSpan.Zero)
			{
				FCDistribution.DeleteAll();
				SimulationError.HandleError(this, new ValidationController(DrillingSolids));
			}

			DrillingOperation roa = CurrentActivity;

			foreach (DepthData dd in DataByDepth)
			{
				roa.UpdateHoleCleaning(dd, this);

				try
				{
					// The annular area is divided by 1,000,000 before the velocity calculation.
					// Any failure while computing CCI leaves 0 for that row.
					dd.InsideAnnulas._CCI = CalcLibrary.HoleCleaning.Calculator.GetCCI(CalcLibrary.Hydraulic.Calculator.GetVelocity(CalcLibrary.Area.Annulus(dd._HoleDiameter, dd._PipeOD) / 1000000, DrillingParameters._FlowRate), dd.InsideAnnulas.MudInside._MudWeight, dd.InsideAnnulas.R600, dd.InsideAnnulas.R300);
				}
				catch
				{
					dd.InsideAnnulas._CCI = 0;
				}
			}

			// A transport-efficiency error stops the update. Rows keep the values computed above.
			if (SimulationError.HandleError(this, new TransportEffeciencyController(this)) != 0)
			{
				return;
			}

			if (UseStaticCuttingsConcentration || Position == TimeSpan.Zero)
			{
				return;
			}

			// Compares the previous time record's flow with the current flow. When circulation
			// stops, the current cuttings profile is snapshotted as one entry at each depth where
			// the concentration changes. When circulation resumes, each entry is scaled by the
			// transport efficiency at its depth, for example 4 × 80/100 = 3.2.
			double lastFlowRate = TimeLog.LastOrDefault()._FlowRate;
			if (lastFlowRate > 0 && DrillingParameters._FlowRate == 0) //asendding pipe
			{
				FCDistribution.DeleteAll();

				double lastSOC = 0;
				foreach (DepthData ddi in DataByDepth)
				{
					if (lastSOC != ddi.InsideAnnulas._CuttingsVolume)
					{
						FeedingConcentration fc = FCDistribution.Add();
						fc._Concentration = lastSOC = ddi.InsideAnnulas._CuttingsVolume;
						fc._TopMD = ddi._MD;
					}
				}
			}
			else if (lastFlowRate == 0 && DrillingParameters._FlowRate > 0) // setting slips
			{
				foreach (FeedingConcentration fc1 in FCDistribution)
				{
					DepthData ddi1 = DataByDepth.FirstOrDefault(t => t._MD >= fc1._TopMD);
					if (ddi1 != null)
					{
						fc1._Concentration *= ddi1.InsideAnnulas._TransportEfficiency / 100;
					}
				}
			}

			// While circulating, a new entry at the last recorded hole MD is added only when the
			// feeding concentration from ROP, washout-adjusted bit size and flow rate differs from
			// the newest entry.
			if (DrillingParameters._FlowRate > 0)
			{
				double bitSize = Column._GetBitSize(Interval, true) ?? 0;
				WashoutFactorController washout = new WashoutFactorController(this, WellConstruction._BitDepth);
				bitSize *= washout.BitSizeMultiplier;
				double feedingconcentration = CalcLibrary.HoleCleaning.Calculator.GetFeedingConcentration(DrillingParameters._ROP, bitSize, DrillingParameters._FlowRate);
				if (FCDistribution.LastOrDefault() == null || FCDistribution.LastOrDefault()._Concentration != feedingconcentration)
				{
					FeedingConcentration fcf = FCDistribution.Add();
					fcf._TopMD = TimeLog.LastOrDefault()._HoleMD;
					FCDistribution.UpdatePosition(fcf);
					fcf._Concentration = feedingconcentration;

				}
			}

			// Rows whose velocity is at or below this threshold are skipped when fronts are moved,
			// which keeps the time divisions away from near-zero speeds.
			const double minVelocity = 0.00001;

			// While circulating, each front moves up by mud velocity × efficiency over the elapsed
			// minutes, crossing rows one by one. For example, at TopMD 1000, velocity 20 and
			// efficiency 50 %, 5 min gives 950. If the next row up is at 980, crossing it costs
			// 20/10 = 2 min, so the top becomes 980 and 3 min remain. An entry with no row left
			// above is deleted.
			if (DrillingParameters._FlowRate > 0) // calculate under going umodeltujemo again
			{
				bool cuttsOver = false;
				for (int i = FCDistribution.Count - 1; i >= 0; i--)
				{
					FeedingConcentration lFC = FCDistribution[i];
					if (cuttsOver)
					{
						FCDistribution.Remove(lFC);
						continue;
					}
					double intervalMin = (Position.TotalMinutes - TimeLog.LastOrDefault().Time.TotalMinutes);
					DepthData ldd = DataByDepth.FirstOrDefault(t => t._MD >= lFC._TopMD && t.InsideAnnulas._MudVelocity > minVelocity);
					if (ldd == null)
					{
						ldd = DataByDepth.LastOrDefault();
					}

					while (intervalMin > 0)
					{
						double size = lFC._TopMD - ldd.InsideAnnulas._MudVelocity * ldd.InsideAnnulas._TransportEfficiency / 100 * intervalMin;
						ldd = DataByDepth.LastOrDefault(t => t._MD < ldd._MD && t.InsideAnnulas._MudVelocity > minVelocity);
						if (ldd == null)
						{
							FCDistribution.Delete(lFC);
							break;
						}
						if (size < ldd._MD)
						{
							intervalMin -= (lFC._TopMD - ldd._MD) / (ldd.InsideAnnulas._MudVelocity * ldd.InsideAnnulas._TransportEfficiency / 100);
							lFC._TopMD = ldd._MD;
						}
						else
						{
							lFC._TopMD = Math.Max(size, 0);
							intervalMin = 0;
						}
					}

					// When an entry reaches MD 0, every entry visited after it in this reverse
					// loop is removed.
					if (lFC._TopMD == 0)
					{
						cuttsOver = true;
					}
				}
			}
			else //not circulating
			{
				for (int i = FCDistribution.Count - 1; i >= 0; i--)
				{
					FeedingConcentration lFC = FCDistribution[i];
					double intervalMin = (Position.TotalMinutes - TimeLog.LastOrDefault().Time.TotalMinutes);
					DepthData ldd = DataByDepth.FirstOrDefault(t => t._MD >= lFC._TopMD && t.InsideAnnulas._SettlingVelocity > minVelocity);
					if (ldd == null)
					{
						ldd = DataByDepth.LastOrDefault();
					}

					while (intervalMin > 0)
					{
						double abiterr = lFC._TopMD + ldd.InsideAnnulas._SettlingVelocity * intervalMin;
						ldd = DataByDepth.FirstOrDefault(t => t._MD > ldd._MD && t.InsideAnnulas._SettlingVelocity > minVelocity);
						if (ldd == null)
						{
							FCDistribution.Delete(lFC);
							break;
						}
						if (abiterr > ldd._MD)
						{
							intervalMin -= (ldd._MD - lFC._TopMD) / ldd.InsideAnnulas._SettlingVelocity * Math.Cos(CalcLibrary.Converter.Angle.Degree_To_Radian(ldd._Inclination));
							lFC._TopMD = ldd._MD;
						}
						else
						{
							lFC._TopMD = abiterr;
							intervalMin = 0;
						}
					}
				}
			}

			// Each row takes the concentration of the last entry, in list order, whose TopMD is at
			// or above the row, divided by the efficiency fraction. For example, 2 at 50 % gives
			// 4. Without circulation the efficiency is 100, so the value is unchanged.
			foreach (DepthData ddr2 in DataByDepth)
			{
				FeedingConcentration lSOC1 = FCDistribution.LastOrDefault(t => t._TopMD <= ddr2._MD);
				double eff = DrillingParameters._FlowRate > 0 ? ddr2.InsideAnnulas._TransportEfficiency : 100;
				ddr2.InsideAnnulas._CuttingsVolume = lSOC1 != null && eff > 0 ? lSOC1._Concentration / (eff / 100) : 0;
			}

			return;
		}

		/// <summary>
		/// Rebuilds the depth table in one update transaction. It sets the grid, then per-row
		/// geometry and muds, then PVT densities, rheology, hole cleaning, the open-end flow split,
		/// and finally hydraulics, ECD and compression. Rows that stay on the grid keep their
		/// time-dependent values unless reset clears the table first.
		/// </summary>
		public void UpdateDataByDepth_New(bool reset)
		{
			//Transakciono azuriranje tabele
			DataByDepth.BeginUpdate();
			try
			{
				if (reset)
				{
					DataByDepth.Clear();
				}
				SimulationError.HandleError(this, new StepByDepthController(this));
				//Odredjivanje duubina
				DepthData last = null;
				// The grid holds multiples of the step capped at hole depth, plus every pipe and
				// hole section boundary, de-duplicated and sorted. For example, depth 1050 with
				// step 100 gives ceil(10.5)+1 = 12 points, 0 to 1000 and then 1050.
				double depth = WellConstruction._HoleDepth;
				List<double> depths = new List<double>();
				double count = Math.Ceiling(depth / _StepByDepth) + 1;
				for (int i = 0; i < count; i++)
				{
					depths.Add(Math.Min(i * _StepByDepth, depth));
				}

				WellConstruction.PipeSections.ForEach(t => depths.AddRange(new double[] { t._Top, t._Bottom }));
				WellConstruction.HoleSections.ForEach(t => depths.AddRange(new double[] { t._Top, t._Bottom }));
				depths = depths.Distinct().ToList();
				depths.Sort();

				// Rows whose MD left the grid are deleted, and rows for new depths are added and
				// filled. Matching uses exact double equality.
				List<DepthData> last1 = DataByDepth.ToList();
				foreach (DepthData dbd in last1)
				{
					if (!depths.Any(t => t == dbd._MD))
					{
						DataByDepth.Delete(dbd);
					}
				}

				foreach (double md in depths)
				{
					if (!DataByDepth.Any(t => t._MD == md))
					{
						DataByDepth.Add();
						DepthData dbd = DataByDepth.LastOrDefault();
						dbd._MD = md;
						FillConstantWithTimeData(dbd);
					}
				}
				// Sorted by MD so that the per-row pass can use the previous row for interval
				// lengths and cumulative sums.
				DataByDepth.Sort((dd1, dd2) => dd1._MD.CompareTo(dd2._MD));

				last = null;
				foreach (DepthData ldd in _DataByDepth)
				{
					switch (ldd._MD.CompareTo(WellConstruction._BitDepth))
					{
						case -1:
							ldd._BitPosition = 0;
							break;
						case 0:
							ldd._BitPosition = 1;
							break;

						case 1:
							ldd._BitPosition = 2;
							break;
					}

					// Dynamic profiles take their geothermal starting temperature at position
					// zero, and later take temperatures from the adapter once it exists.
					if (TemperatureProfile > TemperatureProfile.StaticGeothermal)
					{
						if (Position == TimeSpan.Zero)
						{
							if (SimulationError.HandleError(this, new GeothermalTemperatureController(ldd)) == 0)
							{
								ldd.InsidePipe._Temperature = Project.TemperatureProfile.GetTemperatureAtDepth(ldd._TVD);
							}
							else// global resource surface temperature
							{
								ldd.InsidePipe._Temperature = Project.TemperatureProfile.LastOrDefault()._Temperature;
							}

							ldd.InsideAnnulas._Temperature = ldd.InsidePipe._Temperature;
						}
						else if (HTAdapter != null)
						{
							HTAdapter.AppyTemperatureData(ldd);
						}
					}

					// Pipe fields are cleared first, so rows below the bit or outside any pipe
					// section keep zero pipe sizes.
					ldd._PipeOD = 0;
					ldd._PipeID = 0;
					ldd._TJOD = 0;
					ldd._TJID = 0;
					ldd._TJLength = 0;

					// Section bounds and MD are compared after rounding to two decimals, so rows
					// on a section boundary still match. A section whose pipe type has SystemId
					// 9000 is replaced by the section positioned just before it.
					WCPipeSection lPipe = WellConstruction.PipeSections.FirstOrDefault(t => Math.Round(t._Top, 2) <= Math.Round(ldd._MD, 2) && Math.Round(t._Bottom, 2) >= Math.Round(ldd._MD, 2));

					if (lPipe != null && lPipe.Pipe.PipeType._SystemId == 9000)
					{
						lPipe = lPipe.WellConstruction.PipeSections.LastOrDefault(t => t._Position < lPipe._Position);
					}

					if (lPipe != null)
					{
						ldd._PipeOD = lPipe._Pipe._OD;
						ldd._PipeID = lPipe._Pipe._ID;
						ldd._TJOD = ldd._PipeOD;

						ToolJointController tjc = new ToolJointController(lPipe._Pipe, ldd._HoleDiameter);

						if (SimulationError.HandleError(this, tjc) == 0 && tjc.TJ != null)
						{
							ldd._TJOD = tjc.TJ._OD;
							ldd._TJID = tjc.TJ._ID;
							ldd._TJLength = tjc.TJ.GetLengthInMeter();
						}

						// Eccentricity is a percent, 100 when the tool joint is no larger than the
						// pipe. For example, hole 216, pipe 127 and TJ 165 give (1 − 38/89) × 100
						// ≈ 57.3.
						ldd._Eccentricity = (1 - (Math.Max(ldd._TJOD, ldd._PipeOD) - ldd._PipeOD) / (ldd._HoleDiameter - ldd._PipeOD)) * 100;
					}

					// Interval volumes cover the length from the previous row (from 0 for the
					// first). Cumulative sums run from the surface down.
					double deltaHoleLength = ldd._MD - (last?._MD ?? 0);

					ldd._VolumeInside = CalcLibrary.Volume.Cilinder(ldd._PipeID / 1000, deltaHoleLength);
					ldd._VolumeInsideCum = (last?._VolumeInsideCum ?? 0) + ldd._VolumeInside;
					ldd._VolumeAnn = CalcLibrary.Volume.Cilinder(ldd._HoleDiameter / 1000, ldd._PipeOD / 1000, deltaHoleLength);
					ldd._VolumeAnnCum = (last?._VolumeAnnCum ?? 0) + ldd._VolumeAnn;


					MudDetail md = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsideAnnulas && t._TopMD <= ldd._MD && t._BottomMD >= ldd._MD);
					// Rows not covered by any fluid segment fall back to the first pumped mud.
					ldd.InsidePipe.mudInside = md != null ? md.MudPortion : PumpedMuds[0];
					md = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsidePipe && t._TopMD <= ldd._MD && t._BottomMD >= ldd._MD);
					ldd.InsideAnnulas.mudInside = md != null ? md.MudPortion : PumpedMuds[0];

					last = ldd;
				}

				last = null;

				SimulationError.HandleError(this, new ColumnTypeController(this));

				Dictionary<DepthData, CalcLibrary.PVT.IMudData> lPipeMuds = new Dictionary<DepthData, CalcLibrary.PVT.IMudData>();
				Dictionary<DepthData, CalcLibrary.PVT.IMudData> lAnnulusMuds = new Dictionary<DepthData, CalcLibrary.PVT.IMudData>();

				// Without a coupling profile, PVT computes densities from each row's mud. With
				// one, each mud is wrapped at the profile density for that MD. Both paths record
				// the raw mud per row for the compression reference below, and _PVTMode is
				// switched before each side's call.
				if (circulatingDensities == null)
				{
					DepthData._PVTMode = DepthData.Location.InsidePipe;
					CalcLibrary.PVT.Calculator.Execute(DataByDepth, t => lPipeMuds[(DepthData)t] = GetInsidePipeMud(t), DrillingSolids._SpGravity, true);

					DepthData._PVTMode = DepthData.Location.InsideAnnulas;
					CalcLibrary.PVT.Calculator.Execute(DataByDepth, t => lAnnulusMuds[(DepthData)t] = GetInsideAnnulasMud(t), DrillingSolids._SpGravity, true);
				}
				else
				{
					CirculatingDensityProfile lDensities = circulatingDensities;

					DepthData._PVTMode = DepthData.Location.InsidePipe;
					CalcLibrary.PVT.Calculator.Execute(DataByDepth, t => new FixedDensityMud(lPipeMuds[(DepthData)t] = GetInsidePipeMud(t), lDensities.PipeAt((t as DepthData)._MD)), DrillingSolids._SpGravity, false);

					DepthData._PVTMode = DepthData.Location.InsideAnnulas;
					CalcLibrary.PVT.Calculator.Execute(DataByDepth, t => new FixedDensityMud(lAnnulusMuds[(DepthData)t] = GetInsideAnnulasMud(t), lDensities.AnnulusAt((t as DepthData)._MD)), DrillingSolids._SpGravity, false);
				}

				foreach (DepthData dd in DataByDepth)
				{
					// Rheology comes from prediction when it is enabled and its controller accepts
					// the mud. Otherwise the Fann readings are copied from the mud.
					if (dd.InsidePipe.MudInside != null)
					{
						if (RheologyPrediction && SimulationError.HandleError(this, new RheologyPredictionController(dd.InsidePipe.MudInside)) == 0)
						{
							SimulationError.HandleError(this, new RheologyPredictionCalcController(dd.InsidePipe.MudInside.PVTTest, dd.InsidePipe._Temperature, dd.InsidePipe._Pressure, dd.InsidePipe, dd.InsidePipe.MudInside));
						}
						else
						{
							dd.InsidePipe.ReadFannReadings(dd.InsidePipe.MudInside);
						}
					}

					if (dd.InsideAnnulas.MudInside != null)
					{
						if (RheologyPrediction && SimulationError.HandleError(this, new RheologyPredictionController(dd.InsideAnnulas.MudInside)) == 0)
						{
							SimulationError.HandleError(this, new RheologyPredictionCalcController(dd.InsideAnnulas.MudInside.PVTTest, dd.InsideAnnulas._Temperature, dd.InsideAnnulas._Pressure, dd.InsideAnnulas, dd.InsideAnnulas.MudInside));
						}
						else
						{
							dd.InsideAnnulas.ReadFannReadings(dd.InsideAnnulas.MudInside);
						}
					}
				}

				DrillingOperation roa = CurrentActivity;


				// Runs after rheology because CCI uses the R600 and R300 readings.
				UpdateHoleCleaning();

				HoleCleaning._MaxCuttingsBedHeight = 0;
				HoleCleaning._MaxCuttingsSuspended = 0;

				double lPrevDepth = 0;
				foreach (DepthData dd in DataByDepth)
				{
					SimulationError.HandleError(this, new DiametersController(dd));
					SimulationError.HandleError(this, new FannReadingsController(dd, DepthData.Location.InsideAnnulas));
					SimulationError.HandleError(this, new FannReadingsController(dd, DepthData.Location.InsidePipe));

					CalcLibrary.HoleCleaning.Clark.Hole lHole = new CalcLibrary.HoleCleaning.Clark.Hole()
					{
						Angle = dd._Inclination,
						Eccentricity = dd._Eccentricity / 100,
						OD = dd._HoleDiameter / 1000,
						ID = dd._PipeOD / 1000,
						BedHeight = dd._TotalBedHeight / 1000
					};

					// Flow area above the bed from the Clark model, with the rest of the annular
					// area as the bed region. Bed capacity is weighted by (1 − sphericity/100),
					// and suspended capacity by the row's cuttings percentage.
					double area1 = CalcLibrary.HoleCleaning.Clark.Clark.FlowArea(lHole.OD, lHole.ID, lHole.Eccentricity, lHole.BedHeight);
					double area2 = CalcLibrary.AnnularSection.Area(lHole.OD, lHole.ID) - area1;

					double volumeFor = area1 * (dd._MD - lPrevDepth); //zapremina u ovom pojasu kroz koji se moze proci
					double volumeShape = area2 * (dd._MD - lPrevDepth);//celokupna zapremina u ovom pojasu


					HoleCleaning._MaxCuttingsBedHeight += (1 - DrillingSolids._Sphericity / 100) * volumeShape;
					HoleCleaning._MaxCuttingsSuspended += dd.InsideAnnulas._CuttingsVolume / 100 * volumeFor;
					lPrevDepth = dd._MD;
				}

				HoleCleaning._CuttingsInBed = 0;
				HoleCleaning._SuspendedCuttings = 0;
				lPrevDepth = Interval._TopMD;
				double zapreminaCuttingsa = 0;

				// Drilled volume accumulates from the interval top, washout-adjusted in open hole,
				// and fills the bed first and then the suspension. For example, with bed max 5 and
				// suspended max 3, a volume of 4 gives 4 and 0, 7 gives 5 and 2, and 10 gives 5
				// and 3.
				foreach (DepthData dd in DataByDepth.Where(f => lPrevDepth <= f._MD).ToArray())
				{
					double dia = dd._HoleDiameter / 1000;
					if (dd._HoleType == WCDetailType.OpenHole)
					{
						WashoutFactorController washout = new WashoutFactorController(this, dd._MD);
						SimulationError.HandleError(this, washout);
						dia *= washout.BitSizeMultiplier;
					}
					zapreminaCuttingsa += CalcLibrary.Area.Disk(dia) * (dd._MD - lPrevDepth);
					HoleCleaning._CuttingsInBed = zapreminaCuttingsa < HoleCleaning._MaxCuttingsBedHeight ? zapreminaCuttingsa : HoleCleaning._MaxCuttingsBedHeight;
					HoleCleaning._SuspendedCuttings = zapreminaCuttingsa <= HoleCleaning._MaxCuttingsBedHeight ? 0 : zapreminaCuttingsa - HoleCleaning._MaxCuttingsBedHeight > HoleCleaning._MaxCuttingsSuspended ? HoleCleaning._MaxCuttingsSuspended : zapreminaCuttingsa - HoleCleaning._MaxCuttingsBedHeight;
					lPrevDepth = dd._MD;
				}

				double dens = DrillingSolids._SpGravity * 1000;
				double ann = WellConstruction.GetAnnulusVolume();
				// Extra density is the suspended cuttings mass spread over the annulus volume, or
				// 0 when that volume is about zero.
				HoleCleaning._ExtraMudDensitySUS = ann > float.Epsilon ? HoleCleaning._SuspendedCuttings * dens / ann : 0;

				HydraulicCalculationOptions hcop = HCOptions;

				trippingFlowDistribution = 1;
				// For open-end tripping, the split is solved as the root of the summed
				// annulus-minus-pipe loss over [0, 1], with tolerance 1e-8 and 100 iterations.
				// Each evaluation reruns the hydraulics for every row, and a failure becomes an
				// ApplicationException that Recalculate logs as critical.
				if (DrillingParameters.ColumnEnd == ColumnEndType.OpenEnd && DrillingParameters._ColumnSpeed != 0)
				{
					Func<double, double> functionTFA = (v) =>
					{
						trippingFlowDistribution = v;
						DepthData prev = null;
						foreach (DepthData dd in DataByDepth)
						{
							roa.UpdateHydraulic(dd, prev?._MD ?? 0, hcop);
							prev = dd;
						}

						return DataByDepth.Sum(t => t.InsideAnnulas.PressureLoss - t.InsidePipe.PressureLoss);
					};

					try
					{
						trippingFlowDistribution = FindRoots.OfFunction(functionTFA, 0, 1, 1e-8, 100);
					}
					catch (Exception t)
					{
						throw new ApplicationException("Can not perform calculation for open end: " + t.Message);
					}
				}

				double inletTemperature = _InletTemperature;

				// Reference density of the row's raw mud at inlet temperature. Rows missing from
				// the dictionary give 0.
				Func<Dictionary<DepthData, CalcLibrary.PVT.IMudData>, DepthData, double> getReferenceDensity =
					(Dictionary<DepthData, CalcLibrary.PVT.IMudData> aMuds, DepthData aRow) =>
					{
						if (aMuds.TryGetValue(aRow, out var m)) return MudCompression.ReferenceDensity(m, inletTemperature);
						return 0;
					};

				last = null;
				// Final pass, from the surface down. It runs hydraulics, accumulates overbalance
				// from the row above, sets ECD as ESD plus the pressure equivalent for positive
				// TVD, and computes compression and volume change with cumulative totals.
				foreach (DepthData dd in DataByDepth)
				{
					roa.UpdateHydraulic(dd, last?._MD ?? 0, hcop);

					if (last != null)
					{
						dd.InsideAnnulas._OverbalancePressure = dd.InsideAnnulas._PressureLoss + last.InsideAnnulas._OverbalancePressure;
					}

					dd.InsideAnnulas._ECD = dd.InsideAnnulas._ESD;

					if (dd._TVD > 0.0)
					{
						dd.InsideAnnulas._ECD += CalcLibrary.Hydraulic.Calculator.PressureToDensity(dd.InsideAnnulas._OverbalancePressure * 1000, dd._TVD);
						SimulationError.HandleError(this, new ECDController(dd));
					}

					dd.InsidePipe._Compression = MudCompression.Compression(getReferenceDensity(lPipeMuds, dd), dd.InsidePipe._LMW);
					dd.InsidePipe._VolChange = dd._VolumeInside * dd.InsidePipe._Compression;
					dd.InsidePipe._VolChangeCum = (last?.InsidePipe._VolChangeCum ?? 0) + dd.InsidePipe._VolChange;

					dd.InsideAnnulas._Compression = MudCompression.Compression(getReferenceDensity(lAnnulusMuds, dd), dd.InsideAnnulas._LMW);
					dd.InsideAnnulas._VolChange = dd._VolumeAnn * dd.InsideAnnulas._Compression;
					dd.InsideAnnulas._VolChangeCum = (last?.InsideAnnulas._VolChangeCum ?? 0) + dd.InsideAnnulas._VolChange;

					last = dd;
				}
			}
			finally
			{
				DataByDepth.EndUpdate();
			}
		}

		public void UpdateWC()
		{
			// When the construction has no surface equipment, kelly, hose, standpipe and swivel
			// are added from the rig data, so the set is created only once.
			_WellConstruction.ChildExist = true;
			if (WellConstruction.SurfaceEquipment.Count == 0 && Project.Rig.SurfaceEquipment != null)
			{
				SESection kelly = WellConstruction.SurfaceEquipment.Add();
				kelly._SectionType = SurfaceSection.Kelly;
				kelly._Diameter = Project.Rig.SurfaceEquipment._KellyID;
				kelly._Length = Project.Rig.SurfaceEquipment._KellyLength;

				SESection hose = WellConstruction.SurfaceEquipment.Add();
				hose._SectionType = SurfaceSection.Hose;
				hose._Diameter = Project.Rig.SurfaceEquipment._HoseID;
				hose._Length = Project.Rig.SurfaceEquipment._HoseLength;

				SESection standpipe = WellConstruction.SurfaceEquipment.Add();
				standpipe._SectionType = SurfaceSection.Standpipe;
				standpipe._Diameter = Project.Rig.SurfaceEquipment._StandPipeID;
				standpipe._Length = Project.Rig.SurfaceEquipment._StandPipeLength;

				SESection swivel = WellConstruction.SurfaceEquipment.Add();
				swivel._SectionType = SurfaceSection.Swivel;
				swivel._Diameter = Project.Rig.SurfaceEquipment._SwivelID;
				swivel._Length = Project.Rig.SurfaceEquipment._SwivelLength;
			}

			TimeSpan si = ProcessProgress;
			double intialdepth = _CorrectedInitialDepth;
			// The bit can never start below the clamped initial depth.
			double cbitdepth = Math.Min(_InitialBitPosition, intialdepth);

			if (Position >= TimeSpan.Zero)
			{
				// The operation that contains the remaining elapsed time sets the hole depth to
				// its initial depth plus progress, and sets the bit position no deeper than that.
				foreach (DrillingOperation da in Operations)
				{
					if (si <= da._OperationDuration)
					{
						intialdepth = da._InitialDepth + da.GetDrillingProgress(si);
						cbitdepth = Math.Min(da.GetBitPosition(si), intialdepth);
					}

					si -= da._OperationDuration;
					if (si <= TimeSpan.Zero)
					{
						break;
					}
				}
			}

			CalcLibrary.WellDesign.WellConstruction mpb = new CalcLibrary.WellDesign.WellConstruction();
			mpb.Details.AddRange(InitialComponents.Select(t => new CalcLibrary.WellDesign.WCDetail(t._TopMD, t._BottomMD,
				t._OD, t._ID, null, t._DetailType)).ToArray());

			// A drilled run from 0 to the new depth with the interval hole size is added only when
			// drilling went deeper than the initial depth.
			if (intialdepth > _CorrectedInitialDepth)
			{
				mpb.AddRun(0, intialdepth, Interval._HoleSize._Diameter, null);
			}

			mpb.FillIntervals();

			WellConstruction.HoleSections.BeginUpdate();
			try
			{
				WellConstruction.HoleSections.Clear();
				foreach (CalcLibrary.WellDesign.WCDetail wcd in mpb.Intervals)
				{
					// Intervals with ID 0 give no hole section.
					if (wcd.ID == 0)
					{
						continue;
					}

					HoleSection shs = WellConstruction.HoleSections.Add();
					shs._Top = wcd.Top;
					shs._Bottom = wcd.Bottom;
					shs._Diameter = wcd.ID;
					shs._SectionType = wcd.DetailType;
				}
			}
			finally
			{
				WellConstruction.HoleSections.EndUpdate();
			}

			WellConstruction.PipeSections.BeginUpdate();
			try
			{
				WellConstruction.PipeSections.Clear();

				SimulationError.HandleError(this, new DrillStringController(this));

				// The string is laid from its last section upward, inserting at the top. The first
				// section takes all the depth that remains. For example, with bit 1000 and last
				// sections of 150 and 100, the internal tops are 900, 750 and then 0.
				for (int i = Column.Sections.Count - 1; i >= 0; i--)
				{
					if (cbitdepth <= 0)
					{
						break;
					}

					DSSection lSection = Column.Sections[i];

					WCPipeSection wcs = new WCPipeSection();
					wcs.WellConstruction = WellConstruction;

					WellConstruction.PipeSections.Insert(0, wcs);
					wcs._Pipe = lSection._Pipe;

					if (i == 0)
					{
						wcs._Length = cbitdepth;
					}
					else
					{
						SimulationError.HandleError(this, new ErrorController(
							() => lSection.Length > 0,
							-1000,
							string.Format("DSSL_{0}", i),
							string.Format(Resources.SetSectionLengthGreaterThanZero_f1, lSection),
							SEType.Critical));
						wcs._Length = Math.Min(cbitdepth, lSection._Length);
					}

					cbitdepth -= wcs._Length;
					if (cbitdepth < 0)
					{
						// If the remaining depth goes negative, the pass aborts with an
						// ApplicationException, which Recalculate logs as critical.
						throw new ApplicationException(string.Format(Resources.ProblemWithBitPositionCalculations_F1
							, WellConstruction.HoleDepth));
					}
					wcs._InternalTop = cbitdepth;
				}

				// Positions are numbered 1..n from the top, and the pipe lookup in
				// UpdateDataByDepth_New relies on them.
				for (int i = 0; i < WellConstruction.PipeSections.Count; i++)
				{
					WellConstruction.PipeSections[i]._Position = i + 1;
				}
			}
			finally
			{
				WellConstruction.PipeSections.EndUpdate();
			}

			WellConstruction.AnnularSections.BeginUpdate();
			try
			{
				List<CalcLibrary.WellDesign.WCDetail> bc = CalcLibrary.WellDesign.WellConstruction.BuildAnnulars(WellConstruction.HoleSections, WellConstruction.PipeSections);
				WellConstruction.AnnularSections.Clear();

				foreach (CalcLibrary.WellDesign.WCDetail wcd in bc)
				{
					AnnularSection shsa = null;
					double? bitsize = Column._GetBitSize(Interval, true);
					// The deepest detail sized like the bit is merged into the annular added just
					// before it by extending its bottom. When no annular exists yet, one is
					// created from the second-to-last string section.
					if (wcd == bc.LastOrDefault() && wcd.ID == bitsize)
					{
						if (WellConstruction.AnnularSections.LastOrDefault() != null)
						{
							shsa = WellConstruction.AnnularSections.LastOrDefault();
						}
						else if (Column.Sections.Count > 1)
						{
							DSSection dc = Column.Sections[Column.Sections.Count - 2];

							shsa = WellConstruction.AnnularSections.Add();
							shsa._OD = dc._Pipe._OD;
							shsa._ID = dc._Pipe._ID;
							shsa._Top = 0;
							shsa._Description = string.Format("{0} - {1}", global::SimulatorModel.WellConstruction.WCDetailConverter.ToDescription(wcd.DetailType), dc._Pipe._PipeType.Name);
						}

						shsa._Bottom = wcd.Bottom;
						shsa._BottomTVD = Interval.Wellbore.GetTVD(wcd.Bottom);
						continue;
					}

					shsa = WellConstruction.AnnularSections.Add();
					shsa._OD = wcd.OD;
					shsa._ID = wcd.ID;
					shsa._Top = wcd.Top;
					shsa._Bottom = wcd.Bottom;
					shsa._BottomTVD = Interval.Wellbore.GetTVD(wcd.Bottom);
					double lmiddle = (shsa._Top + shsa._Bottom) / 2;
					// The description names the detail type and the pipe found at the section's
					// midpoint.
					shsa._Description = string.Format("{0} - {1}", global::SimulatorModel.WellConstruction.WCDetailConverter.ToDescription(wcd.DetailType), WellConstruction.PipeSections.FirstOrDefault(t => t._Top <= lmiddle && t._Bottom >= lmiddle)._Pipe._PipeType.Name);
				}

				foreach (AnnularSection shsa in WellConstruction.AnnularSections)
				{
					SimulationError.HandleError(this, new ValidationController(shsa));
				}
			}
			finally
			{
				WellConstruction.AnnularSections.EndUpdate();
			}
		}

		[Browsable(false)]
		public EFSingleChild<SimulationProcess, WellConstruction> _WellConstruction { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.WellConstruction))]
		public WellConstruction WellConstruction
		{
			get { return _WellConstruction.Child; }
		}

		DrillingOperation activeOperation;
		TimeSpan activeOperationStartTime;
		internal TimeSpan ActiveOperationStartTime { get { return activeOperationStartTime; } }

		[DisplayNameRes(typeof(Resources), nameof(Resources.Operation))]
		public DrillingOperation ActiveOperation
		{
			// Walks the operations, accumulating start times and skipping any that fail the
			// duration check. It keeps the first whose end reaches Position, or else the last
			// valid one. A single operation at position zero is returned without being cached.
			get
			{
				if (activeOperation == null)
				{
					activeOperationStartTime = TimeSpan.Zero;
					foreach (DrillingOperation op in Operations)
					{
						TimeSpan op_duration = op._OperationDuration;

						if (SimulationError.HandleError(this, new OperationDurationController(op)) == 0)
						{
							activeOperation = op;

							if (activeOperationStartTime + op_duration >= Position)
							{
								break;
							}

							activeOperationStartTime += op_duration;
						}
					}

					if (activeOperation == null && Operations.Count == 1 && Position == TimeSpan.Zero)
					{
						return Operations.FirstOrDefault();
					}
				}

				return activeOperation;
			}
		}

		/// <summary>
		/// Clears the cache, so the next read of ActiveOperation searches again.
		/// </summary>
		public void ResetActiveOperation()
		{
			activeOperation = null;
		}

		[Browsable(false)]
		public double _InternalStandLenght { get; set; }

		public override double _StandLength
		{
			get
			{
				return _InternalStandLenght;
			}
		}

		[Browsable(false)]
		public double _PumpsOutputPerStroke { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.PumpOutputPerStroke))]
		public double PumpsOutputStroke
		{
			get { return GetMeasured(() => _PumpsOutputPerStroke, SimulatorContext.DomainIds.StrokeDisplacement); }
		}

		[DisplayNameRes(typeof(Resources), nameof(Resources.CurrentActivity))]
		public DrillingOperation CurrentActivity
		{
			get
			{
				if (ActiveOperation != null)
				{
					// The activity is looked up by the time elapsed since the active operation's
					// start.
					return ActiveOperation.GetActivity(ProcessProgress - activeOperationStartTime);
				}
				return null;
			}
		}

		HydraulicsSummary hydraulicsSummary;

		[DisplayNameRes(typeof(Resources), nameof(Resources.BitHydraulicsPressureLosses))]
		public HydraulicsSummary HydraulicsSummary
		{
			get { return hydraulicsSummary; }
			private set
			{
				// Copies into the existing summary instead of replacing it.
				hydraulicsSummary.ReadFrom(value, null);
			}
		}

		[DisplayNameRes(typeof(Resources), nameof(Resources.HoleCleaning))]
		public HoleCleaningSummary HoleCleaning
		{
			get { return holeCleaning; }
			private set
			{
				holeCleaning.ReadFrom(value, null);
			}
		}

		[DisplayNameRes(typeof(Resources), nameof(Resources.DensitiesAtShoe))]
		public DensitiesData DensitiesAtShoe
		{
			get;
			private set;
		}

		[DisplayNameRes(typeof(Resources), nameof(Resources.DensitiesAtBottom))]
		public DensitiesData DensitiesAtBottom
		{
			get;
			private set;
		}

		[DisplayNameRes(typeof(Resources), nameof(Resources.DrillingParameters))]
		public DrillingParameters DrillingParameters
		{
			get;
			private set;
		}


		#region Drilling Section
		[NotMapped]
		[Browsable(false)]
		public TimeSpan Position
		{
			get { return ProcessProgress; }
			// Setting the position recalculates through ProcessProgress and then raises
			// PositionChanged.
			set
			{
				ProcessProgress = value;
				PositionChanged?.Invoke(this);
			}
		}

		/// <summary>
		/// Returns zero when there is no operation, and throws when the newest error is critical. A
		/// zero step means the current operation is finished, so the following operations are asked
		/// from their own start until one gives a step or none are left.
		/// </summary>
		public TimeSpan GetNextTimeStep()
		{
			if (ActiveOperation == null)
			{
				return TimeSpan.Zero;
			}

			if (Errors.LastOrDefault() != null && Errors.LastOrDefault().ErrorType == SEType.Critical)
			{
				throw new ApplicationException(Errors.LastOrDefault().Description);
			}

			var op = ActiveOperation;
			TimeSpan ts = op.GetNextStep(ProcessProgress - op.StartTime, TimeStep);
			while (ts == TimeSpan.Zero)
			{
				op = Operations.Next(op);
				if (op == null)
				{
					break;
				}
				ts = op.GetNextStep(TimeSpan.Zero, TimeStep);
			}
			return ts;
		}
		#endregion

		#region IHydraulicsSummaryOwner Members

		double IHydraulicsSummaryOwner._TFA
		{
			get
			{
				if (Column == null)
				{
					return 0;
				}
				return Column._TFA;
			}
		}

		double IHydraulicsSummaryOwner._MudWeight
		{
			get
			{
				// Mud weight at the bit, interpolated from the pipe densities of the depth rows.
				return DataByDepth.GetIntermediate(v => v._MD, v => v.InsidePipe._LMW,
							WellConstruction._BitDepth, true);
			}
		}

		double IHydraulicsSummaryOwner._FlowRate
		{
			get
			{
				return DrillingParameters._FlowRate;
			}
		}

		double IHydraulicsSummaryOwner._DHEPressureLosses => HydraulicsSummary._DownholeEquipmentPressureLosses;
		#endregion

		[Browsable(false)]
		public double _HoleSize
		{
			get
			{
				return Column._GetBitSize(Interval, true) ?? 0;
			}
		}

		[NotMapped]
		[Browsable(false)]
		public double _InletTemperature
		{
			get
			{
				// Constant-inlet profiles return the set inlet temperature. The static profile
				// uses the surface pipe temperature or the project surface temperature. The
				// floating-inlet profile subtracts the difference from the outlet annulus
				// temperature, for example 60 − 5 = 55.
				if (TemperatureProfile == TemperatureProfile.InletTemperature || TemperatureProfile == TemperatureProfile.DynamicWithConstantInlet)
				{
					return _InitialInletTemperature;
				}

				if (TemperatureProfile == TemperatureProfile.StaticGeothermal)
				{
					return DataByDepth.FirstOrDefault()?.InsidePipe == null
						? Project?._SurfaceTemperature ?? 0
						: DataByDepth.FirstOrDefault().InsidePipe._Temperature;
				}

				return (DataByDepth.FirstOrDefault()?.InsideAnnulas?._Temperature > 0
					? DataByDepth.FirstOrDefault().InsideAnnulas._Temperature
					: Project?._SurfaceTemperature ?? 0) - _InletTempDifference;
			}
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.InletTemperature))]
		public double InletTemperature
		{
			get
			{
				return GetMeasured(() => _InletTemperature, SimulatorContext.DomainIds.Temperature);
			}
		}

		[NotMapped]
		[Browsable(false)]
		public double _OutletTemperature
		{
			get
			{
				if (DataByDepth.FirstOrDefault() == null)
				{
					return 0;
				}

				return DataByDepth.FirstOrDefault().InsideAnnulas._Temperature;
			}
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.OutletTemperature))]
		public double OutletTemperature
		{
			get
			{
				return GetMeasured(() => _OutletTemperature, SimulatorContext.DomainIds.Temperature);
			}
		}

		[NotMapped]
		[Browsable(false)]
		public double _BottomTemperature
		{
			get
			{
				if (DataByDepth.LastOrDefault() == null)
				{
					return _InletTemperature;
				}

				return DataByDepth.LastOrDefault().InsidePipe._Temperature;
			}
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.BottomHoleTemperature))]
		public double BottomTemperature
		{
			get
			{
				return GetMeasured(() => _BottomTemperature, SimulatorContext.DomainIds.Temperature);
			}
		}

		/// <summary>
		/// Temperature inputs also notify the derived temperature properties. Any name in
		/// RecalculateProperties triggers a full recalculation with the depth table reset.
		/// </summary>
		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			base._PropertyChanged(aProperty);

			string p = aProperty.PropertyName;
			if (p.Equals("InitialInletTemperature") || p.Equals("TemperatureProfile"))
			{
				base._PropertyChanged(new SkipItemChanged("InletTemperature"));
				base._PropertyChanged(new SkipItemChanged("OutletTemperature"));
				base._PropertyChanged(new SkipItemChanged("BottomTemperature"));
			}

			if (RecalculateProperties.Contains(p))
			{
				Recalculate(true);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		[NotMapped]
		[Browsable(false)]
		public List<int> IgnoredErrors { get; private set; }

		[Browsable(false)]
		public override FluidProperties InitialMud
		{
			get { return PumpedMuds.FirstOrDefault(); }
		}

		/// <summary>
		/// Reads the data in two calls. The first uses an overload given the PumpedMuds property,
		/// and the second copies everything else while skipping PumpedMuds and whatever the caller
		/// skips.
		/// </summary>
		public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
		{
			// we can read InitialMud at first as new simulations may not have pumped muds
			base.ReadFrom(aDataSource, aLinksSource, GetType().GetProperty(nameof(PumpedMuds)));

			Func<CustomEFObject, string, bool> lSkip =
				(o, p) => p.Equals(nameof(PumpedMuds))
				|| aSkip != null && aSkip(o, p);

			base.ReadFrom(aDataSource, aLinksSource, lSkip);
		}

		#region FCDistribution
		[Browsable(false)]
		public EFList<SimulationProcess, FeedingConcentration> _FCDistribution { get; private set; }

		[Browsable(false)]
		[NotMapped]
		public EFList<SimulationProcess, FeedingConcentration> FCDistribution
		{
			get
			{
				_FCDistribution.LoadData();
				return _FCDistribution;
			}
		}
		#endregion

		#region ExportCsv
		public static string CalculationSettings(SimulationProcess aSimulation)
		{
			// Collects the labels of the listed settings whose property on the simulation
			// currently holds true, adds the coupling state, and joins them with "; ".
			List<object> l = global::SimulatorModel.CalculationSettings.Properties
				.Where(t => aSimulation.GetType().GetProperty(t.Key) != null
				&& aSimulation.GetType().GetProperty(t.Key).GetValue(aSimulation, null).Equals(true))
				.Select(t => t.Value)
				.ToList<object>();

			l.Add(Resources.LMWFromCirculatingPressure + ": " + aSimulation.LMWCouplingStateText);

			return string.Join("; ", l);
		}

		protected override bool InternalFillExportSequence(List<CustomEFObject> aList,
			CustomEFObject aBeforeObject,
			Func<int, bool> aProgress,
			Func<CustomEFObject, string, bool> aSkip)
		{
			#region PumpedMuds
			// Pumped muds are exported before the simulation itself. The second call then skips
			// this object's _PumpedMuds so that they are not written twice.
			if (!InternalFillExportSequence(GetType().GetProperty("_PumpedMuds"),
				aList,
				aBeforeObject,
				aProgress,
				aSkip))
			{
				return false;
			}
			#endregion

			#region this
			Func<CustomEFObject, string, bool> lSkip =
				(o, p) => aSkip != null && aSkip(o, p)
				|| o == this && p.Equals("_PumpedMuds");

			return base.InternalFillExportSequence(aList, aBeforeObject, aProgress, lSkip);
			#endregion
		}
		#endregion

		[Browsable(false)]
		public string _ActualTempProfile { get; set; }

		TimeProcess.ProcessController controller;

		[NotMapped]
		[Browsable(false)]
		public TimeProcess.ProcessController Controller
		{
			get { return controller; }
			set { controller = value; }
		}

		/// <summary>
		/// Copies the calculation settings straight into the underscore fields, so no change
		/// notifications or recalculations are raised. A null source is ignored.
		/// </summary>
		public void ReadSetttings(SimulationProcess aSource)
		{
			if (aSource != null)
			{
				this._UseInPLCCuttings		= aSource._UseInPLCCuttings;
				this._UseInPLCEccentricity	= aSource._UseInPLCEccentricity;
				this._UseInPLCRPM			= aSource._UseInPLCRPM;
				this._UseInPLCToolJoint		= aSource._UseInPLCToolJoint;
				this._StepByDepth			= aSource._StepByDepth;
				this._TimeStep				= aSource._TimeStep;
				this._RheologyPrediction	= aSource._RheologyPrediction;
				this._TemperatureProfile	= aSource._TemperatureProfile;
				this._InletTempDifference	= aSource._InletTempDifference;
				this._ECDSafetyMargin		= aSource._ECDSafetyMargin;
				this._InitialInletTemperature = aSource._InitialInletTemperature;
			}
		}

		[Browsable(false)]
		public global::SimulatorModel.HydraulicCalculationOptions HCOptions
		{
			// Builds the option flags from the four pressure-loss toggles. The cuttings flag also
			// gates UpdateHoleCleaning.
			get
			{
				global::SimulatorModel.HydraulicCalculationOptions hco = global::SimulatorModel.HydraulicCalculationOptions.None;
				if (UseInPLCToolJoint)
				{
					hco |= global::SimulatorModel.HydraulicCalculationOptions.ToolJoint;
				}
				if (UseInPLCEccentricity)
				{
					hco |= global::SimulatorModel.HydraulicCalculationOptions.Eccentricity;
				}
				if (UseInPLCRPM)
				{
					hco |= global::SimulatorModel.HydraulicCalculationOptions.RPM;
				}
				if (UseInPLCCuttings)
				{
					hco |= global::SimulatorModel.HydraulicCalculationOptions.Cuttings;
				}
				return hco;
			}
		}

		public double GetDrillStringRPM()
		{
			return DrillingParameters._RPM;
		}

		[NotMapped]
		[Browsable(false)]
		public double _FinalDepth
		{
			get
			{
				// Final depth is the clamped initial depth plus the drilling progress summed over
				// all operations.
				return _CorrectedInitialDepth + _Progress;
			}
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.FinalHoleDepth))]
		public double FinalDepth
		{
			get
			{
				return GetMeasured(() => _FinalDepth, SimulatorContext.DomainIds.DepthAndLength);
			}
		}

		[NotMapped]
		[Browsable(false)]
		public double _Progress
		{
			get { return Operations.Sum(t => t._OperationProgress); }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.DrillingProgress))]
		public double Progress
		{
			get { return GetMeasured(() => _Progress, SimulatorContext.DomainIds.DepthAndLength); }
		}

		[NotMapped]
		[Browsable(false)]
		public TimeSpan _Duration
		{
			get { return new TimeSpan(Operations.Sum(t => t._OperationDuration.Ticks)); }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Resources), nameof(Resources.Duration))]
		public TimeSpan Duration
		{
			get
			{
				return _Duration;
			}
		}

		/// <summary>
		/// Between BeginUpdate and EndUpdate, Recalculate returns false at once. EndUpdate does not
		/// recalculate by itself.
		/// </summary>
		bool updating;

		public void BeginUpdate()
		{
			updating = true;
		}

		public void EndUpdate()
		{
			updating = false;
		}

		/// <summary>
		/// Expressions naming the backing collections that the EF helpers in the constructor bind
		/// to.
		/// </summary>
		private static Expression<Func<SimulationProcess, ICollection<WCDetail>>> icsProperty = t => t._InitialComponents;
		private static Expression<Func<SimulationProcess, ICollection<MudDetail>>> afsProperty = t => t._FluidsInHole;
		private static Expression<Func<SimulationProcess, ICollection<DepthData>>> dataByDepthProperty = t => t._DataByDepth;
		private static Expression<Func<SimulationProcess, ICollection<MudPortion>>> pumpedMudsProperty = t => t._PumpedMuds;
		private static Expression<Func<SimulationProcess, ICollection<TimeRecord>>> timeLogProperty = t => t._TimeLog;
		private static Expression<Func<SimulationProcess, ICollection<SimulationError>>> errorProperty = t => t._Errors;
		private static Expression<Func<SimulationProcess, ICollection<WellConstruction>>> wellConstructionProperty = t => t._WellConstruction;
		private static Expression<Func<SimulationProcess, ICollection<FeedingConcentration>>> fcProperty = t => t._FCDistribution;
		private static Expression<Func<SimulationProcess, ICollection<SPFluidInHole>>> fluidsProperty = t => t._InitialFluids;
		private static Expression<Func<SimulationProcess, Project>> ownerProperty = t => t.Project;

		/// <summary>
		/// Names whose change notification triggers Recalculate(true) in the _PropertyChanged
		/// override.
		/// </summary>
		private static string[] RecalculateProperties = new string[]
		{
			"Interval",
			"Column",
			"InitialFluids",
			"TemperatureProfile",
			"InitialInletTemperature",
			"RheologyPrediction",
			"StepByDepth",
			"UseInPLCRPM",
			"UseInPLCEccentricity",
			"UseInPLCToolJoint",
			"UseInPLCCuttings",
			"ECDSafetyMargin",
			"InitialDepth",
			"Operations"
		};
	}
}
