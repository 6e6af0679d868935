/*
 * Holds an ECD optimization study: a grid of ROP and flow-rate pairs is simulated into DataSet,
 * and one chosen pair is simulated again into Results. BuildSet walks the grid on the shared
 * calculator and stores one FlowRateVsROP row for each pair that recalculates without failure.
 * FindOptimal filters those rows with FRvsROPValidator and passes the best pair to SetActiveMode,
 * which runs a fresh SimulationProcess with an extra cuttings-volume check. Both runs cast the
 * current activity to OptDrilling, the operation InternalCalculatorInitialization adds, and set
 * its flow rate and ROP before recalculating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using CalcLibrary.Hydraulic;
using System.Collections;
using CalcLibrary.Interpolation;
using CalcLibrary;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "ECDOptimization")]
    [DescriptionRes(typeof(Properties.Resources), "ECDOptimizationDesc")]
    [Table("OD_ECD")]
    public class ECDOptimization : CustomOptimization
    {
        #region With database

        /// <summary>
        /// Binds DataSet and the single Results child to this object through the static navigation
        /// expressions, and sets the raw _MaxCuttingsVolume to 5, the value GetMeasured later
        /// converts.
        /// </summary>
        public ECDOptimization()
        {
            _DataSet = new EFList<ECDOptimization, FlowRateVsROP>(this, DBFRProperty, (t, v) => t.Owner = v);
            _Results = new EFSingleChild<ECDOptimization, ActiveFlowRateVsROP>(this, resultsProperty, (t, v) => t.Owner = v, true);
            _MaxCuttingsVolume = 5;
        }

        /// <summary>
        /// Flow-rate axis of the grid; BuildSet reads its _From, _To and _Step. Its domainId 17000
        /// is the id Recommendations uses for the flow-rate unit symbol.
        /// </summary>
        private IterationRange flowRate = new IterationRange() { domainId = 17000 };
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        public IterationRange FlowRate
        {
            get { return flowRate; }
            // Passes the incoming range to ReadFrom on the existing instance instead of replacing
            // the field, so the object the getter returns stays the same.
            private set { flowRate.ReadFrom(value); }
        }
        /// <summary>
        /// ROP axis of the grid, walked as the outer loop of BuildSet; domainId 16000 matches the
        /// id Recommendations uses for the ROP unit symbol.
        /// </summary>
        private IterationRange rop = new IterationRange() { domainId = 16000 };
        [DisplayNameRes(typeof(Properties.Resources), "ROP")]
        public IterationRange Rop
        {
            get { return rop; }
            private set { rop.ReadFrom(value); }
        }

        [Browsable(false)]
        public EFList<ECDOptimization, FlowRateVsROP> _DataSet { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DataVsFlowRateAndROP")]
        public EFList<ECDOptimization, FlowRateVsROP> DataSet
        {
            get
            {
                // LoadData runs on every read, so BuildSet and FindOptimal work on loaded rows.
                _DataSet.LoadData();
                return _DataSet;
            }
        }

        [Browsable(false)]
        public EFSingleChild<ECDOptimization, ActiveFlowRateVsROP> _Results { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "Results")]
        [NotMapped]
        public ActiveFlowRateVsROP Results
        {
            get
            {
                // Setting ChildExist on first read makes the child exist before it is returned, so
                // SetActiveMode can write to it at once.
                if (!_Results.ChildExist)
                    _Results.ChildExist = true;
                return _Results.Child;
            }
        }

        #region Inherited methods

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // Errors carrying the ECDController code are ignored during these runs. Drilling
            // progress is the interval length, e.g. bottom 2500 minus top 2000 gives 500; without
            // an Interval it keeps its default.
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator.IgnoredErrors.Add(new ECDController(null).Code);

            OptDrilling od = aCalculator.Operations.Add<OptDrilling>();
            if (Interval != null)
                od._DrillingProgress = Interval._BottomMD - Interval._TopMD;
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            base.CalculatorInitialized(ref aCalculator);

            // Expects the first operation to be the OptDrilling added in
            // InternalCalculatorInitialization; sets its depth from the corrected initial depth
            // and copies the raw _RPM.
            OptDrilling od = aCalculator.Operations.FirstOrDefault() as OptDrilling;
            od._Depth = aCalculator._CorrectedInitialDepth;
            od._RPM = _RPM;
        }

        #endregion

        /// <summary>
        /// Rebuilds DataSet by simulating each grid point; aProgress receives a percentage and
        /// aCancel is polled before each point.
        /// </summary>
        public void BuildSet(Action<Int32> aProgress, Func<bool> aCancel)
        {
            // All range checks run before anything changes, so a rejected range leaves the old
            // DataSet intact. The count limits keep totalIterations at most 10 × 50 = 500.
            if (flowRate._Step <= 0.0)
            {
                throw new ApplicationException(Properties.Resources.StepByFlowRateGThZero);
            }

            if (rop._Step <= 0.0)
            {
                throw new ApplicationException(Properties.Resources.StepByROPGThZero);
            }

            if (Math.Abs(rop.IterationsCount()) > 10)
            {
                throw new ApplicationException(String.Format(Properties.Resources.StepForVerySmallIncreaseIt_F2, Properties.Resources.ROP, 10));
            }

            if (Math.Abs(flowRate.IterationsCount()) > 50)
            {
                throw new ApplicationException(String.Format(Properties.Resources.StepForVerySmallIncreaseIt_F2, Properties.Resources.FlowRate, 50));
            }

            // Drops the shared calculator and builds a new one, so this run does not reuse a
            // calculator from an earlier call.
            calculator = null;
            InitializeSimulationProcess(ref calculator);
            // Begin calls are paired with the End calls in the finally block, so both are closed
            // even if a recalculation throws.
            DataSet.BeginUpdate();
            Calculator.BeginCalculations();
            try
            {
                // Failed points add no row, so afterwards DataSet holds only pairs that
                // calculated.
                DataSet.DeleteAll();

                OptDrilling od = Calculator.CurrentActivity as OptDrilling;

                od._FlowRate = flowRate._From;
                od._ROP = rop._From;

                // Used only for progress: with 3 ROP and 4 flow-rate iterations it is 12, and
                // after the 6th point the callback gets 6 * 100 / 12 = 50.
                int totalIterations = rop.IterationsCount() * flowRate.IterationsCount();
                int currIteration = 0;
                // Flow rate is reset to _From after each ROP step; the <= test includes _To when
                // the steps land on it exactly.
                while (od._ROP <= rop._To)
                {
                    while (od._FlowRate <= flowRate._To)
                    {
                        // Cancel breaks only the inner loop; the outer loop keeps stepping ROP and
                        // each later row breaks at once, so no further point is calculated.
                        if (aCancel != null && aCancel.Invoke()) break;

                        // Pairs with a zero ROP or flow rate are skipped but still counted for
                        // progress.
                        if (od._ROP != 0.0 && od._FlowRate != 0.0)
                        {
                            // The second Recalculate runs only if the first succeeded; a pair is
                            // kept only when both pass.
                            bool calcResult = Calculator.Recalculate(true);
                            if (calcResult) calcResult = Calculator.Recalculate();

                            if (calcResult)
                            {
                                DataSet.Add(true).ReadData(Calculator);
                            }
                            else
                            {
                                // The last critical error gets the failing ROP and flow rate put
                                // into both its internal id and description, so errors from
                                // different pairs carry their pair.
                                SimulationError se = Calculator.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
                                if (se != null)
                                {
                                    se._InternalId = String.Format(Properties.Resources.ROP_FlowRate_F3, Calculator.DrillingParameters.ROP, Calculator.DrillingParameters.FlowRate, se._InternalId);
                                    se._Description = String.Format(Properties.Resources.PairROP_FlowRateMissingReason_F3, 
                                        Calculator.DrillingParameters.ROP, Calculator.DrillingParameters.FlowRate, se._Description);
                                }
                            }
                        }

                        od._FlowRate += flowRate._Step;

                        currIteration++;
                        if (aProgress != null)
                            aProgress(currIteration * 100 / totalIterations);
                    }

                    od._ROP += rop._Step;
                    od._FlowRate = flowRate._From;
                }
            }
            finally
            {
                DataSet.EndUpdate();
                Calculator.EndCalculations();
            }
        }

        [Browsable(false)]
        public Double _MaxCuttingsVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxCuttingsContent")]
        public Double MaxCuttingsVolume
        {
            // Raw value converted by GetMeasured with the solids-concentration domain;
            // SetActiveMode passes the raw _MaxCuttingsVolume to its cuttings check.
            get { return GetMeasured(_MaxCuttingsVolume, SimulatorContext.DomainIds.SolidsConcentration); }
            set { SetMeasured(MaxCuttingsVolume, value, (v) => _MaxCuttingsVolume = v, SimulatorContext.DomainIds.SolidsConcentration); }
        }

        [Browsable(false)]
        public Double _MaxCuttingsBed { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxAllowableBedHeight")]
        [DescriptionRes(typeof(Properties.Resources), "MaxAllowableBedHeightDesc")]
        public virtual Double MaxCuttingsBed
        {
            get { return GetMeasured(() => _MaxCuttingsBed, SimulatorContext.DomainIds.HoleSize); }
            set { SetMeasured(MaxCuttingsBed, value, (v) => _MaxCuttingsBed = v, SimulatorContext.DomainIds.HoleSize); }
        }

        [Browsable(false)]
        public Double _RPM { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "RPM")]
        public Double RPM
        {
            get { return _RPM; }
            set { SetValue(RPM, value, (v) => _RPM = v); }
        }

        /// <summary>
        /// Simulates one pair on its own SimulationProcess, apart from the BuildSet calculator. The
        /// pair is written to Results first, so it is kept even when the run fails.
        /// </summary>
        public void SetActiveMode(Double aROP, Double aFlowRate)
        {
            Results._ROP = aROP;
            Results._FlowRate = aFlowRate;
            
            SimulationProcess sp = null;
            InitializeSimulationProcess(ref sp);
            OptDrilling od = sp.CurrentActivity as OptDrilling;
            // Returns before any calculation or notification when the current activity is not
            // OptDrilling.
            if (od == null) return;

            od._FlowRate = aFlowRate;
            od._ROP = aROP;

            Boolean calcResult = sp.Recalculate(true);
            if (calcResult) calcResult = sp.Recalculate();
            // A third condition BuildSet does not apply: the cuttings volume must pass
            // CuttingsVolumeController with the _MaxCuttingsVolume limit.
            if (calcResult) calcResult = SimulationError.HandleError(sp, new CuttingsVolumeController(sp, _MaxCuttingsVolume), false) == HandleErrorResult.DataIsCorrect;

            if (calcResult)
            {
                Results.ReadData(sp);
                Results._ModeError = null;
            }
            else
            {
                // On failure, results are cleared and _ModeError takes the last critical error's
                // description, if any; success resets it to null.
                Results.ClearResults();
                SimulationError se = sp.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
                if (se != null) Results._ModeError = se.Description;
            }

            // An empty property name signals that all properties changed, so bindings on Results
            // and its hydraulics summary refresh.
            Results._PropertyChanged(String.Empty);
            Results.HydraulicsSummary._PropertyChanged(String.Empty);
        }

        #region Reporting

        /// <summary>
        /// Picks among rows FRvsROPValidator accepts the highest ROP, then the lowest flow rate at
        /// that ROP. From (ROP, flow rate) rows (10, 500), (20, 600) and (20, 550) it picks 20 and
        /// 550.
        /// </summary>
        public void FindOptimal()
        {
            if (DataSet.Count == 0)
                throw new ApplicationException(Properties.Resources.BuildDataSetForVarietyROPAndFlowRate);

            var bottom = OWatBottom;            
            var shoe = OWatShoe;
            
            // Deferred query: Count, Max and Where below each run the validator over DataSet
            // again.
            var correctData = DataSet.Where(t =>
                    FRvsROPValidator.Validator.IsValid(this, t));
            if (correctData.Count() == 0)
                throw new ApplicationException(Properties.Resources.PairROPFlowRateWithECDNotFound);

            double maxROP = correctData.Max(
                t => t._ROP);
            double flowRate = correctData.Where(
                t => t._ROP == maxROP).Min(
                t => t._FlowRate);
            SetActiveMode(maxROP, flowRate);
        }

        public override string Recommendations
        {
            // Shows the Results flow rate and ROP with current unit symbols for ids 17000 and
            // 16000, the same ids as the FlowRate and Rop ranges.
            get { return String.Format(Properties.Resources.UseFlowRateAndROP_F4, Results.FlowRate, Domain.GetCurrentOUMSymbol(null, 17000), Results.ROP, Domain.GetCurrentOUMSymbol(null, 16000)); }
        }

        #endregion

        public override void ValidateChild(ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
        {
            base.ValidateChild(aValidationContext, aFailedChecks);

            // Validation for complex object
            FRvsROPValidator.Validator.Validate(this, aValidationContext, aFailedChecks);
            // Validation for single property
            foreach (FRvsROPValidator validator in FRvsROPValidator.PropertyValidators)
            {
                 validator.Validate(this, aValidationContext, aFailedChecks);
            }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            // The bottom and shoe ECD properties of Results are raised by name when the safety
            // margin changes.
            if (aProperty.PropertyName.Equals("ECDSafetyMargin"))
            {
                Results._PropertyChanged("ECDAtBottom");
                Results._PropertyChanged("ECDAtShoe");
            }

            // Since FRvsROPValidator judges rows against this object, these three settings refresh
            // Results in full and send a Reset for DataSet so its rows are re-read.
            if (new String[] { "MaxCuttingsBed", "MaxCuttingsVolume", "ECDSafetyMargin" }.Contains(aProperty.PropertyName))
            {
                Results._PropertyChanged(String.Empty);
                DataSet.OnListChanged(ListChangedType.Reset, -1);
            }
        }

        /// <summary>
        /// Static initializers run before any instance constructor, so these expressions are set
        /// when the constructor hands them to EFList and EFSingleChild.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<ECDOptimization, ICollection<FlowRateVsROP>>> DBFRProperty = (t) => t._DataSet;
        private static System.Linq.Expressions.Expression<Func<ECDOptimization, ICollection<ActiveFlowRateVsROP>>> resultsProperty = (t) => t._Results;

        #endregion
    }
}
