/*
 * Builds a table of hydraulics results over a range of flow rates and picks the row with the
 * highest jet impact force or bit HPPA (horsepower per area) as the recommended flow rate and
 * nozzle set. BuildSet must run before FindOptimalFlowRate, which throws on an empty table.
 * BuildSet sets up a SimulationProcess through the two initialization overrides, which add and
 * configure one OptDrilling operation. It then finds the range automatically unless
 * ManualFlowRateRange is set, and steps through it, adding one DataAtFlowRate row per successful
 * recalculation. FindOptimalFlowRate copies the winning row into the single Results child, which
 * also tracks the fixed nozzles and central nozzle through _PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;
using EFCore.ValidationExt;
using CalcLibrary;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "TFAAndNozzles")]
    [DescriptionRes(typeof(Resources), "TFAAndNozzlesDesc")]
    [Table("OD_BitJets")]
    public class BitJetsOptimization : CustomOptimization
    {
        #region Helpers

        /// <summary>
        /// The field initializer gives this instance its domainId; the private FlowRateRange setter
        /// copies values into this object instead of replacing it.
        /// </summary>
        private IterationRange flowRateRange = 
            new IterationRange { domainId = 17000L };

        #endregion

        /// <summary>
        /// Wires the two owned lists and the single Results child; each lambda sets the child's
        /// Owner back to this optimization when it is attached.
        /// </summary>
        public BitJetsOptimization()
        {
            _DataByFlowRate =
                new EFList<BitJetsOptimization, DataAtFlowRate>
                (
                    this,
                    DBFRProperty,
                    (t, v) => t.Owner = v
                );

            _FixedNozzles =
                new EFList<BitJetsOptimization, BOBitJet>
                (
                    this,
                    FNsProperty,
                    (t, v) => t.Owner = v
                );

            _Results =
                new EFSingleChild<BitJetsOptimization, ActiveDataAtFlowRate>
                (
                    this,
                    resultsProperty,
                    (t, v) => t.Owner = v,
                    true
                );
        }

        #region OptimizationWay

        [Browsable(false)]
        public OptimizationWay _OptimizationWay { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WayToOptimize")]
        public OptimizationWay OptimizationWay
        {
            get { return _OptimizationWay; }
            set { SetValue(OptimizationWay, value, (v) => _OptimizationWay = v); }
        }

        #endregion
        #region FlowRateRange

        [DisplayNameRes(typeof(Resources), "FlowRateRange")]
        public IterationRange FlowRateRange
        {
            get { return flowRateRange; }
            private set { flowRateRange.ReadFrom(value, null, null); }
        }

        #endregion
        #region ManualFlowRateRange

        [Browsable(false)]
        public bool _ManualFlowRateRange { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "UseManualFlowRateRange")]
        public bool ManualFlowRateRange
        {
            get { return _ManualFlowRateRange; }
            set { SetValue(ManualFlowRateRange, value, (v) => _ManualFlowRateRange = v); }
        }

        #endregion
        #region CentralNozzleSize

        [Browsable(false)]
        public double _CentralNozzleSize { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "CentralNozzleSize")]
        public double CentralNozzleSize
        {
            // Stored in _CentralNozzleSize and converted with domain id 14000 on get and set;
            // _ConstantFlowArea reads the stored field directly.
            get { return GetMeasured(_CentralNozzleSize, 14000L); }
            set { SetMeasured(CentralNozzleSize, value, (v) => _CentralNozzleSize = v, 14000L); }
        }

        #endregion
        #region VariableNozzlesCount

        [Browsable(false)]
        public int _VariableNozzlesCount { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "VariableNozzlesCount")]
        public int VariableNozzlesCount
        {
            get { return _VariableNozzlesCount; }
            set { SetValue(_VariableNozzlesCount, value, (v) => _VariableNozzlesCount = v); }
        }

        #endregion
        #region DataByFlowRate

        [Browsable(false)]
        public EFList<BitJetsOptimization, DataAtFlowRate> _DataByFlowRate { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DataVsFlowRate")]
        public EFList<BitJetsOptimization, DataAtFlowRate> DataByFlowRate
        {
            get
            {
                // LoadData runs on every access, so callers always get the list after loading,
                // including BuildSet's DeleteAll and Add.
                _DataByFlowRate.LoadData();
                return _DataByFlowRate;
            }
        }
        private static Expression<Func<BitJetsOptimization, ICollection<DataAtFlowRate>>> DBFRProperty =
            t => t._DataByFlowRate;
        #endregion
        #region Results

        [Browsable(false)]
        public EFSingleChild<BitJetsOptimization, ActiveDataAtFlowRate> _Results { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Results")]
        public ActiveDataAtFlowRate Results
        {
            get
            {
                // Creates the child on first read, so Results never returns a missing child to
                // FindOptimalFlowRate, Recommendations or _PropertyChanged.
                if (!_Results.ChildExist) _Results.ChildExist = true;
                return _Results.Child;
            }
        }
        private static Expression<Func<BitJetsOptimization, ICollection<ActiveDataAtFlowRate>>> resultsProperty =
            t => t._Results;

        #endregion
        #region FixedNozzles

        [Browsable(false)]
        public EFList<BitJetsOptimization, BOBitJet> _FixedNozzles { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FixedNozzles")]
        public EFList<BitJetsOptimization, BOBitJet> FixedNozzles
        {
            get
            {
                _FixedNozzles.LoadData();
                return _FixedNozzles;
            }
            set { SetValue(FixedNozzles, value, (v) => _FixedNozzles.ReadFrom(v, null, null)); }
        }
        private static Expression<Func<BitJetsOptimization, ICollection<BOBitJet>>> FNsProperty =
            t => t._FixedNozzles;

        [NotMapped]
        [Browsable(false)]
        public double _ConstantFlowArea
        {
            // Reading FixedNozzles here also loads the list. The result is the sum of every fixed
            // nozzle's stored flow area plus the disk area for the central nozzle size.
            get
            {
                return FixedNozzles.Sum(t => t._FlowArea) + Area.Disk(_CentralNozzleSize);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ConstantNozzlesFlowArea")]
        public double ConstantFlowArea
        {
            get
            {
                return GetMeasured(_ConstantFlowArea, 15000L);
            }
        }

        #endregion

        #region DataValidation

        /// <summary>
        /// Builds the calculator's single operation: an OptDrilling whose drilling progress is the
        /// interval length (bottom MD minus top MD) when an interval is set. The TFAController
        /// error code is added to the ignored errors so that this error does not stop a
        /// recalculation.
        /// </summary>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator.IgnoredErrors.Add
                (
                    new TFAController(null).Code
                );
            aCalculator.UseStaticCuttingsConcentration = true;
            //Добавляем операцию бурения с необходимыми свойствами
            OptDrilling lOD = aCalculator.Operations.Add<OptDrilling>();
            if (Interval != null)
                lOD._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            lOD._Depth = aCalculator._CorrectedInitialDepth;
            lOD._ROP = _ROP;
            lOD._RPM = _RPM;
        }

        #endregion
        #region ОtherStuff

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            // After the base setup, the first operation is taken to be the OptDrilling added
            // above. Its progress, depth and ROP/RPM are set again, and depth now comes from
            // _BottomHoleMD, not from the corrected initial depth.
            base.CalculatorInitialized(ref aCalculator);
            //Получаем ссылку на созданный оптимизационный объект бурения
            OptDrilling lOD = aCalculator.Operations.FirstOrDefault() as OptDrilling;
            //Указываем интервал
            if (Interval != null)
                lOD._DrillingProgress =
                    Interval._BottomMD - Interval._TopMD;
            //Указываем колонну для которой проводится расчет
            if (aCalculator.Column != null)
            {
                // The column is copied into a new DrillString through a predicate that matches
                // only the BitJets property of DrillString objects. The copy, not the project's
                // column, becomes the calculator's linked column.
                var lColumn = new DrillString();
                lColumn.ReadFrom(aCalculator.Column, new ReadContext(aCalculator.Column, Context),
                    (o, p) => o is DrillString && p.Equals("BitJets"));
                aCalculator.ColumnLink.Entity = lColumn;
            }
            lOD._Depth = _BottomHoleMD;
            lOD._ROP = _ROP;
            lOD._RPM = _RPM;
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Serves as the probe for FlowRateRange.Calculate. It converts the candidate back with
        /// ToSource, recalculates, and throws if the recalculation fails. It returns the sign of
        /// max standpipe pressure compared with the pressure loss except bit: positive while the
        /// loss is below the limit, negative once it exceeds it, zero at an exact match.
        /// </summary>
        private int CheckFlowRate(double aFlowRate)
        {
            (Calculator.CurrentActivity as SampleDrilling)._FlowRate = UnitSystem.ToSource(aFlowRate, 17000L);
            if (!Calculator.Recalculate(false))
                throw new ApplicationException(Resources.AbortedDueCriticalError);
            return Owner.Rig._MaxStandPipePressure.
                CompareTo(Calculator.HydraulicsSummary._PressureLossExceptOfBit);
        }

        public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
        {
            // Clearing the calculator forces InitializeSimulationProcess to build a new one from
            // the current inputs.
            calculator = null;
            if (Owner.Rig._MaxStandPipePressure <= 0)
                throw new ApplicationException(Resources.MaxStandpipePressureMustBeGreaterThanZero);
            InitializeSimulationProcess(ref calculator);
            // All row deletions and additions fall into one modification group. The finally block
            // closes it even on cancel or exception.
            int lGroup = Context.Modifications.BeginGroup(Resources.BuildDataset);
            DataByFlowRate.BeginUpdate();
            try
            {
                if (!ManualFlowRateRange)
                    FlowRateRange.Calculate(UnitSystem.FromSource(10, 17000L), CheckFlowRate, 50);
                // Earlier rows are always cleared, even when the range was set by hand.
                DataByFlowRate.DeleteAll();
                var lCurrentFlowRate = Calculator.CurrentActivity as OptDrilling;
                lCurrentFlowRate._FlowRate = FlowRateRange._From;
                lCurrentFlowRate._Depth = _BottomHoleMD;
                // Walks From, From+Step, and so on while the value is at most To. For example,
                // From 0, To 100 and Step 25 try 0, 25, 50, 75 and 100 unless the pressure limit
                // stops the walk earlier.
                while (lCurrentFlowRate._FlowRate <= FlowRateRange._To)
                {
                    // Cancelling returns with the rows added so far; the finally block still ends
                    // the update and the group.
                    if (aCancel != null && aCancel())
                        return;
                    if (Calculator.Recalculate(false))
                    {
                        //Добавляем созданный объект
                        var lDataAtFlowRate = DataByFlowRate.Add(true);
                        lDataAtFlowRate.ReadData(Calculator);
                        //Предотвращение дальнейшего расчёта при достижении перепада для насадок по поверхностному
                        DataByFlowRate.UpdatePosition(lDataAtFlowRate, false);
                        if (lDataAtFlowRate.HydraulicsSummary._PressureLossExceptOfBit >=
                            Calculator.Project.Rig._MaxStandPipePressure)
                        {
                            if (aProgress != null)
                                aProgress(100);
                            break;
                        }
                    }
                    else
                    {
                        // A failed flow rate adds no row. Only its last critical error, if any, is
                        // relabelled with that flow rate.
                        var lCriticalError = Calculator.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
                        if (lCriticalError != null)
                        {
                            lCriticalError._InternalId = string.Format("FlowRate: {0} ({1})", lCurrentFlowRate.FlowRate, lCriticalError._InternalId);
                            lCriticalError._Description = String.Format(Resources.FlowRateWasMissingWithReason_F2,
                                lCurrentFlowRate.FlowRate, lCriticalError._Description);
                        }
                    }
                    // The step is applied even after a failed flow rate, so one failure skips only
                    // that value.
                    lCurrentFlowRate._FlowRate = lCurrentFlowRate._FlowRate + FlowRateRange._Step;
                    if (aProgress != null)
                        aProgress(FlowRateRange.Progress(lCurrentFlowRate._FlowRate));
                }
            }
            finally
            {
                // These notifications run on every exit path, so bindings to Calculator and its
                // Errors refresh after a cancel or an exception as well.
                DataByFlowRate.EndUpdate();
                Context.Modifications.EndGroup(lGroup);
                _PropertyChanged("Calculator");
                if (Calculator != null) Calculator._PropertyChanged("Errors");
            }
        }

        #endregion

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Changes to any of these three properties also change the constant flow area and the
            // nozzle data shown in Results, so both are refreshed.
            if (aProperty.PropertyName.Equals("FixedNozzles") ||
                aProperty.PropertyName.Equals("CentralNozzleSize") ||
                aProperty.PropertyName.Equals("VariableNozzlesCount"))
            {
                _PropertyChanged(new SkipItemChanged("ConstantFlowArea"));
                Results.UpdateNozzlesData();
            }
        }


        public void FindOptimalFlowRate(OptimizationWay aWay)
        {
            if (DataByFlowRate.Count == 0)
                throw new ApplicationException(Resources.SetOfHydraulicsDataVsDepthIsEmpty);
            // Each selector maps a row to a nullable value. The chosen way is written to the
            // backing field directly, without SetValue.
            Func<DataAtFlowRate, double?> lSelector = null;
            switch (aWay)
            {
                case OptimizationWay.JIF:
                    lSelector = t => t.HydraulicsSummary._JetImpactForce;
                    _OptimizationWay = OptimizationWay.JIF;
                    break;
                case OptimizationWay.HPPA:
                    lSelector = t => t.HydraulicsSummary.BitHPPA;
                    _OptimizationWay = OptimizationWay.HPPA;
                    break;
                default:
                    throw new Exception(Resources.InvalidOptimizationMode);
            }
            // Max skips null values and returns null only when every row gives null, which leads
            // to the OptimalFlowRateNotFound exception. On ties, FirstOrDefault picks the earliest
            // row in list order.
            var lValue = DataByFlowRate.Max(lSelector);
            var lDataAtMax = lValue == null ? null : DataByFlowRate.FirstOrDefault(t => lSelector(t) == lValue);
            if (lDataAtMax == null)
                throw new ApplicationException(Resources.OptimalFlowRateNotFound);
            // The winning row is copied into Results, its nozzle data is rebuilt, any earlier
            // calculation error is cleared, and a change with an empty property name is raised.
            Results.ReadFrom(lDataAtMax, null, null);
            Results.UpdateNozzlesData();
            Results._CalculationError = string.Empty;
            Results._PropertyChanged(string.Empty);
        }

        #region CustomOptimization

        public override void ApplyToOperation()
        {
        }

        public override string Recommendations
        {
            get
            {
                // Nozzles are listed as size x quantity joined with "; ". For example, entries 12
                // with quantity 3 and 14 with quantity 1 give "12x3; 14x1".
                return String.Format(Resources.UseFlowRate_F3,
                    Results.FlowRate, Domain.GetCurrentOUMSymbol(null, 17000L),
                    string.Join("; ",
                    Results.Nozzles.Select(t => string.Format("{0}x{1}", t.Size, t.Quantity)).ToArray()));
            }
        }

        /// <summary>
        /// A new record gets a Results child at once and starts in Manual mode, before any
        /// optimization runs.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();
            if (!_Results.ChildExist) _Results.ChildExist = true;
            _OptimizationWay = OptimizationWay.Manual;
        }

        #endregion

        #region ROP

        [Browsable(false)]
        public double _ROP { get; set; }

        [NotMapped]
        [GreaterThan(0.0d)]
        [DisplayNameRes(typeof(Resources), "ROP")]
        public double ROP
        {
            get { return GetMeasured(() => _ROP, 16000L); }
            set { SetMeasured(ROP, value, (v) => _ROP = v, 16000L); }
        }

        #endregion

        #region RPM

        [Browsable(false)]
        public double _RPM { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RPM")]
        public double RPM
        {
            get { return _RPM; }
            set { SetValue(RPM, value, (v) => _RPM = v); }
        }

        #endregion

        /// <summary>
        /// Once BuildSet has built a calculator, input changes rebuild it and recalculate. Before
        /// that, nothing happens.
        /// </summary>
        protected override void InitialDataChanged()
        {
            if (calculator != null)
            {
                InitializeSimulationProcess(ref calculator);
                calculator.Recalculate(false);
            }
        }
    }

    public class BOBitJet : CustomBitJet
    {
        public BOBitJet()
        {
            // The ownership link points back to FixedNozzles, so a nozzle assigned to an
            // optimization is tracked in that list.
            _Owner = new EFOwnership<BitJetsOptimization, BOBitJet>(this,
                ownerProperty, t => t.FixedNozzles);
        }

        [Browsable(false)]
        public EFOwnership<BitJetsOptimization, BOBitJet> _Owner { get; private set; }
        [Browsable(false)]
        public Int64? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        [Browsable(false)]
        public BitJetsOptimization Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        private static Expression<Func<BOBitJet, BitJetsOptimization>> ownerProperty =
            t => t.Owner;
    }
}
