/*
 * Runs the bit jets study. BuildSet sets up a simulation and can find the flow rate range through
 * IterationRange.Calculate and CheckFlowRate. It then recalculates at each step of that range,
 * storing one DataAtFlowRate row per successful run, until the pressure loss outside the bit
 * reaches the rig's maximum standpipe pressure. FindOptimalFlowRate must come after BuildSet: it
 * copies the row with the highest jet impact force or bit HPPA into Results and refreshes its
 * nozzle data. The fixed nozzles, held as BOBitJet children, and the central nozzle make up the
 * flow area the study leaves unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
using CalcLibrary;
using TimeProcess;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "TFAAndNozzles")]
    [DescriptionRes(typeof(Properties.Resources), "TFAAndNozzlesDesc")]
    [Table("OD_BitJets")]
    public class BitJetsOptimization : CustomOptimization
    {
        /// <summary>
        /// Built in the flow rate domain; the FlowRateRange setter copies into this instance with
        /// ReadFrom instead of replacing it.
        /// </summary>
        private IterationRange flowRateRange = new IterationRange() { domainId = SimulatorContext.DomainIds.FlowRate };

        /// <summary>
        /// Expressions naming the backing collections, passed to the EF child containers built in
        /// the constructor.
        /// </summary>
        private static Expression<Func<BitJetsOptimization, ICollection<DataAtFlowRate>>> DBFRProperty = t => t._DataByFlowRate;
        private static Expression<Func<BitJetsOptimization, ICollection<BOBitJet>>> FNsProperty = t => t._FixedNozzles;
        private static Expression<Func<BitJetsOptimization, ICollection<ActiveDataAtFlowRate>>> resultsProperty = t => t._Results;

        public BitJetsOptimization()
            : base()
        {
            // Each container gets a delegate that sets the child's Owner, so added items point
            // back to this study.
            _DataByFlowRate = new EFList<BitJetsOptimization, DataAtFlowRate>(this, DBFRProperty, (t, v) => t.Owner = v);
            _FixedNozzles = new EFList<BitJetsOptimization, BOBitJet>(this, FNsProperty, (t, v) => t.Owner = v);
            _Results = new EFSingleChild<BitJetsOptimization, ActiveDataAtFlowRate>(this, resultsProperty, (t, v) => t.Owner = v, true);
        }

        [Browsable(false)]
        public OptimizationWay _OptimizationWay { get; set; }

        /// <summary>
        /// Mode to optimize.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "WayToOptimize")]
        public OptimizationWay OptimizationWay { get { return _OptimizationWay; }
            set { SetValue(OptimizationWay, value, v => _OptimizationWay = v); }
        }

        /// <summary>
        /// Flow rate to calculate.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "FlowRateRange")]
        public IterationRange FlowRateRange { get { return flowRateRange; }
            private set { flowRateRange.ReadFrom(value); }
        }

        [Browsable(false)]
        public bool _ManualFlowRateRange { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "UseManualFlowRateRange")]
        public bool ManualFlowRateRange { get { return _ManualFlowRateRange; }
            set { SetValue(ManualFlowRateRange, value, v => _ManualFlowRateRange = v); }
        }

        [Browsable(false)]
        public double _CentralNozzleSize { get; set; }

        /// <summary>
        /// Diameter of central jet.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CentralNozzleSize")]
        public double CentralNozzleSize { get { return GetMeasured(_CentralNozzleSize, SimulatorContext.DomainIds.PipeSize); }
            set { SetMeasured(CentralNozzleSize, value, v => _CentralNozzleSize = v, SimulatorContext.DomainIds.PipeSize); }
        }

        [Browsable(false)]
        public int _VariableNozzlesCount { get; set; }

        /// <summary>
        /// Number of nozzles to be updated.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "VariableNozzlesCount")]
        public int VariableNozzlesCount { get { return _VariableNozzlesCount; }
            set { SetValue(_VariableNozzlesCount, value, v => _VariableNozzlesCount = v); }
        }

        [Browsable(false)]
        public EFList<BitJetsOptimization, DataAtFlowRate> _DataByFlowRate { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DataVsFlowRate")]
        public EFList<BitJetsOptimization, DataAtFlowRate> DataByFlowRate { get {
                // Loads stored rows before returning them; BuildSet and FindOptimalFlowRate both
                // read through this getter.
                _DataByFlowRate.LoadData();
                return _DataByFlowRate;
            } }

        [Browsable(false)]
        public EFSingleChild<BitJetsOptimization, ActiveDataAtFlowRate> _Results { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Results")]
        public ActiveDataAtFlowRate Results
        {
            get
            {
                // Switches ChildExist on at first access before reading Child.
                if (!_Results.ChildExist) _Results.ChildExist = true;
                return _Results.Child;
            }
        }

        [Browsable(false)]
        public EFList<BitJetsOptimization, BOBitJet> _FixedNozzles { get; private set; }

        /// <summary>
        /// Nozzles not affected by optimization.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FixedNozzles")]
        public EFList<BitJetsOptimization, BOBitJet> FixedNozzles { get {
                _FixedNozzles.LoadData();
                return _FixedNozzles;
            }
            // Copies the given nozzles into the existing list and keeps the list instance.
            set { SetValue(FixedNozzles, value, v => _FixedNozzles.ReadFrom(v)); }
        }

        [NotMapped]
        [Browsable(false)]
        public double _ConstantFlowArea
        {
            get
            {
                // Raw flow area of all fixed nozzles plus the disk area from the raw central
                // nozzle diameter.
                return FixedNozzles.Sum(t => t._FlowArea) + CalcLibrary.Area.Disk(_CentralNozzleSize);
            }
        }

        /// <summary>
        /// Total flow area not affected by optimization.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ConstantNozzlesFlowArea")]
        public double ConstantFlowArea
        {
            get
            {
                return GetMeasured(_ConstantFlowArea, SimulatorContext.DomainIds.FlowArea);
            }
        }

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator.IgnoredErrors.Add(new TFAController(null).Code);
            aCalculator.UseStaticCuttingsConcentration = true;
            // Adds the OptDrilling operation that CalculatorInitialized later reads back as the
            // first operation; when an interval is set, drilling progress is its bottom MD minus
            // its top MD.
            OptDrilling lOptOp = aCalculator.Operations.Add<OptDrilling>();
            if (Interval != null) lOptOp._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            lOptOp._Depth = aCalculator._CorrectedInitialDepth;
            lOptOp._ROP = _ROP;
            lOptOp._RPM = _RPM;
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            base.CalculatorInitialized(ref aCalculator);
            // Relies on InternalCalculatorInitialization having added the OptDrilling first.
            OptDrilling lOptOp = aCalculator.Operations.FirstOrDefault() as OptDrilling;
            if (Interval != null) lOptOp._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            if (aCalculator.Column != null)
            {
                // Links the calculator to a copy of the column, read with a filter matching the
                // BitJets property of DrillString objects, rather than to the column itself.
                DrillString lDS = new DrillString();
                lDS.ReadFrom(aCalculator.Column, new ReadContext(aCalculator.Column, Context), (o, p) => o is DrillString && p.Equals("BitJets"));
                aCalculator.ColumnLink.Entity = lDS;
            }
            // Replaces the corrected initial depth set during initialization with the bottom hole
            // MD.
            lOptOp._Depth = _BottomHoleMD;
            lOptOp._ROP = _ROP;
            lOptOp._RPM = _RPM;
        }

        /// <summary>
        /// Verification function for IterationRange.Calculate. It takes a measured flow rate,
        /// writes it to the current activity in source units and recalculates. The result is
        /// positive while the pressure loss outside the bit is below the rig limit, so Calculate
        /// raises the rate; it is negative above the limit and zero at it. A failed recalculation
        /// throws.
        /// </summary>
        private int CheckFlowRate(double aFlowRate)
        {
            (Calculator.CurrentActivity as SampleDrilling)._FlowRate = UnitSystem.ToSource(aFlowRate, SimulatorContext.DomainIds.FlowRate);
            if (!Calculator.Recalculate(false))
            {
                throw new ApplicationException(Properties.Resources.AbortedDueCriticalError);
            }
            return Owner.Rig._MaxStandPipePressure.CompareTo(Calculator.HydraulicsSummary._PressureLossExceptOfBit);
        }

        public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
        {
            // Clearing calculator makes InitializeSimulationProcess build a new one for this run.
            calculator = null;
            if (Owner.Rig._MaxStandPipePressure <= 0)
            {
                throw new ApplicationException(Resources.MaxStandpipePressureMustBeGreaterThanZero);
            }
            InitializeSimulationProcess(ref calculator);
            // The dataset changes form one modification group; the group and the list update are
            // both closed in finally, even on cancel or error.
            int lGroupIndex = Context.Modifications.BeginGroup(Properties.Resources.BuildDataset);
            DataByFlowRate.BeginUpdate();
            try
            {
                if (!ManualFlowRateRange)
                {
                    // The search starts at 10 in source flow rate units, converted to measured
                    // units, and aims at about 50 steps.
                    FlowRateRange.Calculate(UnitSystem.FromSource(10, SimulatorContext.DomainIds.FlowRate), CheckFlowRate, 50);
                }
                // Old rows are removed only after the range is known, so an exception during the
                // range search leaves them in place.
                DataByFlowRate.DeleteAll();
                OptDrilling lOptOp = Calculator.CurrentActivity as OptDrilling;
                lOptOp._FlowRate = FlowRateRange._From;
                lOptOp._Depth = _BottomHoleMD;
                // Steps raw flow rates from _From to _To inclusive by _Step; a canceled run keeps
                // the rows added so far.
                while (lOptOp._FlowRate <= FlowRateRange._To)
                {
                    if (aCancel != null && aCancel())
                    {
                        return;
                    }
                    if (Calculator.Recalculate(false))
                    {
                        DataAtFlowRate lDataAtFlowRate = DataByFlowRate.Add(true);
                        lDataAtFlowRate.ReadData(Calculator);
                        DataByFlowRate.UpdatePosition(lDataAtFlowRate, false);
                        // The first row at or above the rig limit is kept as the last row; the run
                        // then reports 100 percent and stops.
                        if (lDataAtFlowRate.HydraulicsSummary._PressureLossExceptOfBit >= Calculator.Project.Rig._MaxStandPipePressure)
                        {
                            if (aProgress != null)
                            {
                                aProgress(100);
                            }
                            return;
                        }
                    }
                    else
                    {
                        // A failed rate adds no row: the last critical error is relabeled with
                        // that rate, and the loop moves on.
                        SimulationError lError = Calculator.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
                        if (lError != null)
                        {
                            lError._InternalId = String.Format("FlowRate: {0} ({1})", lOptOp.FlowRate, lError._InternalId);
                            lError._Description = String.Format(Properties.Resources.FlowRateWasMissingWithReason_F2, lOptOp.FlowRate, lError._Description);
                        }
                    }
                    lOptOp._FlowRate += FlowRateRange._Step;
                    if (aProgress != null)
                    {
                        // Reports percent along the range, for example 75 at rate 45 in a range
                        // from 0 to 60.
                        aProgress(FlowRateRange.Progress(lOptOp._FlowRate));
                    }
                }
            }
            finally
            {
                DataByFlowRate.EndUpdate();
                Context.Modifications.EndGroup(lGroupIndex);
                // Raised in finally, so listeners refresh the calculator and its errors however
                // the run ends.
                _PropertyChanged("Calculator");
                if (Calculator != null) Calculator._PropertyChanged("Errors");
            }
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // A change to any nozzle input announces ConstantFlowArea as a SkipItemChanged and
            // refreshes the nozzle data in Results.
            if (aProperty.PropertyName.Equals("FixedNozzles") || aProperty.PropertyName.Equals("CentralNozzleSize") || aProperty.PropertyName.Equals("VariableNozzlesCount"))
            {
                _PropertyChanged(new SkipItemChanged("ConstantFlowArea"));
                Results.UpdateNozzlesData();
            }
        }

        public void FindOptimalFlowRate(OptimizationWay aWay)
        {
            if (DataByFlowRate.Count == 0)
            {
                throw new ApplicationException(Resources.SetOfHydraulicsDataVsDepthIsEmpty);
            }
            // Selector for the quantity to maximize. The mode is written to _OptimizationWay
            // directly, without SetValue, and any mode other than JIF or HPPA throws.
            Func<DataAtFlowRate, double?> lOption;
            if (aWay == OptimizationWay.JIF)
            {
                lOption = t => t.HydraulicsSummary._JetImpactForce;
                _OptimizationWay = OptimizationWay.JIF;
            }
            else if (aWay == OptimizationWay.HPPA)
            {
                lOption = t => t.HydraulicsSummary.BitHPPA;
                _OptimizationWay = OptimizationWay.HPPA;
            }
            else
            {
                throw new Exception(Resources.InvalidOptimizationMode);
            }
            // Max over nullable values skips nulls and is null only when every row is null, which
            // ends in OptimalFlowRateNotFound. On a tie, the first row in list order wins.
            double? lValue = DataByFlowRate.Max(lOption);
            DataAtFlowRate lOptimalFlowRate = lValue.HasValue ? DataByFlowRate.FirstOrDefault(t => lOption(t) == lValue) : null;
            if (lOptimalFlowRate == null)
            {
                throw new ApplicationException(Resources.OptimalFlowRateNotFound);
            }
            Results.ReadFrom(lOptimalFlowRate);
            Results.UpdateNozzlesData();
            Results._CalculationError = string.Empty;
            // Clears the earlier calculation error, then raises a change with an empty name so
            // that every Results property refreshes.
            Results._PropertyChanged(string.Empty);
        }

        public override void ApplyToOperation()
        {

        }

        public override string Recommendations
        {
            get
            {
                // Shows the flow rate with the current unit symbol, then the nozzles as
                // SizexQuantity joined by "; ", for example 12x3; 14x1.
                return String.Format(Properties.Resources.UseFlowRate_F3 
                    , Results.FlowRate, Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.FlowRate)
                    , String.Join("; ", Results.Nozzles.Select(t => String.Format("{0}x{1}", t.Size, t.Quantity)).ToArray()));
            }
        }

        public override void FillNew()
        {
            base.FillNew();
            // A new study gets a Results child and starts in Manual mode.
            if (!_Results.ChildExist)
            {
                _Results.ChildExist = true;
            }
            _OptimizationWay = OptimizationWay.Manual;
        }

        [Browsable(false)]
        public double _ROP { get; set; }

        /// <summary>
        /// Rate of penetration.
        /// </summary>
        [NotMapped]
        [GreaterThan(0.0)]
        [DisplayNameRes(typeof(Properties.Resources), "ROP")]
        public double ROP
        {
            // ROP is stored raw and shown in ROP units; RPM below is not converted.
            get { return GetMeasured(() => _ROP, SimulatorContext.DomainIds.ROP); }
            set { SetMeasured(ROP, value, v => _ROP = v, SimulatorContext.DomainIds.ROP); }
        }

        [Browsable(false)]
        public double _RPM { get; set; }

        /// <summary>
        /// Rotary velocity.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "RPM")]
        public double RPM
        {
            get { return _RPM; }
            set { SetValue(RPM, value, v => _RPM = v); }
        }

        protected override void InitialDataChanged()
        {
            // Rebuilds and recalculates only when a calculator already exists.
            if (calculator != null)
            {
                InitializeSimulationProcess(ref calculator);
                calculator.Recalculate(false);
            }
        }
    }

    /// <summary>
    /// Fixed nozzle owned by a BitJetsOptimization. Its ownership object finds the owning
    /// collection through FixedNozzles, and OwnerId and Owner forward to it.
    /// </summary>
    public class BOBitJet : CustomBitJet
    {
        private static Expression<Func<BOBitJet, BitJetsOptimization>> ownerProperty = t => t.Owner;

        public BOBitJet()
            : base()
        {
            _Owner = new EFOwnership<BitJetsOptimization, BOBitJet>(this, ownerProperty, t => t.FixedNozzles);
        }

        [Browsable(false)]
        public EFOwnership<BitJetsOptimization, BOBitJet> _Owner { get; private set; }

        [Browsable(false)]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        [Browsable(false)]
        public BitJetsOptimization Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }
    }
}
