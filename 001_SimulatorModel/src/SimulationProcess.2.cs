using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using TimeProcess;
using System.Linq;
using System.Linq.Expressions;
using CoreExtensions = SimulatorModel.CoreExtensions;
using System.ComponentModel;
using CalcLibrary.WellDesign;
using System.Reflection;
using MathNet.Numerics;
using CalcSettings = SimulatorModel.CalculationSettings;
using PVT = CalcLibrary.PVT;
using EFCore;
using CalcLibrary.Hydraulic;
using CalcLibrary.PVT;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    /// <summary>
    /// Implements IProcess through the PositionChanged and Recalculated events, and
    /// IHydraulicsSummaryOwner through the explicit _TFA, _MudWeight and _FlowRate members near the
    /// end of the class.
    /// </summary>
    [Table("SimulationProcesses")]
    public class SimulationProcess : DrillingProcess, IProcess, IHydraulicsSummaryOwner
    {
        /// <summary>
        /// True between BeginCalculations and EndCalculations. While it is set, the finally block
        /// of Recalculate raises neither the blanket change notification nor Recalculated.
        /// </summary>
        bool silentCalculations;
        /// <summary>
        /// Share of flow used while an open-ended string moves. UpdateDataByDepth_New resets it to
        /// 1 on every pass and replaces it with a root-finding result when it has to solve for it.
        /// </summary>
        double trippingFlowDistribution;
        /// <summary>
        /// Created on first use in UpdateTemperatureData, and only for the two dynamic temperature
        /// profiles. It stays null otherwise, so UpdateDataByDepth_New checks it before applying
        /// temperature data.
        /// </summary>
        protected HTAdapter HTAdapter;

        /// <summary>
        /// Each EF wrapper gets one of the static property expressions declared further down, plus
        /// a lambda that stores this process as the owner of each child. Static initializers run
        /// before the first instance is built, so those expressions are ready here.
        /// </summary>
        public SimulationProcess()
        {
            _Project = new EFOwnership<Project, SimulationProcess>(this, ownerProperty, t => t.SimulationResults);
            _InitialComponents = new EFList<SimulationProcess, WCDetail>(this, icsProperty, (t, v) => t.SimulationProcess = v);
            _FluidsInHole = new EFList<SimulationProcess, MudDetail>(this, afsProperty, (t, v) => t.SimulationProcess = v);
            _WellConstruction = new EFSingleChild<SimulationProcess, WellConstruction>(this, wellConstructionProperty, (t, v) => t.SimulationProcess = v, false);
            // Default simulation step. GetNextTimeStep passes it to the operations as the step
            // they should aim for.
            _TimeStep = TimeSpan.FromMinutes(3);
            _DataByDepth = new EFList<SimulationProcess, DepthData>(this, dataByDepthProperty, (t, v) => t.SimulationProcess = v);
            _PumpedMuds = new EFList<SimulationProcess, MudPortion>(this, pumpedMudsProperty, (t, v) => t.Owner = v);
            _TimeLog = new EFList<SimulationProcess, TimeRecord>(this, timeLogProperty, (t, v) => t.Owner = v);
            _Errors = new EFList<SimulationProcess, SimulationError>(this, errorProperty, (t, v) => t.Owner = v);
            _FCDistribution = new EFList<SimulationProcess, FeedingConcentration>(this, fcProperty, (t, v) => t.Owner = v);
            IntervalLink = new SPInterval(this);
            ColumnLink = new SPColumn(this);
            this._InitialFluids = new EFList<SimulationProcess, SPFluidInHole>(this, fluidsProperty, (t, v) => t.Owner = v);
            // Both list handlers turn item changes into property-changed notifications named
            // "InitialFluids" and "Operations". Both names are in RecalculateProperties, which the
            // _PropertyChanged override checks before it calls Recalculate(true).
            this._InitialFluids.ListChanged += new ListChangedEventHandler(_InitialFluids_ListChanged);
            // _Operations is inherited from DrillingProcess, so it must already exist when this
            // subscription is made.
            this._Operations.ListChanged += new ListChangedEventHandler(_Operations_ListChanged);
            this.DrillingParameters = new DrillingParameters();
            this.DensitiesAtShoe = new DensitiesData();
            this.DensitiesAtBottom = new DensitiesData();
            this.hydraulicsSummary = new HydraulicsSummary(this);
            this.IgnoredErrors = new List<int>();
        }

        void _Operations_ListChanged(object sender, ListChangedEventArgs e)
        {
            this._PropertyChanged("Operations");
        }

        void _InitialFluids_ListChanged(object sender, ListChangedEventArgs e)
        {
            this._PropertyChanged("InitialFluids");
        }

        /// <summary>
        /// Defaults to true. While it is true, UpdateHoleCleaning stops after the transport
        /// efficiency check, so feeding concentrations are neither created nor moved.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public bool UseStaticCuttingsConcentration { get; set; } = true;

        #region Model

        #region Project

        /// <summary>
        /// Controllers that callers add here are run through HandleError at the start of every
        /// Recalculate, before the built-in checks. The setter is private, so the list object
        /// itself stays the same for the life of the instance.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public List<CustomErrorController> PreCheck
        {
            get;
            private set;
        } = new List<CustomErrorController>();

        /// <summary>
        /// Ownership wrapper created in the constructor. ProjectId and Project only forward to its
        /// OwnerId and Owner.
        /// </summary>
        [Browsable(false)]
        public EFOwnership<Project, SimulationProcess> _Project { get; set; }

        /// <summary>
        /// Second column of the unique index IX_SimulationProcess_Name, whose first column is
        /// _Name. The pair (name, project) must therefore be unique.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.Index("IX_SimulationProcess_Name", 2, IsUnique = true)]
        public long? ProjectId
        {
            get { return _Project.OwnerId; }
            set { _Project.OwnerId = value; }
        }

        public Project Project
        {
            get { return _Project.Owner; }
            set { _Project.Owner = value; }
        }

        #endregion

        #region Interval

        /// <exclude>Excluded</exclude>
        [NotMapped]
        [Browsable(false)]
        public EFLink<SimulationProcess, DrillingInterval> IntervalLink { get; set; }

        /// <summary>
        /// Mapped key of the interval link. Reads and writes go straight to IntervalLink.Id.
        /// </summary>
        [Browsable(false)]
        public long? _IntervalId
        {
            get { return IntervalLink.Id; }
            set { IntervalLink.Id = value; }
        }

        /// <exclude>Excluded</exclude>
        [Browsable(false)]
        public DrillingInterval _Interval
        {
            // The mapped side hands a loaded entity to OnContextLoad. The public Interval setter
            // instead assigns IntervalLink.Entity through SetValue.
            get { return IntervalLink.Entity; }
            set { IntervalLink.OnContextLoad(value); }
        }

        /// <summary>
        /// Interval is in RecalculateProperties, so a notification for it leads to
        /// Recalculate(true).
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Interval")]
        public DrillingInterval Interval
        {
            get { return _Interval; }
            set { this.SetValue(this._Interval, value, (v) => this.IntervalLink.Entity = v); }
        }

        /// <summary>
        /// Clamps _InitialDepth into the interval's [_TopMD, _BottomMD]. For example, with top 1000
        /// and bottom 2000, an initial depth of 2500 gives min(2000, max(1000, 2500)) = 2000, and
        /// 500 gives 1000. Without an interval the raw value is returned. Recalculate, UpdateWC and
        /// _FinalDepth all use this value as the depth drilling starts from.
        /// </summary>
        [Browsable(false)]
        public double _CorrectedInitialDepth
        {
            get
            {
                if (Interval != null)
                    return Math.Min(Interval._BottomMD, Math.Max(Interval._TopMD, _InitialDepth));
                else
                    return _InitialDepth;
            }
        }
        #endregion

        #region Drilling Column

        /// <exclude>Excluded</exclude>
        [Browsable(false)]
        [NotMapped]
        public EFLink<SimulationProcess, DrillString> ColumnLink { get; set; }

        /// <summary>
        /// Mapped key of the drill string link, built the same way as _IntervalId.
        /// </summary>
        [Browsable(false)]
        public long? _ColumnId
        {
            get { return this.ColumnLink.Id; }
            set { this.ColumnLink.Id = value; }
        }

        /// <exclude>Excluded</exclude>
        [Browsable(false)]
        public DrillString _Column
        {
            get { return this.ColumnLink.Entity; }
            set { ColumnLink.OnContextLoad(value); }
        }

        /// <summary>
        /// Column is used to build pipe sections in UpdateWC, downhole equipment losses in
        /// UpdateOthers and the bit size in several places. Changing it triggers a full
        /// recalculation through RecalculateProperties.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DrillString")]
        public DrillString Column
        {
            get { return this._Column; }
            set { this.SetValue(this._Column, value, v => this.ColumnLink.Entity = v); }
        }

        #endregion

        #region Initial Fluids

        [Browsable(false)]
        public EFList<SimulationProcess, SPFluidInHole> _InitialFluids { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FluidsInHole")]
        public EFList<SimulationProcess, SPFluidInHole> InitialFluids
        {
            // Every getter of this kind calls LoadData on the wrapper before returning it, so
            // callers always receive the loaded list. The underscore properties skip that call.
            get
            {
                _InitialFluids.LoadData();
                return _InitialFluids;
            }
        }

        #endregion

        #region Process Documentation

        /// <summary>
        /// First column of the unique index that also holds ProjectId. It is capped at 450
        /// characters.
        /// </summary>
        [Browsable(false)]
        [MaxLength(450)]
        [System.ComponentModel.DataAnnotations.Schema.Index("IX_SimulationProcess_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        /// <summary>
        /// Marked Required by the validation attribute. It reads and writes _Name directly, with no
        /// SetValue call.
        /// </summary>
        [NotMapped]
        [EFCore.ValidationExt.Required]
        [DisplayNameRes(typeof(Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Browsable(false)]
        public string _Description { get; set; }
        /// <summary>
        /// Read-only view. Only the mapped _Description can be assigned.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Description")]
        public string Description
        {
            get { return _Description; }
        }

        [Browsable(false)]
        public DateTime _CreationDate { get; set; }
        /// <summary>
        /// Read-only view. The creation and modification dates change only through their mapped
        /// underscore fields.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "CreationDate")]
        public DateTime CreationDate
        {
            get { return _CreationDate; }
        }

        [Browsable(false)]
        public DateTime _ModificationDate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ModificationDate")]
        public DateTime ModificationDate
        {
            get { return _ModificationDate; }
        }

        #endregion

        #region Temperature

        /// <summary>
        /// The enum value picks the branches in UpdateTemperatureData, _InletTemperature,
        /// FillConstantWithTimeData and UpdateDataByDepth_New. The last of these compares it with
        /// "greater than StaticGeothermal", so the order of the enum members matters.
        /// </summary>
        [Browsable(false)]
        public TemperatureProfile _TemperatureProfile { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TemperatureProfile")]
        [DescriptionRes(typeof(Resources), "TemperatureProfileDesc")]
        public TemperatureProfile TemperatureProfile
        {
            get { return _TemperatureProfile; }
            set { this.SetValue(this.TemperatureProfile, value, (v) => this._TemperatureProfile = v); }
        }

        [Browsable(false)]
        public double _InitialInletTemperature { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InitialInletTemperature")]
        public double InitialInletTemperature
        {
            // Reads and writes pass the same argument to GetMeasured/SetMeasured as every
            // temperature property in this class. The mapped field keeps the stored value.
            get { return GetMeasured(() => this._InitialInletTemperature, 10000); }
            set { SetMeasured(this.InitialInletTemperature, value, (v) => this._InitialInletTemperature = v, 10000); }
        }

        [Browsable(false)]
        public double _InletTempDifference { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InOutTempDifference")]
        public double InletTempDifference
        {
            // Subtracted from the outlet temperature in the default branch of _InletTemperature.
            // That branch covers every profile except the three handled explicitly.
            get { return GetMeasured(() => this._InletTempDifference, 10000); }
            set { SetMeasured(this.InletTempDifference, value, (v) => this._InletTempDifference = v, 10000); }
        }

        #endregion

        #region RPM and Cuttings

        [Browsable(false)]
        public bool _RheologyPrediction { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RheologyPrediction")]
        public bool RheologyPrediction
        {
            // When true, UpdateDataByDepth_New predicts rheology at each point's temperature and
            // pressure from the mud's PVT test. That happens only where
            // RheologyPredictionController passes; otherwise Fann readings are copied from the
            // mud.
            get { return _RheologyPrediction; }
            set { this.SetValue(this.RheologyPrediction, value, v => this._RheologyPrediction = v); }
        }

        [Browsable(false)]
        public double _StepByDepth { get; set; }
        /// <summary>
        /// Spacing of the regular depth grid. For example, hole depth 2500 and step 1000 give
        /// Ceiling(2.5) + 1 = 4 points: 0, 1000, 2000 and 2500. The attribute requires a value
        /// above zero, and StepByDepthController checks it again before the grid is built.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "StepByDepth")]
        [GreaterThan(0d, ErrorMessageResourceName = "StepByDepthMustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        public double StepByDepth
        {
            get { return GetMeasured(() => this._StepByDepth, 1000); }
            set { SetMeasured(this.StepByDepth, value, (v) => this._StepByDepth = v, 1000); }
        }

        [Browsable(false)]
        public bool _UseInPLCRPM { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "UseEffectOfRPM")]
        [DescriptionRes(typeof(Resources), "UseEffectOfRPMInPressureLoss")]
        public bool UseInPLCRPM
        {
            // Each of the four UseInPLC flags adds one bit to HCOptions. That value goes into
            // every UpdateHydraulic call on the depth profile.
            get { return _UseInPLCRPM; }
            set { this.SetValue(this.UseInPLCRPM, value, v => this._UseInPLCRPM = v); }
        }

        [Browsable(false)]
        public bool _UseInPLCCuttings { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "UseEffectOfCuttings")]
        [DescriptionRes(typeof(Resources), "UseEffectOfCuttingsPressureLoss")]
        public bool UseInPLCCuttings
        {
            get { return _UseInPLCCuttings; }
            // Also gates UpdateHoleCleaning: without this flag the Cuttings bit in HCOptions is
            // clear and that method returns at once.
            set { this.SetValue(this.UseInPLCCuttings, value, v => this._UseInPLCCuttings = v); }
        }

        [Browsable(false)]
        public bool _UseInPLCEccentricity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "UseEffectOfEccentricity")]
        [DescriptionRes(typeof(Resources), "UseEffectOfEccentricityInPressureLoss")]
        public bool UseInPLCEccentricity
        {
            get { return _UseInPLCEccentricity; }
            set { this.SetValue(this.UseInPLCEccentricity, value, (v) => this._UseInPLCEccentricity = v); }
        }

        [Browsable(false)]
        public bool _UseInPLCToolJoint { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "UseEffectOfTJ")]
        [DescriptionRes(typeof(Resources), "UseEffectOfToolJointsInPressureLoss")]
        public bool UseInPLCToolJoint
        {
            get { return _UseInPLCToolJoint; }
            set { this.SetValue(this.UseInPLCToolJoint, value, (v) => this._UseInPLCToolJoint = v); }
        }

        #endregion

        #region Eccentricity

        /// <summary>
        /// Mapped to a column whose name differs from the property name. UpdateOthers adds this
        /// margin to pore equivalent densities and subtracts it from fracture ones.
        /// </summary>
        [Browsable(false)]
        [Column("_ECDSafetiMargin")]
        public double _ECDSafetyMargin { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ECDSafetyMargin")]
        public double ECDSafetyMargin
        {
            get { return this.GetMeasured(this._ECDSafetyMargin, 12000); }
            set { this.SetMeasured(this.ECDSafetyMargin, value, (v) => this._ECDSafetyMargin = v, 12000); }
        }

        #endregion

        #region Performance

        /// <summary>
        /// Not mapped. When true, SinchronizeErrorsLog keeps errors recorded at or after the
        /// current Position instead of removing them before a new pass.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public bool _AccumulateErrors { get; set; }

        #endregion

        #region Calculation Parameters

        [Browsable(false)]
        public TimeSpan _TimeStep { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TimeStep")]
        public TimeSpan TimeStep
        {
            get { return this._TimeStep; }
            set { this.SetValue(TimeStep, value, (v) => this._TimeStep = v); }
        }

        /// <summary>
        /// Minute-based view of TimeStep. For example, 4.5 becomes a TimeSpan of 4 minutes 30
        /// seconds.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public double TimeStepMins
        {
            get { return TimeStep.TotalMinutes; }
            set { this.TimeStep = TimeSpan.FromMinutes(value); }
        }

        [Browsable(false)]
        public EFList<SimulationProcess, WCDetail> _InitialComponents { get;
           private set; }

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

        [Browsable(false)]
        public EFList<SimulationProcess, DepthData> _DataByDepth { get; private set; }
        [DisplayNameRes(typeof(Resources), "DataVsDepths")]
        [NotMapped]
        public EFList<SimulationProcess, DepthData> DataByDepth
        {
            get
            {
                _DataByDepth.LoadData();
                return _DataByDepth;
            }
        }

        [Browsable(false)]
        public EFList<SimulationProcess, MudPortion> _PumpedMuds { get; private set; }
        [DisplayNameRes(typeof(Resources), "PumpedMuds")]
        [NotMapped]
        public EFList<SimulationProcess, MudPortion> PumpedMuds
        {
            get
            {
                _PumpedMuds.LoadData();
                return _PumpedMuds;
            }
        }

        [Browsable(false)]
        public EFList<SimulationProcess, TimeRecord> _TimeLog { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TimeLog")]
        public EFList<SimulationProcess, TimeRecord> TimeLog
        {
            get
            {
                _TimeLog.LoadData();
                return _TimeLog;
            }
        }

        [Browsable(false)]
        public EFList<SimulationProcess, SimulationError> _Errors { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SimulationErrors")]
        public EFList<SimulationProcess, SimulationError> Errors
        {
            get
            {
                _Errors.LoadData();
                return _Errors;
            }
        }

        /// <summary>
        /// Progress is stored as ticks in a long column. ProcessProgress turns it back into a
        /// TimeSpan.
        /// </summary>
        [Browsable(false)]
        public long _ProcessProgress { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ProcessProgress")]
        public TimeSpan ProcessProgress
        {
            get { return TimeSpan.FromTicks(_ProcessProgress); }
            // Every assignment recalculates. The reset flag is true exactly when the new value is
            // zero, because Position reads ProcessProgress. Recalculate does nothing while
            // updating or notificationsLocked is set.
            set
            {
                this.SetValue(ProcessProgress, value, (v) => this._ProcessProgress = v.Ticks);
                this.Recalculate(Position == TimeSpan.Zero);
            }
        }

        [Browsable(false)]
        public double TrippingFlowDistribution
        {
            get { return trippingFlowDistribution; }
        }

        /// <summary>
        /// Starts a batch. Recalculations still run, but notifications are held until
        /// EndCalculations.
        /// </summary>
        public void BeginCalculations()
        {
            silentCalculations = true;
        }

        public void EndCalculations()
        {
            silentCalculations = false;
            // An empty property name signals that all properties changed, so one notification
            // covers every pass made during the batch.
            this._PropertyChanged(String.Empty);
        }

        /// <summary>
        /// Returns true only when all steps finish. The steps run in dependency order: geometry
        /// before mud placement, mud placement before the depth profile, the profile before section
        /// hydraulics and summaries.
        /// </summary>
        public bool Recalculate(bool aResetDataByDepth = false)
        {
            if (notificationsLocked || updating)
                return false;

            try
            {
                // Removes errors stamped at or after Position first, so a repeated pass at the
                // same time does not log the same errors twice.
                this.SinchronizeErrorsLog();

                this.PreCheck.ForEach(t => SimulationError.HandleError(this, t));

                SimulationError.HandleError(this, new IntervalController(this));
                SimulationError.HandleError(this, new MissingDataController(SEType.Critical, this.Interval, "Wellbore"));

                SimulationError.HandleError(this, new InitialDepthController(this));

                // At the start of the simulation, initial components are rebuilt from the project
                // for the clamped start depth, and the geometry is rebuilt from them.
                if (Position == TimeSpan.Zero)
                {
                    InitialComponents.DeleteAll();
                    Project.BuildWellConstruction(Project, InitialComponents, Interval, _CorrectedInitialDepth);

                    UpdateWC();
                }

                // Drops and recomputes the cached active operation for the new Position. This must
                // come before UpdateDrillingParameters, which reads CurrentActivity.
                SetActiveOperation();
                UpdateDrillingParameters();
                // Later positions rebuild geometry after drilling parameters are written. A
                // negative Position skips both UpdateWC calls.
                if (this.Position > TimeSpan.Zero)
                    UpdateWC();

                if (ActiveOperation != null)
                    ActiveOperation.HandleError(this);

                UpdatePumpedMuds();
                // Needs FluidsInHole and PumpedMuds from the previous call. The reset flag clears
                // all depth points so their depth-constant data is filled again.
                UpdateDataByDepth_New(aResetDataByDepth);

                // Runs after the profile, and overwrites the annulus overbalance and ECD of every
                // depth point with values from the section losses.
                UpdateWCData();
                
                UpdateOthers();
                UpdateTimeLog();
                UpdateTemperatureData();

                return true;
            }
            catch (SimulationErrorException)
            {
                return false;
            }
            catch (ApplicationException ex)
            {
                // Records other application errors as a critical entry with code -1 and the
                // exception message. GetNextTimeStep then refuses to continue because of it.
                var res = Errors.Add(true);
                res._ErrorType = SEType.Critical;
                res._Description = ex.Message;
                res._Code = -1;

                return false;
            }
            finally
            {
                // Runs even after a failed pass, so listeners still see a notification and
                // Recalculated unless a batch is open.
                if (!this.silentCalculations)
                {
                    this._PropertyChanged(String.Empty);
                    this.Recalculated?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Does nothing for the static profiles. An adapter created while Position is not zero
        /// first calls Restore. After that, position zero resets the adapter and any other position
        /// advances it.
        /// </summary>
        void UpdateTemperatureData()
        {
            if (TemperatureProfile == TemperatureProfile.DynamicWithConstantInlet || TemperatureProfile == TemperatureProfile.DynamicWithFloatIntlet)
            {
                if (HTAdapter == null)
                {
                    HTAdapter = new HTAdapter(this);
                    if (Position != TimeSpan.Zero)
                        HTAdapter.Restore();
                }

                if (Position == TimeSpan.Zero)
                    HTAdapter.Reset();
                else
                    HTAdapter.Recalculate();
            }
        }

        /// <summary>
        /// Appends one placed fluid interval to FluidsInHole. Pipe and under-bit entries pass 0 as
        /// the inner diameter; only annulus entries have a real ID.
        /// </summary>
        MudDetail AddMudData(double aOD, double aID, double aTop, double aBottom, MudPortion aMudPortion, InsideWellLocation aLocation)
        {
            var item = FluidsInHole.Add(true);
            item._OD = aOD;
            item._ID = aID;
            item._TopMD = aTop;
            item._BottomMD = aBottom;
            item._MudPortion = aMudPortion;
            item._Location = aLocation;

            return item;
        }

        /// <summary>
        /// Works in two phases. First it rebuilds PumpedMuds from the initial fluids and the mud
        /// the operations pumped up to ProcessProgress. Then it places those portions in the well
        /// as FluidsInHole intervals. Placement walks from the newest portion to the oldest: down
        /// the pipe, into the open hole below the bit, then up the annulus.
        /// </summary>
        void UpdatePumpedMuds()
        {
            PumpedMuds.BeginUpdate();
            try
            {
                this.PumpedMuds.DeleteAll();

                SimulationError.HandleError(this, new FluidsInHoleController(this));

                // Initial fluids without a fluid or fluid type get no portion, and the mud name is
                // taken from the fluid type.
                foreach (var ifs in InitialFluids)
                {
                    if (ifs.Fluid != null && ifs.Fluid.FluidType != null)
                    {
                        var pm = PumpedMuds.Add(true);
                        pm.ReadFrom(ifs.Fluid, new ReadContext(ifs.Fluid, this.Context), null);
                        pm._Name = ifs.Fluid.FluidType.Name;
                        pm._Volume = ifs._Volume;
                    }
                }

                // Each operation adds mud for as much of the remaining time as it covers. For
                // example, with progress 5 h and operations of 2 h and 4 h: the first gets 2 h and
                // 3 h remain; the second gets 3 h; then 3 - 4 = -1 h, which ends the loop.
                var rt = this.ProcessProgress;
                foreach (var op in Operations)
                {
                    var ot = op._OperationDuration;
                    if (rt <= ot)
                        op.AddMudData(rt, this);
                    else
                        op.AddMudData(ot, this);

                    rt -= op._OperationDuration;
                    if (rt <= TimeSpan.Zero)
                        break;
                }

                // Every portion is validated after the list is complete, so portions added by
                // operations are checked too.
                this.PumpedMuds.ForEach(t => SimulationError.HandleError(this, new MudWeightController(t)));
                this.PumpedMuds.ForEach(t => SimulationError.HandleError(this, new RheologyModelController(t)));
                this.PumpedMuds.ForEach(t => SimulationError.HandleError(this, new MPFannReadingsController(t)));
            }
            finally
            {
                this.PumpedMuds.EndUpdate();
            }

            FluidsInHole.BeginUpdate();
            // FluidsInHole is cleared here, while PumpedMuds was emptied with DeleteAll above.
            FluidsInHole.Clear();

            try
            {
                // Placement state that carries over between portions. In the pipe and below the
                // bit lDepth grows downward from 0. In the annulus it starts at the bit and moves
                // up toward 0.
                InsideWellLocation lLocation = InsideWellLocation.InsidePipe;

                double lDepth = 0;
                // The newest portion is the last in the list, so it is placed first, at the top of
                // the pipe, and older mud is pushed deeper and around the bit.
                for (int i = PumpedMuds.Count - 1; i >= 0; i--)
                {
                    var lPM = PumpedMuds[i];
                    // Empty portions are skipped, except the oldest, which is always placed.
                    if (lPM._Volume == 0 && lPM != PumpedMuds.FirstOrDefault())
                        continue;

                    double lv = lPM._Volume;
                    // The oldest portion gets unlimited volume so it fills whatever is left. When
                    // bit depth differs from hole depth, every portion gets unlimited volume. The
                    // first portion placed (the newest) then fills pipe, open hole and annulus,
                    // and the loop stops once the annulus reaches depth 0.
                    if (lPM == PumpedMuds.FirstOrDefault() || WellConstruction._BitDepth != WellConstruction._HoleDepth)
                        lv = Double.MaxValue;

                    if (lLocation == InsideWellLocation.InsidePipe)
                    {
                        foreach (var psection in WellConstruction.PipeSections)
                        {
                            if (lv <= 0)
                                break;
                            // Sections that end at or above the current depth are already filled
                            // by newer portions.
                            if (psection._Bottom <= lDepth)
                                continue;

                            var len = psection._Bottom - lDepth;
                            // Diameters are divided by 1000 before every volume or area call in
                            // this class.
                            var v = CalcLibrary.Volume.Cilinder(psection._Pipe._ID / 1000, len);
                            if (v <= lv)
                            {
                                this.AddMudData(psection._Pipe._ID, 0, lDepth, psection._Bottom, lPM, lLocation);
                                lv -= v;
                                lDepth = psection._Bottom;
                            }
                            else
                            {
                                // Partial fill scales length by the volume ratio. For example,
                                // from lDepth 200 to a bottom of 1000 (len 800), with remaining
                                // volume one quarter of v, the portion covers 200 to 400 and
                                // lDepth becomes 400.
                                len = lv / v * len;
                                this.AddMudData(psection._Pipe._ID, 0, lDepth, lDepth + len, lPM, lLocation);
                                lDepth += len;
                                lv = 0;
                            }
                        }

                        // Volume left after the last pipe section spills into the open hole below
                        // the bit.
                        if (lv > 0)
                            lLocation = InsideWellLocation.UnderBit;
                    }

                    if (lLocation == InsideWellLocation.UnderBit && lv > 0)
                    {
                        foreach (var section in WellConstruction.HoleSections)
                        {
                            if (lv <= 0)
                                break;

                            if (section._Bottom <= lDepth)
                                continue;

                            var len = section._Bottom - lDepth;
                            var v = CalcLibrary.Volume.Cilinder(section._Diameter / 1000, len);

                            if (v <= lv)
                            {
                                this.AddMudData(section._Diameter, 0, lDepth, section._Bottom, lPM, lLocation);
                                lv -= v;
                                lDepth = section._Bottom;
                            }
                            else
                            {
                                len = lv / v * len;
                                this.AddMudData(section._Diameter, 0, lDepth, lDepth + len, lPM, lLocation);
                                lDepth += len;
                                lv = 0;
                            }
                        }

                        if (lv > 0)
                        {
                            lLocation = InsideWellLocation.InsideAnnulas;
                            // Annulus filling restarts at bit depth and goes upward, whatever
                            // depth the under-bit fill reached.
                            lDepth = WellConstruction._BitDepth;
                        }
                    }

                    if (lLocation == InsideWellLocation.InsideAnnulas && lv > 0)
                        for (int j = WellConstruction.AnnularSections.Count - 1; j >= 0; j--)
                        {
                            if (lv <= 0)
                                break;
                            var asct = WellConstruction.AnnularSections[j];
                            if (asct._Top >= lDepth)
                                continue;

                            var len = lDepth - asct._Top;
                            // The two-diameter overload gives the annular volume between OD and ID
                            // over the length.
                            var v = CalcLibrary.Volume.Cilinder(asct._OD / 1000, asct._ID / 1000, len);

                            if (v <= lv)
                            {
                                this.AddMudData(asct._OD, asct._ID, asct._Top, lDepth, lPM, lLocation);
                                lv -= v;
                                lDepth = asct._Top;
                            }
                            else
                            {
                                // Partial fill covers the band just above lDepth, from lDepth -
                                // len up to lDepth.
                                len = lv / v * len;
                                this.AddMudData(asct._OD, asct._ID, lDepth - len, lDepth, lPM, lLocation);
                                lDepth -= len;
                                lv = 0;
                            }
                        }

                    // Once the annulus is full to surface, any older portions that remain are not
                    // placed.
                    if (lLocation == InsideWellLocation.InsideAnnulas && lDepth <= 0)
                        break;
                }
            }
            finally
            {
                FluidsInHole.EndUpdate();
            }
        }

        /// <summary>
        /// Cached result of the ActiveOperation scan. SetActiveOperation and ResetActiveOperation
        /// null it so the next read scans again.
        /// </summary>
        DrillingOperation activeOperation;
        /// <summary>
        /// Start time of the cached operation. It is only valid after the ActiveOperation getter
        /// has run.
        /// </summary>
        TimeSpan activeOperationStartTime;
        internal TimeSpan ActiveOperationStartTime
        {
            get { return activeOperationStartTime; }
        }

        [DisplayNameRes(typeof(Resources), "Operation")]
        public DrillingOperation ActiveOperation
        {
            // Scans operations in order, adding up durations, and stops at the first valid
            // operation whose end is at or after Position. For example, with durations 2 h and 3 h
            // and Position 4 h: 0 + 2 < 4, so the start becomes 2 h; 2 + 3 >= 4, so the second
            // operation is chosen with start 2 h. At exactly 2 h the first is chosen. Operations
            // that fail OperationDurationController are skipped. Past the end, the last valid one
            // stays active.
            get
            {
                if (activeOperation == null)
                {
                    this.activeOperationStartTime = TimeSpan.Zero;

                    foreach (var op in Operations)
                    {
                        var op_duration = op._OperationDuration;

                        if (SimulationError.HandleError(this, new OperationDurationController(op)) == SimulationError.Ok)
                        {
                            this.activeOperation = op;
                            if (activeOperationStartTime + op_duration >= Position)
                                break;
                            else
                                activeOperationStartTime += op_duration;
                        }
                    }

                    // With no valid operation, a single operation at time zero is still returned,
                    // but it is not cached.
                    if (activeOperation == null && Operations.Count == 1 && Position == TimeSpan.Zero)
                        return Operations.FirstOrDefault();
                }

                return activeOperation;
            }
        }

        public void ResetActiveOperation()
        {
            activeOperation = null;
        }

        void SetActiveOperation()
        {
            SimulationError.HandleError(this, new MissingDataController(SEType.Critical, this, "Operations"));
            var lActiveOperation = activeOperation;
            activeOperation = null;

            // The active operation is validated only when it changed or at time zero, so
            // ValidationController does not run again on every step inside the same operation.
            if (lActiveOperation != ActiveOperation || Position == TimeSpan.Zero)
            {
                if (ActiveOperation != null)
                    SimulationError.HandleError(this, new ValidationController(ActiveOperation));
            }
        }

        /// <summary>
        /// Fills the summary values at the bottom (the last depth point) and at the shoe, the
        /// hydraulic loss totals, downhole equipment losses, the TFA check and the minimum flow
        /// rate. It reads results from UpdateDataByDepth_New and UpdateWCData, so it must run after
        /// both.
        /// </summary>
        void UpdateOthers()
        {
            DensitiesAtBottom._ECD = DataByDepth.LastOrDefault().InsideAnnulas._ECD;
            DensitiesAtBottom._ESD = DataByDepth.LastOrDefault().InsideAnnulas._ESD;
            DensitiesAtBottom._LMW = DataByDepth.LastOrDefault().InsidePipe._LMW;

            // Pore and fracture limits are narrowed by the safety margin. For example, pore 1.20
            // with margin 0.05 gives 1.25, and fracture 1.60 gives 1.55.
            DensitiesAtBottom._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, WellConstruction._HoleTVD) + _ECDSafetyMargin;
            DensitiesAtBottom._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, WellConstruction._HoleTVD) - _ECDSafetyMargin;

            var lShoeTVD = WellConstruction._ShoeTVD;
            // Without a shoe TVD, the shoe values are left as they were.
            if (lShoeTVD != null)
            {

                DensitiesAtShoe._ECD = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._ECD, WellConstruction._ShoeMD.Value, false);
                DensitiesAtShoe._ESD = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._ESD, WellConstruction._ShoeMD.Value, false);
                DensitiesAtShoe._LMW = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._LMW, WellConstruction._ShoeMD.Value, false);

                DensitiesAtShoe._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lShoeTVD.Value) + _ECDSafetyMargin;
                DensitiesAtShoe._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, lShoeTVD.Value) - _ECDSafetyMargin;

                DensitiesAtShoe._StaticPressure = DataByDepth.GetIntermediate(v => v._MD, v => v.InsideAnnulas._Pressure, WellConstruction._ShoeMD.Value, false);
                // Shoe dynamic pressure adds to the static pressure the annular losses that the
                // keyed Sum returns for section bottoms up to the shoe MD.
                DensitiesAtShoe._DynamicPressure = DensitiesAtShoe._StaticPressure + WellConstruction.AnnularSections.Sum(t => t._Bottom, t => t.Hydraulics._PressureLoss, WellConstruction._ShoeMD.Value);
            }

            var lAtBitData = DataByDepth.FirstOrDefault(t => t.BitPosition);
            // Imbalance at the bit is annulus pressure minus pipe pressure plus surface back
            // pressure. It keeps its old value when no point is at the bit.
            if (lAtBitData != null)
                this.HydraulicsSummary._PressureImbalance = lAtBitData.InsideAnnulas._Pressure - lAtBitData.InsidePipe._Pressure + DrillingParameters._BackPressure;

            HydraulicsSummary._SurfaceEquipmentPressureLoss = WellConstruction.SurfaceEquipment.Sum(t => t.Hydraulics._PressureLoss);
            HydraulicsSummary._DrillStringPressureLoss = WellConstruction.PipeSections.Sum(t => t.Hydraulics._PressureLoss);
            HydraulicsSummary._AnnulusPressureLoss = WellConstruction.AnnularSections.Sum(t => t.Hydraulics._PressureLoss);

            this.DensitiesAtBottom._StaticPressure = DataByDepth.LastOrDefault().InsideAnnulas._Pressure;
            // At the bottom, the full annulus loss is added to static pressure.
            this.DensitiesAtBottom._DynamicPressure = DataByDepth.LastOrDefault().InsideAnnulas._Pressure + HydraulicsSummary._AnnulusPressureLoss;

            // Reset on every pass. It is only rebuilt when a depth point lies exactly at the bit:
            // valid downhole equipment adds its loss at the current flow rate with the pipe-side
            // mud at that point, then the differential pressure is added.
            HydraulicsSummary._DownholeEquipmentPressureLosses = 0;
            DepthData lData = DataByDepth.FirstOrDefault(t => t.BitPosition);
            if (lData != null)
            {
                foreach (var de in Column.DownholeEquipment)
                    if (SimulationError.HandleError(this, new DownholeEquipmentController(de)) == SimulationError.Ok)
                        HydraulicsSummary._DownholeEquipmentPressureLosses += de.Converter.GetPressureLoss(DrillingParameters._FlowRate, lData.InsidePipe.MudInside.RheologyModel, lData.InsidePipe._LMW, lData.InsidePipe);

                HydraulicsSummary._DownholeEquipmentPressureLosses += DrillingParameters._DifferentialPressure;
            }

            if (DrillingParameters._FlowRate > 0)
                SimulationError.HandleError(this, new TFAController(this));

            // Highest minimum flow rate of any depth point, or 0 for an empty profile.
            HoleCleaning._MinFlowRate = DataByDepth.Count > 0 ? DataByDepth.Max(t => t.InsideAnnulas._MinFlowRate) : 0;
        }

        void UpdateDrillingParameters()
        {
            // With no current activity, DrillingParameters keeps the values from the previous
            // pass.
            var lAct = CurrentActivity;
            lAct?.Write(DrillingParameters);
        }

        /// <summary>
        /// Deletes errors from the end of the log while their Time is at or after Position. It
        /// stops at the first earlier entry, so it relies on errors being appended in time order.
        /// </summary>
        void SinchronizeErrorsLog()
        {
            if (_AccumulateErrors)
                return;
            this.Errors.BeginUpdate();
            try
            {
                while (Errors.LastOrDefault() != null && Errors.LastOrDefault().Time >= Position)
                    Errors.Delete(Errors.LastOrDefault());

            }
            finally
            {
                Errors.EndUpdate();
            }
        }

        /// <summary>
        /// Trims records later than Position but keeps one at exactly Position, so re-running a
        /// step refreshes that record instead of adding another. For example, with records at 0, 3,
        /// 6 and 9 minutes and Position 6, the 9-minute record is deleted and the 6-minute one is
        /// read again.
        /// </summary>
        void UpdateTimeLog()
        {
            TimeLog.BeginUpdate();
            try
            {
                while (TimeLog.LastOrDefault() != null && TimeLog.LastOrDefault().Time > Position)
                    TimeLog.Delete(TimeLog.LastOrDefault());

                if (TimeLog.LastOrDefault() == null || TimeLog.LastOrDefault().Time < Position)
                    TimeLog.Add(true);

                TimeLog.LastOrDefault().ReadData();
            }
            finally
            {
                TimeLog.EndUpdate();
            }
        }

        /// <summary>
        /// Calculates hydraulics for surface equipment, pipe sections and annular sections. It then
        /// rebuilds each depth point's annulus overbalance and ECD from the section losses,
        /// replacing the values UpdateDataByDepth_New computed point by point.
        /// </summary>
        void UpdateWCData()
        {
            var lOp = CurrentActivity;

            //>> Surface Equipent
            WellConstruction.SurfaceEquipment.BeginUpdate();
            try
            {
                foreach (var section in WellConstruction.SurfaceEquipment)
                    if (section._Diameter > 0)
                    {
                        // Surface equipment uses the inside-pipe state of the first, shallowest
                        // depth point, with its ESD passed as density.
                        var bit_data = DataByDepth.FirstOrDefault().InsidePipe;
                        lOp.UpdateHydraulic(section.Hydraulics, section._Diameter, CalcLibrary.Area.Disk(section._Diameter), section._Length, bit_data.MudInside.RheologyModel, bit_data._ESD, bit_data);
                    }
            }
            finally
            {
                WellConstruction.SurfaceEquipment.EndUpdate();
            }

            //>> Pipe Sections
            WellConstruction.PipeSections.BeginUpdate();
            WellConstruction.AnnularSections.BeginUpdate();
            try
            {
                foreach (var section in WellConstruction.PipeSections)
                    section.ReadHydraulic(this);

                double lLoss = 0;
                foreach (var section in WellConstruction.AnnularSections)
                {
                    section.ReadHydraulic(this);
                    // Running total from the top, so each annular section's ECD includes the
                    // losses of every section above it plus its own.
                    lLoss += section.Hydraulics._PressureLoss;

                    // The loss is multiplied by 1000 before PressureToDensity, as in all
                    // PressureToDensity calls in this class. It is converted at the section's
                    // bottom TVD.
                    section._ECD = DepthData.GetESDAtDepth(DataByDepth, section._Bottom, t => t.InsideAnnulas) + CalcLibrary.Hydraulic.Calculator.PressureToDensity(lLoss * 1000, section._BottomTVD);
                }

                DataByDepth.BeginUpdate();
                try
                {
                    DataByDepth.ForEach(t =>
                    {
                        t.InsideAnnulas._OverbalancePressure = WellConstruction.AnnularSections.Sum(v => v._Bottom, v => v.Hydraulics._PressureLoss, t._MD);
                        // Points at TVD 0 or above keep their earlier ECD instead of being
                        // converted at zero depth.
                        if (t._TVD > 0)
                            t.InsideAnnulas._ECD = t.InsideAnnulas._ESD + CalcLibrary.Hydraulic.Calculator.PressureToDensity(t.InsideAnnulas._OverbalancePressure * 1000, t._TVD);
                    });

                }
                finally
                {
                    DataByDepth.EndUpdate();
                }

            }
            finally
            {
                WellConstruction.AnnularSections.EndUpdate();
                WellConstruction.PipeSections.EndUpdate();
            }

            //>> WC
            WellConstruction._PropertyChanged(string.Empty);
        }

        [Browsable(false)]
        public EFSingleChild<SimulationProcess, WellConstruction> _WellConstruction { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WellConstruction")]
        public WellConstruction WellConstruction
        {
            get { return _WellConstruction.Child; }
        }

        /// <summary>
        /// Mapped storage behind the read-only _StandLength override.
        /// </summary>
        [Browsable(false)]
        public double _InternalStandLenght { get; set; }
        public override double _StandLength
        {
            get { return _InternalStandLenght; }
        }

        [Browsable(false)]
        public double _PumpsOutputPerStroke { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PumpOutputPerStroke")]
        public double PumpsOutputStroke
        {
            get { return GetMeasured(() => _PumpsOutputPerStroke, 8000); }
        }
        #endregion

        #region Measured

        /// <exclude>Excluded</exclude>
        [DisplayNameRes(typeof(Resources), "CurrentActivity")]
        public DrillingOperation CurrentActivity
        {
            // The ActiveOperation check comes first, so activeOperationStartTime is current before
            // it is subtracted. The activity is looked up by time elapsed inside the operation.
            get
            {
                if (ActiveOperation != null)
                    return ActiveOperation.GetActivity(ProcessProgress - activeOperationStartTime);

                return null;
            }
        }

        /// <exclude>Excluded</exclude>
        private HydraulicsSummary hydraulicsSummary;

        [DisplayNameRes(typeof(Resources), "BitHydraulicsPressureLosses")]
        public HydraulicsSummary HydraulicsSummary
        {
            get { return hydraulicsSummary; }
            // The private setters for both summaries copy into the existing instance with
            // ReadFrom, so references held elsewhere stay valid.
            private set { this.hydraulicsSummary.ReadFrom(value, null); }
        }

        /// <exclude>Excluded</exclude>
        private HoleCleaningSummary holeCleaning = new HoleCleaningSummary();

        [DisplayNameRes(typeof(Resources), "HoleCleaning")]
        public HoleCleaningSummary HoleCleaning
        {
            get { return holeCleaning; }
            private set { this.holeCleaning.ReadFrom(value, null); }
        }

        /// <exclude>Excluded</exclude>
        [DisplayNameRes(typeof(Resources), "DensitiesAtShoe")]
        public DensitiesData DensitiesAtShoe { get; private set; }

        /// <exclude>Excluded</exclude>
        [DisplayNameRes(typeof(Resources), "DensitiesAtBottom")]
        public DensitiesData DensitiesAtBottom { get; private set; }

        /// <exclude>Excluded</exclude>
        [DisplayNameRes(typeof(Resources), "DrillingParameters")]
        public DrillingParameters DrillingParameters { get; private set; }

        [NotMapped]
        [Browsable(false)]
        public TimeSpan Position
        {
            get { return ProcessProgress; }
            // Setting the position goes through ProcessProgress, so recalculation runs before
            // PositionChanged is raised.
            set
            {
                this.ProcessProgress = value;
                PositionChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// Returns zero when there is no active operation or no remaining step in any later
        /// operation. A critical last error is raised as an ApplicationException with that error's
        /// description. When the active operation has no step left, following operations are asked
        /// from their own start until one returns a non-zero step.
        /// </summary>
        public TimeSpan GetNextTimeStep()
        {
            if (ActiveOperation == null)
                return TimeSpan.Zero;

            if (this.Errors.LastOrDefault() != null && Errors.LastOrDefault().ErrorType == SEType.Critical)
                throw new ApplicationException(Errors.LastOrDefault().Description);

            // Here the elapsed time uses the operation's own StartTime, not
            // activeOperationStartTime.
            var lTimeStep = ActiveOperation.GetNextStep(ProcessProgress - ActiveOperation.StartTime, TimeStep);

            var lOp = ActiveOperation;
            while (lTimeStep == TimeSpan.Zero)
            {
                lOp = Operations.Next(lOp);
                if (lOp == null)
                    break;
                lTimeStep = lOp.GetNextStep(TimeSpan.Zero, TimeStep);
            }

            return lTimeStep;
        }

        #endregion

        #region IProcess implementation

        public event PositionChangedEventHandler PositionChanged;
        public event EventHandler Recalculated;
        #endregion

        #region IHydraulicsSummaryOwner implementation
        double IHydraulicsSummaryOwner._TFA
        {
            get
            {
                // Without a drill string the TFA is 0.
                if (Column == null)
                    return 0;

                return Column._TFA;
            }
        }

        double IHydraulicsSummaryOwner._MudWeight
        {
            // Inside-pipe mud weight interpolated at the bit depth of the current well
            // construction.
            get { return DataByDepth.GetIntermediate(v => v._MD, v => v.InsidePipe._LMW, WellConstruction._BitDepth); }
        }

        double IHydraulicsSummaryOwner._FlowRate
        {
            get { return this.DrillingParameters._FlowRate; }
        }

        #endregion

        #region ICalcuilationData implementation

        [Browsable(false)]
        public double _HoleSize
        {
            // Bit size for the current string and interval, or 0 when it has none.
            get { return DrillString._GetBitSize(Column, Interval).GetValueOrDefault(); }
        }

        [NotMapped]
        [Browsable(false)]
        public double _InletTemperature
        {
            get
            {
                // Static and DynamicWithConstantInlet return the fixed inlet value.
                // StaticGeothermal returns the top inside-pipe temperature, or else the project
                // surface temperature, or else 0. Every other profile subtracts the set difference
                // from the top annulus temperature. For example, an outlet of 45 with a difference
                // of 5 gives 40. The surface temperature replaces the outlet when the annulus
                // value is not positive.
                switch (TemperatureProfile)
                {
                    case TemperatureProfile.Static: return _InitialInletTemperature;
                    case TemperatureProfile.DynamicWithConstantInlet: return _InitialInletTemperature;
                    case TemperatureProfile.StaticGeothermal: return DataByDepth.FirstOrDefault()?.InsidePipe?._Temperature ?? Project?._SurfaceTemperature ?? 0;
                    default:
                        var lFirst = DataByDepth.FirstOrDefault();
                        return (lFirst?.InsideAnnulas?._Temperature > 0 ? lFirst.InsideAnnulas._Temperature : Project?._SurfaceTemperature ?? 0) - this._InletTempDifference;
                }
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InletTemperature")]
        public double InletTemperature
        {
            get { return GetMeasured(() => _InletTemperature, 10000); }
        }

        [NotMapped]
        [Browsable(false)]
        public double _OutletTemperature
        {
            get
            {
                // 0 when the depth profile is empty.
                if (DataByDepth.FirstOrDefault() == null)
                    return 0;
                return DataByDepth.FirstOrDefault().InsideAnnulas._Temperature;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "OutletTemperature")]
        public double OutletTemperature
        {
            get { return GetMeasured(() => _OutletTemperature, 10000); }
        }


        [NotMapped]
        [Browsable(false)]
        public double _BottomTemperature
        {
            get
            {
                // An empty profile falls back to the inlet temperature.
                if (DataByDepth.LastOrDefault() == null)
                    return _InletTemperature;
                return DataByDepth.LastOrDefault().InsidePipe._Temperature;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "BottomHoleTemperature")]
        public double BottomTemperature
        {
            get { return GetMeasured(() => _BottomTemperature, 10000); }
        }

        /// <summary>
        /// Every property notification passes through here. Changes to inlet temperature or profile
        /// also announce the three derived temperatures through SkipItemChanged. Names in
        /// RecalculateProperties start Recalculate(true). The empty name Recalculate raises itself
        /// is not in that list, so it does not recurse.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            var lName = aProperty.PropertyName;

            if (lName.Equals("InitialInletTemperature") || lName.Equals("TemperatureProfile"))
            {
                this._PropertyChanged(new SkipItemChanged("InletTemperature"));
                this._PropertyChanged(new SkipItemChanged("OutletTemperature"));
                this._PropertyChanged(new SkipItemChanged("BottomTemperature"));
            }
            if (RecalculateProperties.Contains(lName))
                this.Recalculate(true);
        }

        public override string ToString()
        {
            return this.Name;
        }

        #endregion

        [NotMapped]
        [Browsable(false)]
        public List<int> IgnoredErrors { get; private set; }

        /// <summary>
        /// First pumped mud: the portion built from the first usable initial fluid, or else the
        /// first one added by an operation. Null when there is none.
        /// </summary>
        [Browsable(false)]
        public override FluidProperties InitialMud
        {
            get { return PumpedMuds.FirstOrDefault(); }
        }

        /// <summary>
        /// Property names whose change notification triggers a full recalculation with the depth
        /// profile reset. Names must match exactly.
        /// </summary>
        private static string[] RecalculateProperties = new string[] { "Interval", "Column", "InitialFluids", "TemperatureProfile", "InitialInletTemperature", "RheologyPrediction", "StepByDepth", "UseInPLCRPM", "UseInPLCCuttings", "UseInPLCEccentricity", "UseInPLCToolJoint", "ECDSafetyMargin", "InitialDepth", "Operations" };

        /// <summary>
        /// Copies in two passes: PumpedMuds alone first, then everything else with PumpedMuds
        /// skipped. This puts the mud portions in place before the remaining properties are read.
        /// The caller's skip function applies only to the second pass.
        /// </summary>
        public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {
            base.ReadFrom(aDataSource, aLinksSource, GetType().GetProperty("PumpedMuds"));
            base.ReadFrom(aDataSource, aLinksSource, (aObject, aProperty) => aProperty.Equals("PumpedMuds") || (aSkip != null && aSkip(aObject, aProperty)));
        }

        /// <summary>
        /// Static expressions used by the EF wrappers in the constructor to identify each
        /// collection and the owner property.
        /// </summary>
        static Expression<Func<SimulationProcess, ICollection<WCDetail>>> icsProperty = t => t._InitialComponents;
        static Expression<Func<SimulationProcess, ICollection<MudDetail>>> afsProperty = t => t._FluidsInHole;
        static Expression<Func<SimulationProcess, ICollection<DepthData>>> dataByDepthProperty = t => t._DataByDepth;
        static Expression<Func<SimulationProcess, ICollection<MudPortion>>> pumpedMudsProperty = t => t._PumpedMuds;
        static Expression<Func<SimulationProcess, ICollection<TimeRecord>>> timeLogProperty = t => t._TimeLog;
        static Expression<Func<SimulationProcess, ICollection<SimulationError>>> errorProperty = t => t._Errors;
        static Expression<Func<SimulationProcess, ICollection<WellConstruction>>> wellConstructionProperty = t => t._WellConstruction;
        static Expression<Func<SimulationProcess, ICollection<FeedingConcentration>>> fcProperty = t => t._FCDistribution;
        static Expression<Func<SimulationProcess, ICollection<SPFluidInHole>>> fluidsProperty = t => t._InitialFluids;

        static Expression<Func<SimulationProcess, Project>> ownerProperty = t => t.Project;

        #region Hole cleaning
        
        /// <summary>
        /// Updates cuttings data over the depth profile: CCI per point, then the feeding
        /// concentration profile (FCDistribution), then each point's annulus cuttings volume.
        /// Concentration entries are steps, each starting at _TopMD. With flow they are carried up
        /// by mud velocity and transport efficiency; without flow they sink by settling velocity.
        /// Time elapsed is measured from the last time log record.
        /// </summary>
        public void UpdateHoleCleaning()
        {
            if (Column._ColumnType == ColumnType.CasingString)
                return;

            if ((HCOptions & HydraulicCalculationOptions.Cuttings) != HydraulicCalculationOptions.Cuttings)
            {
                return;
            }

            // A fresh start clears the concentration profile and validates the drilling solids
            // once.
            if (Position == TimeSpan.Zero)
            {
                FCDistribution.DeleteAll();
                SimulationError.HandleError(this, new ValidationController(this.DrillingSolids));
            }

            var lAct = CurrentActivity;

            double minVelocity = 0.00001;

            foreach (var data in DataByDepth)
            {
                lAct.UpdateHoleCleaning(data, this);

                try
                {
                    // CCI uses the annular velocity from the annulus area and flow rate, the mud
                    // weight and the R600/R300 readings. Any exception from these calculations
                    // gives 0 for that point instead of ending the pass.
                    data.InsideAnnulas._CCI = CalcLibrary.HoleCleaning.Calculator.GetCCI(CalcLibrary.Hydraulic.Calculator.GetVelocity(CalcLibrary.Area.Annulus(data._HoleDiameter, data._PipeOD) / 1000000, DrillingParameters._FlowRate), data.InsideAnnulas.MudInside._MudWeight, data.InsideAnnulas.R600, data.InsideAnnulas.R300);
                }
                catch
                {
                    data.InsideAnnulas._CCI = 0;
                }
            }

            if (SimulationError.HandleError(this, new TransportEffeciencyController(this)) != SimulationError.Ok)
                return;

            // Everything below only runs for the dynamic model after time zero.
            if (UseStaticCuttingsConcentration || Position == TimeSpan.Zero)
                return;

            // Flow rate of the latest time log record. UpdateTimeLog runs later in Recalculate, so
            // this is usually the rate of the previous step.
            var lTRL = TimeLog.LastOrDefault()._FlowRate;

            // Pumps have just stopped: the profile is rebuilt from current annulus cuttings
            // volumes, with one entry wherever the value changes going down. For example, volumes
            // 2, 2, 3, 3, 0 at MD 0, 100, 200, 300, 400 give entries (0: 2), (200: 3), (400: 0).
            // Leading zero points add no entry because lc starts at 0.
            if (lTRL > 0 && DrillingParameters._FlowRate == 0)
            {
                FCDistribution.DeleteAll();
                double lc = 0;
                foreach (var data in DataByDepth)
                {
                    if (lc != data.InsideAnnulas._CuttingsVolume)
                    {
                        var fc = FCDistribution.Add(true);
                        lc = fc._Concentration = data.InsideAnnulas._CuttingsVolume;
                        fc._TopMD = data._MD;
                    }
                }
            }
            else if (lTRL == 0 && DrillingParameters._FlowRate > 0)
            {
                foreach (var lFC in FCDistribution)
                {
                    var lData = DataByDepth.FirstOrDefault(t => t._MD >= lFC._TopMD);
                    if (lData != null)
                    {
                        lFC._Concentration *= lData.InsideAnnulas._TransportEfficiency / 100;
                    }
                }
            }


            if (DrillingParameters._FlowRate > 0)
            {
                // While circulating, a new feeding concentration from ROP, the washout-enlarged
                // bit size and the flow rate is added at the last logged hole MD. That happens
                // only when it differs from the newest entry.
                var lbitSize = DrillString._GetBitSize(Column, Interval).GetValueOrDefault();
                var lWashout = new WashoutFactorController(this, WellConstruction._BitDepth);
                lbitSize = lbitSize * lWashout.BitSizeMultiplier;
                var lcv = CalcLibrary.HoleCleaning.Calculator.GetFeedingConcentration(DrillingParameters._ROP, lbitSize, DrillingParameters._FlowRate);

                if (FCDistribution.LastOrDefault() == null || FCDistribution.LastOrDefault()._Concentration != lcv)
                {
                    var item = FCDistribution.Add(true);
                    item._TopMD = TimeLog.LastOrDefault()._HoleMD;
                    FCDistribution.UpdatePosition(item, true);
                    item._Concentration = lcv;
                }
            }



            if (DrillingParameters._FlowRate > 0)
            {
                bool lFCRemove = false;
                // Entries are moved from the deepest up. Once one reaches MD 0, every shallower
                // entry visited after it is removed.
                for (int i = FCDistribution.Count - 1; i >= 0; i--)
                {
                    var lFC = FCDistribution[i];
                    if (lFCRemove)
                        FCDistribution.Remove(lFC);
                    else
                    {
                        var lTime = (Position.TotalMinutes - TimeLog.LastOrDefault().Time.TotalMinutes);
                        DepthData lAnn = DataByDepth.FirstOrDefault(t => t._MD >= lFC._TopMD && t.InsideAnnulas._MudVelocity > minVelocity);
                        if (lAnn == null)
                            lAnn = DataByDepth.LastOrDefault();

                        while (lTime > 0)
                        {
                            // Candidate top after moving up by velocity times efficiency fraction
                            // times minutes. For example, at 1000 with velocity 20 per minute, 50
                            // % and 10 minutes, the candidate is 900. If the next shallower moving
                            // point is at 950, the entry stops there, the time it took to get
                            // there is subtracted, and the loop continues from 950.
                            var lhd = lFC._TopMD - lAnn.InsideAnnulas._MudVelocity * lAnn.InsideAnnulas._TransportEfficiency / 100 * lTime;
                            lAnn = DataByDepth.LastOrDefault(t => t._MD < lAnn._MD && t.InsideAnnulas._MudVelocity > minVelocity);

                            // With no shallower point that has moving mud, the entry is deleted.
                            if (lAnn == null)
                            {
                                FCDistribution.Delete(lFC);
                                break;
                            }

                            if (lhd < lAnn._MD)
                            {
                                // The time cost of reaching that point uses the velocity and
                                // efficiency of the new point, not of the one the entry left.
                                lTime -= (lFC._TopMD - lAnn._MD) / lAnn.InsideAnnulas._MudVelocity / (lAnn.InsideAnnulas._TransportEfficiency / 100);
                                lFC._TopMD = lAnn._MD;
                            }
                            else
                            {
                                // Clamped so an entry never goes above surface. Reaching 0 marks
                                // the remaining shallower entries for removal.
                                lFC._TopMD = Math.Max(lhd, 0);
                                lTime = 0;
                            }
                        }

                        if (lFC._TopMD == 0)
                            lFCRemove = true;
                    }
                }
            }
            else
            {
                // Without flow, entries sink by settling velocity toward deeper points with
                // settling above the threshold. Entries with no such point below are deleted.
                for (int i = FCDistribution.Count - 1; i >= 0; i--)
                {
                    var lFC = FCDistribution[i];
                    var lTime = (Position.TotalMinutes - TimeLog.LastOrDefault().Time.TotalMinutes);
                    DepthData lAnn = DataByDepth.FirstOrDefault(t => t._MD >= lFC._TopMD && t.InsideAnnulas._SettlingVelocity > minVelocity);
                    if (lAnn == null)
                        lAnn = DataByDepth.LastOrDefault();

                    while (lTime > 0)
                    {
                        var lhd = lFC._TopMD + lAnn.InsideAnnulas._SettlingVelocity * lTime;
                        lAnn = DataByDepth.FirstOrDefault(t => t._MD > lAnn._MD && t.InsideAnnulas._SettlingVelocity > minVelocity);
                        if (lAnn == null)
                        {
                            FCDistribution.Delete(lFC);
                            break;
                        }

                        if (lhd > lAnn._MD)
                        {
                            // The time cost of each settling step is scaled by the cosine of the
                            // next point's inclination.
                            lTime -= (lAnn._MD - lFC._TopMD) / lAnn.InsideAnnulas._SettlingVelocity * Math.Cos(CalcLibrary.Converter.Angle.Degree_To_Radian(lAnn._Inclination));
                            lFC._TopMD = lAnn._MD;
                        }
                        else
                        {
                            lFC._TopMD = lhd;
                            lTime = 0;
                        }
                    }
                }
            }

            // Each point takes the concentration of the deepest entry starting at or above it,
            // divided by the efficiency fraction; efficiency counts as 100 % without flow. For
            // example, 2 at 50 % gives 4. The result is 0 when there is no entry or the efficiency
            // is 0.
            foreach (var lAnn in DataByDepth)
            {
                var lFC = FCDistribution.LastOrDefault(t => t._TopMD <= lAnn._MD);
                var lte = DrillingParameters._FlowRate > 0 ? lAnn.InsideAnnulas._TransportEfficiency : 100;
                lAnn.InsideAnnulas._CuttingsVolume = lFC != null && lte > 0 ? lFC._Concentration / (lte / 100) : 0;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the depth profile and everything computed on it: the grid, geometry and
        /// volumes, mud assignment, PVT on both sides, rheology, hole cleaning, cuttings capacity
        /// and load, the tripping flow share, and point-by-point hydraulics with ECD and
        /// compression. It needs FluidsInHole and PumpedMuds from UpdatePumpedMuds and the sections
        /// from UpdateWC.
        /// </summary>
        public void UpdateDataByDepth_New(bool reset)
        {
            this.DataByDepth.BeginUpdate();
            try
            {
                // Clearing makes every point go through FillConstantWithTimeData again. Without a
                // reset, kept points keep the TVD, hole and pore/fracture data from when they were
                // created.
                if (reset)
                    DataByDepth.Clear();

                SimulationError.HandleError(this, new StepByDepthController(this));

                DepthData lPrev = null;

                var lFinalDepth = WellConstruction._HoleDepth;

                var depths = new List<double>();
                var lCount = Math.Ceiling(lFinalDepth / _StepByDepth) + 1;

                for (int i = 0; i < lCount; i++)
                    depths.Add(Math.Min(i * _StepByDepth, lFinalDepth));

                // Section boundaries are added to the grid so every pipe and hole change falls on
                // a depth point.
                WellConstruction.PipeSections.ForEach(t => depths.AddRange(new double[] { t._Top, t._Bottom }));
                this.WellConstruction.HoleSections.ForEach(t => depths.AddRange(new double[] { t._Top, t._Bottom }));

                // Distinct compares exact double values, so nearly equal depths stay as separate
                // points.
                depths = depths.Distinct().ToList();
                depths.Sort();

                var oldProfile = DataByDepth.ToList();

                // Points whose MD is no longer on the grid are deleted. The others are kept
                // unchanged.
                foreach (var dp in oldProfile)
                {
                    var md = dp._MD;
                    if (!depths.Any(t => t == md))
                        this.DataByDepth.Delete(dp);
                }

                foreach (var md in depths)
                {
                    if (!DataByDepth.Any(t => t._MD == md))
                    {
                        DataByDepth.Add(true);
                        // Relies on Add(true) appending, so the new point is the last item.
                        var lData = DataByDepth.LastOrDefault();

                        lData._MD = md;
                        FillConstantWithTimeData(lData);
                    }
                }

                // Sorting is needed because new points were appended after kept ones. Cumulative
                // volumes and the previous-point logic below assume ascending MD.
                DataByDepth.Sort((dd1, dd2) => dd1._MD.CompareTo(dd2._MD));

                lPrev = null;

                foreach (var data in _DataByDepth)
                {
                    // Bit position codes: 0 above the bit, 1 exactly at it, 2 below it. Only an
                    // exact MD match gets 1, and the grid contains the pipe section bottoms, so a
                    // point normally falls on the bit depth.
                    switch (data._MD.CompareTo(WellConstruction._BitDepth))
                    {
                        case 0:
                            data._BitPosition = 1;
                            break;
                        case -1:
                            data._BitPosition = 0;
                            break;
                        case 1:
                            data._BitPosition = 2;
                            break;
                    }

                    // For profiles after StaticGeothermal, time zero starts both sides from the
                    // geothermal gradient at the point's TVD, or from the deepest profile value
                    // when the controller fails. Later steps take temperatures from the adapter.
                    if (this.TemperatureProfile > TemperatureProfile.StaticGeothermal)
                    {
                        if (Position == TimeSpan.Zero)
                        {
                            if (SimulationError.HandleError(this, new GeothermalTemperatureController(data)) == SimulationError.Ok)
                                data.InsidePipe._Temperature = CalcLibrary.TemperatureGradient.Calculator.GetTemperatureAtDepth(this.Project.TemperatureProfile, data._TVD);
                            else
                                data.InsidePipe._Temperature = this.Project.TemperatureProfile.LastOrDefault()._Temperature;
                            data.InsideAnnulas._Temperature = data.InsidePipe._Temperature;
                        }
                        else
                            if (this.HTAdapter != null)
                            HTAdapter.AppyTemperatureData(data);
                    }

                    // Geometry is cleared first, so points with no pipe (below the bit) keep zero
                    // pipe and tool joint sizes.
                    data._PipeOD = 0;
                    data._PipeID = 0;

                    data._TJOD = 0;
                    data._TJID = 0;
                    data._TJLength = 0;

                    // Rounded to 2 decimals when matching. A boundary point shared by two sections
                    // takes the shallower one, which is first in the list.
                    var lPipe = WellConstruction.PipeSections.FirstOrDefault(t => Math.Round(t._Top, 2) <= Math.Round(data._MD, 2) && Math.Round(t._Bottom, 2) >= Math.Round(data._MD, 2));

                    // When the matched pipe's type has system id 9000, the section above it (lower
                    // _Position) is used instead.
                    if (lPipe != null && lPipe.Pipe.PipeType._SystemId == 9000)
                        lPipe = lPipe.WellConstruction.PipeSections.LastOrDefault(t => t._Position < lPipe._Position);

                    if (lPipe != null)
                    {
                        data._PipeOD = lPipe._Pipe._OD;
                        data._PipeID = lPipe._Pipe._ID;

                        data._TJOD = data._PipeOD;

                        var lctrl = new ToolJointController(lPipe._Pipe, data._HoleDiameter);
                        if (SimulationError.HandleError(this, lctrl) == SimulationError.Ok && lctrl.TJ != null)
                        {
                            data._TJOD = lctrl.TJ._OD;
                            data._TJID = lctrl.TJ._ID;
                            data._TJLength = lctrl.TJ.GetLengthInMeter();
                        }

                        // Eccentricity in percent, reduced by how far the tool joint stands out
                        // past the pipe within the annular gap. For example, hole 216, pipe 127
                        // and TJ 168 give (1 - 41 / 89) × 100 ≈ 53.9. Without a tool joint it
                        // stays 100.
                        data._Eccentricity = (1 - (Math.Max(data._TJOD, data._PipeOD) - data._PipeOD) / (data._HoleDiameter - data._PipeOD)) * 100;

                    }

                    // Segment length from the previous point; the first point measures from 0.
                    // Cumulative volumes are running sums down the profile.
                    var len = data._MD - (lPrev?._MD ?? 0);
                    data._VolumeInside = CalcLibrary.Volume.Cilinder(data._PipeID / 1000, len);
                    data._VolumeInsideCum = (lPrev?._VolumeInsideCum ?? 0) + data._VolumeInside;

                    data._VolumeAnn = CalcLibrary.Volume.Cilinder(data._HoleDiameter / 1000, data._PipeOD / 1000, len);
                    data._VolumeAnnCum = (lPrev?._VolumeAnnCum ?? 0) + data._VolumeAnn;

                    {
                        // The pipe side takes the first placed interval covering the MD that is
                        // not in the annulus, which includes the under-bit entries. When none
                        // covers it, the first pumped mud is used.
                        var mudInside = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsideAnnulas && t._TopMD <= data._MD && t._BottomMD >= data._MD);
                        data.InsidePipe.mudInside = mudInside != null ? mudInside.MudPortion : PumpedMuds[0];

                        mudInside = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsidePipe && t._TopMD <= data._MD && t._BottomMD >= data._MD);
                        data.InsideAnnulas.mudInside = mudInside != null ? mudInside.MudPortion : PumpedMuds[0];
                    }

                    lPrev = data;
                }

                SimulationError.HandleError(this, new ColumnTypeController(this));

                // _PVTMode is static and selects which side Execute writes. It must be set
                // immediately before each call.
                DepthData._PVTMode = DepthData.Location.InsidePipe;
                PVT.Calculator.Execute(DataByDepth, GetInsidePipeMud, DrillingSolids._SpGravity, true);

                DepthData._PVTMode = DepthData.Location.InsideAnnulas;
                PVT.Calculator.Execute(DataByDepth, GetInsideAnnulasMud, DrillingSolids._SpGravity, true);

                // The else belongs to the inner if, so a side with no mud is left unchanged, and a
                // mud that cannot be predicted gets its Fann readings copied.
                foreach (var data in DataByDepth)
                {
                    if (data.InsidePipe.MudInside != null)
                        if (RheologyPrediction && SimulationError.HandleError(this, new RheologyPredictionController(data.InsidePipe.MudInside)) == SimulationError.Ok)
                            SimulationError.HandleError(this, new RheologyPredictionCalcController(data.InsidePipe.MudInside.PVTTest, data.InsidePipe._Temperature, data.InsidePipe._Pressure, data.InsidePipe, data.InsidePipe.MudInside));
                        else
                            data.InsidePipe.ReadFannReadings(data.InsidePipe.MudInside);

                    if (data.InsideAnnulas.MudInside != null)
                        if (RheologyPrediction && SimulationError.HandleError(this, new RheologyPredictionController(data.InsideAnnulas.MudInside)) == SimulationError.Ok)
                            SimulationError.HandleError(this, new RheologyPredictionCalcController(data.InsideAnnulas.MudInside.PVTTest, data.InsideAnnulas._Temperature, data.InsideAnnulas._Pressure, data.InsideAnnulas, data.InsideAnnulas.MudInside));
                        else
                            data.InsideAnnulas.ReadFannReadings(data.InsideAnnulas.MudInside);
                }

                var lAct = CurrentActivity;

                this.UpdateHoleCleaning();

                HoleCleaning._MaxCuttingsBedHeight = 0;
                HoleCleaning._MaxCuttingsSuspended = 0;
                lPrev = null;

                // Adds up the bed and suspended cuttings capacities. Per segment, lArea1 is the
                // flow area left by the Clark model above the current bed height, lArea2 is the
                // rest of the annulus area, and each is multiplied by the segment length.
                foreach (var data in DataByDepth)
                {
                    SimulationError.HandleError(this, new DiametersController(data));

                    SimulationError.HandleError(this, new FannReadingsController(data, DepthData.Location.InsideAnnulas));
                    SimulationError.HandleError(this, new FannReadingsController(data, DepthData.Location.InsidePipe));

                    var hole = new CalcLibrary.HoleCleaning.Clark.Hole()
                    {
                        Angle = data._Inclination,
                        Eccentricity = data._Eccentricity / 100,
                        OD = data._HoleDiameter / 1000,
                        ID = data._PipeOD / 1000,
                        BedHeight = data._TotalBedHeight / 1000
                    };

                    double lArea1 = CalcLibrary.HoleCleaning.Clark.Clark.FlowArea(hole.OD, hole.ID, hole.Eccentricity, hole.BedHeight);
                    double lArea2 = CalcLibrary.AnnularSection.Area(hole.OD, hole.ID) - lArea1;
                    double lLen1 = lArea1 * (data._MD - (lPrev?._MD ?? 0));
                    double lLen2 = lArea2 * (data._MD - (lPrev?._MD ?? 0));

                    // Bed capacity uses (1 - sphericity / 100). For example, sphericity 80 keeps
                    // 0.2 of the non-flow volume.
                    HoleCleaning._MaxCuttingsBedHeight += (1 - (DrillingSolids._Sphericity / 100)) * lLen2;
                    HoleCleaning._MaxCuttingsSuspended += (data.InsideAnnulas._CuttingsVolume / 100) * lLen1;

                    lPrev = data;
                }

                HoleCleaning._CuttingsInBed = 0;
                HoleCleaning._SuspendedCuttings = 0;
                lPrev = null;

                // Adds up drilled hole volume from the interval top downward, with the bit section
                // enlarged by its washout multiplier. That volume fills the bed capacity first and
                // then the suspended capacity. For example, with bed max 2 and suspended max 1:
                // 1.5 gives bed 1.5 and suspended 0; 2.5 gives 2 and 0.5; 4 gives 2 and 1.
                var oldMD = Interval._TopMD;
                var lLen = 0.0;
                var data1 = DataByDepth.Where(f => oldMD <= f._MD).ToArray();
                for (int i = 0; i < data1.Length; i++)
                {
                    var data = data1[i];

                    var lHole = data._HoleDiameter / 1000;

                    if (data._HoleType == WCDetailType.Bit)
                    {
                        var lWashout = new WashoutFactorController(this, data._MD);
                        SimulationError.HandleError(this, lWashout);

                        lHole *= lWashout.BitSizeMultiplier;
                    }

                    lLen += CalcLibrary.Area.Disk(lHole) * (data._MD - oldMD);

                    HoleCleaning._CuttingsInBed = lLen < HoleCleaning._MaxCuttingsBedHeight ? lLen : HoleCleaning._MaxCuttingsBedHeight;
                    HoleCleaning._SuspendedCuttings = (lLen > HoleCleaning._MaxCuttingsBedHeight) ? lLen - HoleCleaning._MaxCuttingsBedHeight > HoleCleaning._MaxCuttingsSuspended ? HoleCleaning._MaxCuttingsSuspended : lLen - HoleCleaning._MaxCuttingsBedHeight : 0;

                    oldMD = data._MD;
                }

                var spGravity = DrillingSolids._SpGravity * 1000;
                var lAnulusVolume = WellConstruction.GetAnnulusVolume();
                // Suspended cuttings mass over annulus volume. It is 0 when the annulus volume is
                // not above Single.Epsilon.
                HoleCleaning._ExtraMudDensitySUS = lAnulusVolume > Single.Epsilon ? (HoleCleaning._SuspendedCuttings * spGravity) / lAnulusVolume : 0;
                var lCalcOptions = this.HCOptions;

                // Stays 1 unless an open-ended string is moving. In that case each trial of the
                // function stores the trial share in the field, re-runs hydraulics on every point,
                // and returns total annulus loss minus total pipe loss. FindRoots then looks for
                // the share in [0, 1] where the two are equal.
                trippingFlowDistribution = 1;

                if (DrillingParameters.ColumnEnd == ColumnEndType.OpenEnd && DrillingParameters._ColumnSpeed != 0)
                {
                    Func<double, double> function = v =>
                    {
                        this.trippingFlowDistribution = v;
                        DepthData lPrev1 = null;
                        foreach (var data in DataByDepth)
                        {
                            lAct.UpdateHydraulic(data, lPrev1 != null ? lPrev1._MD : 0, lCalcOptions);
                            lPrev1 = data;
                        }
                        return DataByDepth.Sum(t => t.InsideAnnulas.PressureLoss - t.InsidePipe.PressureLoss);
                    };

                    try
                    {
                        trippingFlowDistribution = FindRoots.OfFunction(function, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        // A root-finding failure becomes an ApplicationException, which
                        // Recalculate records as a critical error.
                        throw new ApplicationException("Can not perform calculation for open end: " + ex.Message);
                    }
                }

                DepthData lTopperData = null;
                lPrev = null;
                foreach (var data in DataByDepth)
                {
                    lAct.UpdateHydraulic(data, lPrev != null ? lPrev._MD : 0, lCalcOptions);

                    if (lTopperData == null)
                        lTopperData = data;

                    // Overbalance accumulates the annulus loss from the top down. The first point
                    // keeps whatever value it already had.
                    if (lPrev != null)
                        data.InsideAnnulas._OverbalancePressure = data.InsideAnnulas._PressureLoss + lPrev.InsideAnnulas._OverbalancePressure;

                    data.InsideAnnulas._ECD = data.InsideAnnulas._ESD;
                    if (data._TVD > 0)
                    {
                        data.InsideAnnulas._ECD += CalcLibrary.Hydraulic.Calculator.PressureToDensity(data.InsideAnnulas._OverbalancePressure * 1000, data._TVD);
                        SimulationError.HandleError(this, new ECDController(data));
                    }

                    // Compression relative to the top point's density, used only when both
                    // densities exceed 100. For example, top 1200 and point 1250 give 1 - 0.96 =
                    // 0.04, and the volume change is the segment volume × 0.04.
                    data.InsidePipe._Compression = lTopperData != null && lTopperData.InsidePipe._LMW > 100 && data.InsidePipe._LMW > 100 ? 1 - lTopperData.InsidePipe._LMW / data.InsidePipe._LMW : 0;
                    data.InsidePipe._VolChange = data._VolumeInside * data.InsidePipe._Compression;
                    data.InsidePipe._VolChangeCum = (lPrev?.InsidePipe._VolChangeCum ?? 0) + data.InsidePipe._VolChange;

                    data.InsideAnnulas._Compression = lTopperData != null && lTopperData.InsideAnnulas._LMW > 100 && data.InsideAnnulas._LMW > 100 ? 1 - lTopperData.InsideAnnulas._LMW / data.InsideAnnulas._LMW : 0;
                    data.InsideAnnulas._VolChange = data._VolumeAnn * data.InsideAnnulas._Compression;
                    data.InsideAnnulas._VolChangeCum = (lPrev?.InsideAnnulas._VolChangeCum ?? 0) + data.InsideAnnulas._VolChange;

                    lPrev = data;
                }
            }
            finally
            {
                this.DataByDepth.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the well geometry for the current progress: hole sections from initial
        /// components plus the newly drilled run, pipe sections stacked up from the bit using the
        /// drill string, and annular sections from both. Surface equipment is seeded once from the
        /// rig when it is empty.
        /// </summary>
        public void UpdateWC()
        {
            _WellConstruction.ChildExist = true;

            // Surface equipment is created only when the list is empty and the rig defines it, so
            // later passes keep any edited values.
            if (WellConstruction.SurfaceEquipment.Count == 0 && Project.Rig.SurfaceEquipment != null)
            {
                var ln = WellConstruction.SurfaceEquipment.Add(true);
                ln._SectionType = SurfaceSection.Kelly;
                ln._Diameter = Project.Rig.SurfaceEquipment._KellyID;
                ln._Length = Project.Rig.SurfaceEquipment._KellyLength;

                var lh = WellConstruction.SurfaceEquipment.Add(true);
                lh._SectionType = SurfaceSection.Hose;
                lh._Diameter = Project.Rig.SurfaceEquipment._HoseID;
                lh._Length = Project.Rig.SurfaceEquipment._HoseLength;

                var lsp = WellConstruction.SurfaceEquipment.Add(true);
                lsp._SectionType = SurfaceSection.Standpipe;
                lsp._Diameter = Project.Rig.SurfaceEquipment._StandPipeID;
                lsp._Length = Project.Rig.SurfaceEquipment._StandPipeLength;

                var lsw = WellConstruction.SurfaceEquipment.Add(true);
                lsw._SectionType = SurfaceSection.Swivel;
                lsw._Diameter = Project.Rig.SurfaceEquipment._SwivelID;
                lsw._Length = Project.Rig.SurfaceEquipment._SwivelLength;
            }

            var lProgress = ProcessProgress;

            var lLastDepth = _CorrectedInitialDepth;
            // Before any operation, bit position is the initial bit position capped at the start
            // depth.
            var lLast = Math.Min(_InitialBitPosition, lLastDepth);

            if (Position >= TimeSpan.Zero)
            {
                foreach (var lOp in Operations)
                {
                    // Finds the operation that covers the current progress and asks it for hole
                    // depth and bit position. For example, with durations 2 h and 3 h at 4 h, the
                    // second gives depth = its initial depth + its progress at 2 h. Subtracting
                    // then reaches zero or below, which stops the loop.
                    if (lProgress <= lOp._OperationDuration)
                    {
                        lLastDepth = lOp._InitialDepth + lOp.GetDrillingProgress(lProgress);
                        lLast = Math.Min(lOp.GetBitPosition(lProgress), lLastDepth);
                    }

                    lProgress -= lOp._OperationDuration;
                    if (lProgress <= TimeSpan.Zero)
                        break;
                }
            }

            var lwc = new CalcLibrary.WellDesign.WellConstruction();

            lwc.Details.AddRange(this.InitialComponents.Select(t => new CalcLibrary.WellDesign.WCDetail(t._TopMD, t._BottomMD, t._OD, t._ID, null, t._DetailType)).ToArray());

            // A new run from surface to the current depth with the interval's hole size is added
            // only once drilling has gone past the start depth.
            if (lLastDepth > _CorrectedInitialDepth)
                lwc.AddRun(0, lLastDepth, Interval._HoleSize._Diameter, null);

            lwc.FillIntervals();

            this.WellConstruction.HoleSections.BeginUpdate();
            try
            {
                WellConstruction.HoleSections.Clear();
                foreach (var det in lwc.Intervals)
                {
                    // Copying stops at the first interval with ID 0. Later intervals are not used.
                    if (det.ID == 0)
                        break;

                    var lHS = WellConstruction.HoleSections.Add(true);
                    lHS._Top = det.Top;
                    lHS._Bottom = det.Bottom;
                    lHS._Diameter = det.ID;
                    lHS._SectionType = det.DetailType;
                }
            }
            finally
            {
                this.WellConstruction.HoleSections.EndUpdate();
            }


            this.WellConstruction.PipeSections.BeginUpdate();
            try
            {
                WellConstruction.PipeSections.Clear();

                SimulationError.HandleError(this, new DrillStringController(this));

                // Walks the drill string from its last section up, inserting each at the front, so
                // list order matches the string order. Lower sections get at most their own
                // length, and section 0 takes whatever remains up to surface. For example, with
                // the bit at 3000 and sections [pipe, 200, 150], tops are 2850 and 2650, and
                // section 0 is 2650 long. When the bit is shallower, upper sections are dropped
                // once nothing remains.
                for (int i = Column.Sections.Count - 1; i >= 0; i--)
                {
                    if (lLast <= 0)
                        break;
                    var lSection = Column.Sections[i];
                    var wcSct = new WCPipeSection();
                    wcSct.WellConstruction = WellConstruction;
                    WellConstruction.PipeSections.Insert(0, wcSct);
                    wcSct._Pipe = lSection._Pipe;
                    if (i == 0)
                    {
                        wcSct._Length = lLast;
                    }
                    else
                    {
                        SimulationError.HandleError(this, new ErrorController(() => lSection.Length > 0, -1000, String.Format("DSSL_{0}", i), String.Format(Resources.SetSectionLengthGreaterThanZero_f1, lSection), SEType.Critical));
                        wcSct._Length = Math.Min(lLast, lSection._Length);
                    }
                    lLast -= wcSct._Length;
                    if (lLast < 0)
                        throw new ApplicationException(String.Format(Resources.ProblemWithBitPositionCalculations_F1, WellConstruction.HoleDepth));

                    wcSct._InternalTop = lLast;
                }

                // Positions are 1-based in string order. UpdateDataByDepth_New compares them to
                // find the section above.
                for (int i = 0; i < WellConstruction.PipeSections.Count; i++)
                    WellConstruction.PipeSections[i]._Position = i + 1;
            }
            finally
            {
                this.WellConstruction.PipeSections.EndUpdate();
            }

            this.WellConstruction.AnnularSections.BeginUpdate();
            try
            {
                var lAnnularSectionsByHole = CalcLibrary.WellDesign.WellConstruction.BuildAnnulars(WellConstruction.HoleSections, WellConstruction.PipeSections);

                WellConstruction.AnnularSections.Clear();
                foreach (var det in lAnnularSectionsByHole)
                {
                    AnnularSection lAS = null;

                    var lbitSize = DrillString._GetBitSize(Column, Interval);
                    // When the deepest annulus has the bit size as its ID, it is not added as its
                    // own section. It extends the last annular section down to its bottom. When
                    // there is none yet, a section is created from the second-to-last string
                    // section.
                    if (det == lAnnularSectionsByHole.LastOrDefault() && det.ID == lbitSize)
                    {
                        if (WellConstruction.AnnularSections.LastOrDefault() != null)
                            lAS = WellConstruction.AnnularSections.LastOrDefault();
                        else if (Column.Sections.Count > 1)
                        {
                            var sct = Column.Sections[Column.Sections.Count - 2];

                            lAS = WellConstruction.AnnularSections.Add(true);
                            lAS._OD = sct._Pipe._OD;
                            lAS._ID = sct._Pipe._ID;
                            lAS._Top = 0;
                            lAS._Description = String.Format("{0} - {1}", SimulatorModel.WellConstruction.WCDetailConverter.ToDescription(det.DetailType), sct._Pipe._PipeType.Name);
                        }

                        lAS._Bottom = det.Bottom;
                        lAS._BottomTVD = Interval.Wellbore.GetTVD(det.Bottom);
                    }
                    else
                    {
                        lAS = WellConstruction.AnnularSections.Add(true);
                        lAS._OD = det.OD;
                        lAS._ID = det.ID;
                        lAS._Top = det.Top;
                        lAS._Bottom = det.Bottom;
                        lAS._BottomTVD = Interval.Wellbore.GetTVD(det.Bottom);

                        var lmiddle = (lAS._Top + lAS._Bottom) / 2;
                        // Labelled with the pipe type found at the section's middle depth.
                        lAS._Description = String.Format("{0} - {1}", SimulatorModel.WellConstruction.WCDetailConverter.ToDescription(det.DetailType), WellConstruction.PipeSections.FirstOrDefault(t => t._Top <= lmiddle && t._Bottom >= lmiddle)._Pipe._PipeType.Name);
                    }
                }

                foreach (var item in WellConstruction.AnnularSections)
                {
                    SimulationError.HandleError(this, new ValidationController(item));
                }
            }
            finally
            {
                this.WellConstruction.AnnularSections.EndUpdate();
            }
        }

        /// <summary>
        /// Mud callback for the pipe-side PVT pass. It returns the mud's PVT details when
        /// PVTDataController passes; otherwise it returns a fluid built only from the mud weight.
        /// </summary>
        public CalcLibrary.PVT.IMudData GetInsidePipeMud(CalcLibrary.PVT.IItem aDepthPoint)
        {
            var lMD = (aDepthPoint as DepthData)._MD;

            var mudD = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsideAnnulas && t._TopMD <= lMD && t._BottomMD >= lMD);

            if (SimulationError.HandleError(this, new PVTDataController(mudD.MudPortion)) == SimulationError.Ok)
                return mudD.MudPortion.Details as CalcLibrary.PVT.IMudData;

            return new NotSupportedPVTFluid(mudD.MudPortion._MudWeight);
        }

        public CalcLibrary.PVT.IMudData GetInsideAnnulasMud(CalcLibrary.PVT.IItem aDepthPoint)
        {
            // Riser and sea points get air at surface temperature or seawater, without any fluid
            // lookup.
            if ((aDepthPoint as DepthData)._HoleType == WCDetailType.RiserAnnulus)
                return new CalcLibrary.PVT.Air(this.Project._SurfaceTemperature);

            if ((aDepthPoint as DepthData)._HoleType == WCDetailType.SeaAnnulus)
                return new CalcLibrary.PVT.SeaWater();

            var lMD = (aDepthPoint as DepthData)._MD;

            var mudD = FluidsInHole.FirstOrDefault(t => t._Location != InsideWellLocation.InsidePipe && t._TopMD <= lMD && t._BottomMD >= lMD);

            // With no annulus-side interval at this MD, the last pipe-side entry in FluidsInHole
            // is used.
            if (mudD == null)
                mudD = FluidsInHole.LastOrDefault(t => t._Location == InsideWellLocation.InsidePipe);

            if (SimulationError.HandleError(this, new PVTDataController(mudD.MudPortion)) == SimulationError.Ok)
                return mudD.MudPortion.Details as CalcLibrary.PVT.IMudData;

            return new NotSupportedPVTFluid(mudD.MudPortion._MudWeight);
        }

        /// <summary>
        /// Fills the data that does not change with time for a new depth point: TVD, surface
        /// pressure at MD 0, hole diameter and type, pore and fracture limits, wellbore details and
        /// starting temperatures. Points that are kept are not refilled unless the profile is
        /// reset.
        /// </summary>
        void FillConstantWithTimeData(DepthData aData)
        {
            aData._TVD = Interval.Wellbore.GetTVD(aData._MD);

            if (aData._MD == 0)
            {
                // The surface point starts at 1 bar, converted to kPa, plus back pressure.
                aData.InsideAnnulas._Pressure = CalcLibrary.Converter.Pressure.Bar_To_kPa(1) + DrillingParameters._BackPressure;
                aData.InsidePipe._Pressure = CalcLibrary.Converter.Pressure.Bar_To_kPa(1) + DrillingParameters._BackPressure;
            }

            var hole = WellConstruction.HoleSections.FirstOrDefault(t => t._Top <= aData._MD && t._Bottom >= aData._MD);
            if (hole != null)
            {
                aData._HoleDiameter = hole._Diameter;
                if (hole.SectionType == WCDetailType.Bit)
                {
                    var lWashout = new WashoutFactorController(this, aData._MD);
                    SimulationError.HandleError(this, lWashout);

                    // Bit-section diameters are enlarged by washout and rounded to one decimal.
                    // For example, 215.9 × 1.1 = 237.49 gives 237.5.
                    aData._HoleDiameter = Math.Round(aData._HoleDiameter * lWashout.BitSizeMultiplier, 1);
                }
                aData._HoleType = hole._SectionType;
            }
            else
            {
                // Points outside every hole section are classed as riser above the rig air gap and
                // sea below it.
                if (aData._MD < Project.Rig._AirGap)
                    aData._HoleType = WCDetailType.RiserAnnulus;
                else
                    aData._HoleType = WCDetailType.SeaAnnulus;
            }

            aData._PoreEqDensity = Project.PorePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, aData._TVD);
            aData._FractureEqDensity = Project.FracturePressureProfile.GetIntermediate(v => v._TVD, v => v._EqDensity, aData._TVD);

            SimulationError.HandleError(this, new OperationWindowController(aData));
            this.Interval.Wellbore.FillIntermediate(aData);

            // The static profile uses the inlet temperature everywhere. Other profiles use the
            // geothermal gradient, or the deepest profile value when the controller fails.
            if (this.TemperatureProfile == TemperatureProfile.Static)
            {
                aData.InsidePipe._Temperature = _InitialInletTemperature;
                aData.InsideAnnulas._Temperature = _InitialInletTemperature;
            }
            else
            {
                if (SimulationError.HandleError(this, new GeothermalTemperatureController(aData)) == SimulationError.Ok)
                    aData.InsidePipe._Temperature = CalcLibrary.TemperatureGradient.Calculator.GetTemperatureAtDepth(this.Project.TemperatureProfile, aData._TVD);
                else
                    aData.InsidePipe._Temperature = this.Project.TemperatureProfile.LastOrDefault()._Temperature;

                aData.InsideAnnulas._Temperature = aData.InsidePipe._Temperature;
            }
        }

        [Browsable(false)]
        public EFList<SimulationProcess, FeedingConcentration> _FCDistribution { get; private set; }
        /// <summary>
        /// Step profile of cuttings feeding concentration, each entry starting at _TopMD. It is
        /// maintained only by UpdateHoleCleaning.
        /// </summary>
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

        /// <summary>
        /// Joins the display values of settings whose property on the simulation exists and
        /// currently equals true, separated by "; ".
        /// </summary>
        public static string CalculationSettings(SimulationProcess aSimulation)
        {
            List<object> lvalues = CalcSettings.Properties.Where(t => aSimulation.GetType().GetProperty(t.Key) != null && aSimulation.GetType().GetProperty(t.Key).GetValue(aSimulation, null).Equals(true)).Select(t => t.Value).ToList<object>();

            return String.Join("; ", lvalues);
        }

        /// <summary>
        /// Exports pumped muds first and then the rest with _PumpedMuds skipped. This matches the
        /// order used by ReadFrom. Returns false when the first pass returns false.
        /// </summary>
        protected override bool InternalFillExportSequence(List<CustomEFObject> aList, CustomEFObject aBeforeObject, Func<int, bool> aProgress, Func<CustomEFObject, string, bool> aSkip)
        {
            if (!InternalFillExportSequence(GetType().GetProperty("_PumpedMuds"), aList, aBeforeObject, aProgress, aSkip))
                return false;

            Func<CustomEFObject, string, bool> lSkip = (o, p) => (aSkip != null && aSkip(o, p)) || (o == this && p.Equals("_PumpedMuds"));

            return base.InternalFillExportSequence(aList, aBeforeObject, aProgress, lSkip);
        }

        [Browsable(false)]
        public string _ActualTempProfile { get; set; }

        ProcessController controller;

        [NotMapped]
        [Browsable(false)]
        public ProcessController Controller { get { return controller; } set { controller = value; } }

        /// <summary>
        /// Copies calculation settings straight into the mapped auto-properties, bypassing the
        /// public setters and their SetValue calls. A null source changes nothing. Interval,
        /// string, fluids and name are not copied.
        /// </summary>
        public void ReadSetttings(SimulationProcess aSource)
        {
            if (aSource != null)
            {
                this._UseInPLCCuttings = aSource._UseInPLCCuttings;
                this._UseInPLCEccentricity = aSource._UseInPLCEccentricity;
                this._UseInPLCRPM = aSource._UseInPLCRPM;
                this._UseInPLCToolJoint = aSource._UseInPLCToolJoint;
                this._StepByDepth = aSource._StepByDepth;
                this._TimeStep = aSource._TimeStep;
                this._RheologyPrediction = aSource._RheologyPrediction;
                this._TemperatureProfile = aSource._TemperatureProfile;
                this._InletTempDifference = aSource._InletTempDifference;
                this._ECDSafetyMargin = aSource._ECDSafetyMargin;
                this._InitialInletTemperature = aSource._InitialInletTemperature;
            }
        }

        [Browsable(false)]
        public HydraulicCalculationOptions HCOptions
        {
            // Combines the four UseInPLC flags. For example, tool joint and cuttings on gives
            // ToolJoint | Cuttings.
            get
            {
                HydraulicCalculationOptions lo = HydraulicCalculationOptions.None;

                if (UseInPLCToolJoint)
                    lo |= HydraulicCalculationOptions.ToolJoint;

                if (UseInPLCEccentricity)
                    lo |= HydraulicCalculationOptions.Eccentricity;

                if (UseInPLCRPM)
                    lo |= HydraulicCalculationOptions.RPM;

                if (UseInPLCCuttings)
                    lo |= HydraulicCalculationOptions.Cuttings;

                return lo;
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
            // Clamped start depth plus the drilling progress of all operations. For example, 2000
            // + 150 = 2150.
            get { return _CorrectedInitialDepth + _Progress; }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FinalHoleDepth")]
        public double FinalDepth
        {
            get { return GetMeasured(() => _FinalDepth, 1000); }
        }

        [NotMapped]
        [Browsable(false)]
        public double _Progress { get { return Operations.Sum(t => t._OperationProgress); } }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DrillingProgress")]
        public double Progress
        {
            get { return GetMeasured(() => _Progress, 1000); }
        }

        [NotMapped]
        [Browsable(false)]
        public TimeSpan _Duration { get { return new TimeSpan(Operations.Sum(t => t._OperationDuration.Ticks)); } }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Duration")]
        public TimeSpan Duration
        {
            get { return _Duration; }
        }

        /// <summary>
        /// A plain flag, not a counter: one EndUpdate clears it no matter how many BeginUpdate
        /// calls came before. Neither call starts a recalculation.
        /// </summary>
        bool updating;

        public void BeginUpdate()
        {
            this.updating = true;
        }

        public void EndUpdate()
        {
            this.updating = false;
        }
    }
    #endregion
}
