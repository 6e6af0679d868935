/*
 * Simulates drilling over a well interval and stores the results, together with the data needed to
 * trip pipe and casing through the same depths. The public entry points are Build, AddDrilling and
 * AddTripping, and they share one pattern. Each clears its owned result lists, brackets them in
 * BeginUpdate/EndUpdate, and creates a fresh calculator through InitializeSimulationProcess, which
 * calls InternalCalculatorInitialization and then CalculatorInitialized. Each then walks a list of
 * measured depths. At every depth it records pore and fracture data, tripping data, or drilling
 * runs for every combination of the values from InputMatrix. The trippingHandlers list and the
 * calculator field are shared state, and every entry point rebuilds them at its start.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

using EFCore;

using CalcLibrary;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "IntervalDrillingMap")]
    [DescriptionRes(typeof(Resources), "IntervalDrillingMapDesc")]
    [Table("OD_IDM")]
    public class IntervalDrillingMap : CustomOptimization
    {
        /// <summary>
        /// Created once in the constructor and never replaced; the ResultsRestrictions setter
        /// copies into this instance instead of swapping the reference.
        /// </summary>
        private Restrictions resultsRestrictions;

        /// <summary>
        /// Each EFList is bound to its backing collection through a static expression, and its
        /// lambda sets the child's Owner to this map, so every added item points back here.
        /// </summary>
        public IntervalDrillingMap()
        {
            _InputMatrix = new EFList<IntervalDrillingMap, VariableParameter>(this, IMProperty, (t, v) => { t.Owner = v; });
            _Results = new EFList<IntervalDrillingMap, CustomResult>(this, ResultsProperty, (t, v) => { t.Owner = v; });
            _DataVsHoleDepth = new EFList<IntervalDrillingMap, DataAtHoleDepth>(this, DataVsHoleDepthProperty, (t, v) => { t.Owner = v; });
            _TrippingDataVsBitDepth = new EFList<IntervalDrillingMap, TrippingData>(this, TrippingDataVsHoleDepthProperty, (t, v) => { t.Owner = v; });

            resultsRestrictions = new Restrictions();

            // Extends the base class's list of property names with the inputs this map depends on.
            InitialDataProperties.AddRange(new string[] { "FlowRate", "ROP", "RPM", "Interval", "DrillString", "FluidsInHole", "BackPressure" });

            CasingLink = new IDMCasingLink(this);

            _TrippingSpeeds = new EFList<IntervalDrillingMap, TrippingSpeed>(this, TrippingspeedProperty, (t, v) => { t.Owner = v; });
            _ProfileAtFinalDepth = new EFList<IntervalDrillingMap, ProfileData>(this, ProfileAtFinalDepthProperty, (t, v) => { t.Owner = v; });
        }

        /// <summary>
        /// Persisted raw value hidden from property grids; the NotMapped DifferentialPressure
        /// wrapper is the one shown and edited, converting through GetMeasured/SetMeasured with the
        /// same code in both directions.
        /// </summary>
        [Browsable(false)]
        public double _DifferentialPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DifferentialPressure")]
        public double DifferentialPressure 
        {
            get
            {
                return GetMeasured(() => _DifferentialPressure, 9000);
            }
            set
            {
                SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, 9000);
            }
        }
        [Browsable(false)]
        public double _BackPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "BackPressure")]
        public double BackPressure
        {
            get
            {
                return GetMeasured(() => _BackPressure, 9000);
            }
            set
            {
                SetMeasured(BackPressure, value, v => _BackPressure = v, 9000);
            }
        }

        /// <summary>
        /// Holds the rows that GetValues reads; FillNew creates one row each for MudWeight, ROP,
        /// FlowRate and RPM.
        /// </summary>
        [Browsable(false)]
        public EFList<IntervalDrillingMap, VariableParameter> _InputMatrix { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InputMatrix")]
        public EFList<IntervalDrillingMap, VariableParameter> InputMatrix { get { _InputMatrix.LoadData(); return _InputMatrix; } }

        /// <summary>
        /// Filled with one SuccessfulCalc or FailedCalc per depth and value combination by
        /// AddDrilling and Build.
        /// </summary>
        [Browsable(false)]
        public EFList<IntervalDrillingMap, CustomResult> _Results { get; private set; }
        [NotMapped]
        public EFList<IntervalDrillingMap, CustomResult> Results { get { _Results.LoadData(); return _Results; } }

        /// <summary>
        /// One row per depth visited by Build or AddTripping, holding MD, TVD and the pore and
        /// fracture equivalent densities at that depth.
        /// </summary>
        [Browsable(false)]
        public EFList<IntervalDrillingMap, DataAtHoleDepth> _DataVsHoleDepth { get; private set; }
        [NotMapped]
        public EFList<IntervalDrillingMap, DataAtHoleDepth> DataVsHoleDepth { get { _DataVsHoleDepth.LoadData(); return _DataVsHoleDepth; } }

        [Browsable(false)]
        public EFList<IntervalDrillingMap, TrippingData> _TrippingDataVsBitDepth { get; private set; }
        [NotMapped]
        public EFList<IntervalDrillingMap, TrippingData> TrippingDataVsBitDepth { get { _TrippingDataVsBitDepth.LoadData(); return _TrippingDataVsBitDepth; } }

        /// <summary>
        /// Filled only at the last depth of a drilling run, from the calculator's DataByDepth of
        /// each successful combination, so several combinations can each add a full profile.
        /// </summary>
        [Browsable(false)]
        public EFList<IntervalDrillingMap, ProfileData> _ProfileAtFinalDepth { get; private set; }
        [NotMapped]
        public EFList<IntervalDrillingMap, ProfileData> ProfileAtFinalDepth { get { _ProfileAtFinalDepth.LoadData(); return _ProfileAtFinalDepth; } }

        [DisplayNameRes(typeof(Resources), "Restrictions")]
        public Restrictions ResultsRestrictions { get { return resultsRestrictions; } set { resultsRestrictions.ReadFrom(value, null, null); } }

        /// <summary>
        /// Seeds a new map with one input row per varied parameter and one tripping speed per trip
        /// type. If the owner has a rig, the stand-pipe pressure limit is copied from the rig. The
        /// value fields of the input rows stay unset, so GetValues throws until the user fills at
        /// least one value per parameter.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();

            _InputMatrix.Add(true)._Parameter = VPType.MudWeight;
            _InputMatrix.Add(true)._Parameter = VPType.ROP;
            _InputMatrix.Add(true)._Parameter = VPType.FlowRate;
            _InputMatrix.Add(true)._Parameter = VPType.RPM;

            _TrippingSpeeds.Add(true)._TypeOfTrip = TypeOfTripping.RIH;
            _TrippingSpeeds.Add(true)._TypeOfTrip = TypeOfTripping.POOH;
            _TrippingSpeeds.Add(true)._TypeOfTrip = TypeOfTripping.CasingRun;

            if (Owner != null && Owner.Rig != null)
            {
                resultsRestrictions._MaxStandPipePressure = Owner.Rig._MaxStandPipePressure;
            }
            // Set whether or not a rig exists, while the stand-pipe limit keeps its default
            // without a rig.
            resultsRestrictions._MaxCuttingsVolume = 3;
        }

        /// <summary>
        /// Always returns an empty string for this map.
        /// </summary>
        public override string Recommendations
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts the simulation at the interval top, or at zero when Interval is null. The single
        /// OptDrilling added here is what CalculatorInitialized fetches as the first operation and
        /// what the build methods read as CurrentActivity.
        /// </summary>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator._InitialDepth = Interval != null ? Interval._TopMD : 0;
            // Static cuttings concentration is switched on, and errors are not accumulated across
            // the repeated recalculations made per combination.
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;
            aCalculator.Operations.Add<OptDrilling>();
        }

        /// <summary>
        /// Runs after InternalCalculatorInitialization, so the first operation is the OptDrilling
        /// added there; without that order the cast yields null and the next lines throw.
        /// </summary>
        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            OptDrilling drilling = aCalculator.Operations.FirstOrDefault() as OptDrilling;
            if (Interval != null)
            {
                // Sets the progress to the interval length, for example 2500 minus 1800 gives 700.
                drilling._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            }
            // Uses the calculator's corrected initial depth instead of the raw top MD.
            drilling._Depth = aCalculator._CorrectedInitialDepth;
            drilling._Mode = DrillingMode.Rotary;
            drilling._DifferentialPressure = _DifferentialPressure;
            drilling._BackPressure = _BackPressure;

            // Replaces the calculator's fluids with a copy of only the first FluidInHole, and only
            // when that entry has a Fluid. Later entries are never copied, and with an empty
            // FluidsInHole the calculator has no initial fluid.
            aCalculator.InitialFluids.DeleteAll();
            if (((IEnumerable<FluidInHole>)FluidsInHole).FirstOrDefault() != null)
            {
                var fih = ((IEnumerable<FluidInHole>)FluidsInHole).FirstOrDefault();

                if (fih.Fluid != null)
                {
                    if (fih == ((IEnumerable<FluidInHole>)FluidsInHole).FirstOrDefault() || fih._Volume > 0)
                    {
                        var spfih = aCalculator.InitialFluids.Add(true);
                        // A new instance of the same concrete fluid type is filled through
                        // ReadFrom, so edits the mud-weight loops make to the calculator's fluid
                        // do not reach the map's own FluidsInHole.
                        var newFluid = System.Activator.CreateInstance(fih.Fluid.GetType()) as FluidProperties;
                        using (var context = new ReadContext(fih, Context))
                        {
                            spfih.ReadFrom(fih, context, null);

                            newFluid.ReadFrom(fih.Fluid, context, null);
                        }
                        spfih.Fluid = newFluid;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the non-null entries among _Value1 to _Value4 of the matching input row, in that
        /// order; for example values 10, null, 12, null give 10 and 12. The sequence is lazy, so
        /// each enumeration rereads the row. Throws ApplicationException, naming the parameter,
        /// when the row is missing or all four values are null, which aborts the calling build
        /// before any depth is processed.
        /// </summary>
        private IEnumerable<double> GetValues(VPType parameter)
        {
            IEnumerable<double> values = null;
            var vp = InputMatrix.FirstOrDefault(t => t.Parameter == parameter);

            if (vp != null)
            {
                values = new double?[]{ vp._Value1, vp._Value2, vp._Value3, vp._Value4 }.Where(t => t.HasValue).Select(t => t.Value);
            }

            if (values == null || values.Count() == 0)
            { throw new ApplicationException(string.Format(Resources.NotSetValuesForParameter_f1, EnumDescriptionConverter.GetName(parameter))); }

            return values;
        }

        /// <summary>
        /// Fills only the depth and tripping lists, leaving Results and ProfileAtFinalDepth
        /// untouched. It builds a fresh calculator and trip handlers, then steps from surface to
        /// the interval bottom. At each depth it stores formation pressures and lets every handler
        /// write its tripping data.
        /// </summary>
        public void AddTripping(Action<int> aProgress, Func<bool> aCancel)
        {
            TrippingDataVsBitDepth.DeleteAll();
            TrippingDataVsBitDepth.BeginUpdate();

            DataVsHoleDepth.DeleteAll();
            DataVsHoleDepth.BeginUpdate();

            try
            {
                calculator = null;
                InitializeSimulationProcess(ref calculator);

                // Handlers from an earlier run are dropped so each trip is written only once per
                // depth.
                trippingHandlers.Clear();

                // Drill string trips run in from 0 to bottom and out from bottom to 0, both
                // closed-end; the casing trips follow only when a casing is selected, once
                // closed-end and once open-end.
                trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.DS_RIH, null, ColumnEndType.CloseEnd));
                trippingHandlers.Add(new TrippingHandler(this, Interval._BottomMD, 0, t => t.DS_POOH, null, ColumnEndType.CloseEnd));

                if (Casing != null)
                {
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_CE, Casing as DrillString, ColumnEndType.CloseEnd));
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_OE, Casing as DrillString, ColumnEndType.OpenEnd)); 
                }

                calculator.BeginCalculations();
                calculator.Errors.Clear();

                // The grid starts at 0 and advances by step, with the last point clamped to the
                // bottom. For example, a step of 100 and a bottom of 250 give 0, 100, 200, 250.
                // The do-while always adds at least one point after 0.
                double step = IterationRange.GetStepSize(0, Interval.BottomMD, 30);
                List<double> iterationRange = new List<double>();
                iterationRange.Add(0);
                do
                {
                    iterationRange.Add(Math.Min(iterationRange.LastOrDefault() + step, Interval.BottomMD));
                }
                while (iterationRange.LastOrDefault() < Interval.BottomMD);

                IEnumerable<double> mwValues = GetValues(VPType.MudWeight);

                int stepNumber = 0;
                foreach (var md in iterationRange)
                {
                    if (aCancel != null && aCancel()) { break; }
                    
                    DataAtHoleDepth dataAtHoleDepth = DataVsHoleDepth.Add(true);
                    // Depth values are converted to source units before being stored and used for
                    // the TVD lookup.
                    dataAtHoleDepth._MD = UnitSystem.ToSource(md, 1000, Owner.UnitSystem);
                    dataAtHoleDepth._TVD = Interval.Wellbore.GetTVD(dataAtHoleDepth._MD);

                    // Pore and fracture equivalent densities are looked up by TVD on the owner's
                    // profiles, through GetIntermediate with its final argument set to true.
                    dataAtHoleDepth._PoreEqDensity = Owner.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, dataAtHoleDepth._TVD, true);
                    dataAtHoleDepth._FractureEqDensity = Owner.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, dataAtHoleDepth._TVD, true);

                    // Each handler writes its row for the current depth; they run in the order
                    // added, RIH then POOH then casing.
                    trippingHandlers.ForEach(t => t.Write());

                    // Integer division, so with 4 depths the reported values are 0, 25, 50 and 75,
                    // and 100 is never reported from inside the loop.
                    if (aProgress != null) { aProgress(stepNumber * 100 / iterationRange.Count); }
                    stepNumber++;
                }

                // Copies each handler's simulation errors into the main calculator, skipping any
                // code already present, so the same code from several trips appears once.
                foreach (var th in trippingHandlers)
                {
                    foreach (var error in th.sP.Errors)
                    {
                        if (!calculator.Errors.Any(t => t._Code == error._Code))
                        {
                            using (var context = new ReadContext(this, Context))
                            {
                                calculator.Errors.Add(true).ReadFrom(error, context, null);
                            }
                        }
                    }
                }
            }
            finally
            {
                TrippingDataVsBitDepth.EndUpdate();
                DataVsHoleDepth.EndUpdate();
                Calculator.EndCalculations();
            }
        }

        /// <summary>
        /// Refills Results and ProfileAtFinalDepth for the interval itself, starting at the top MD
        /// instead of the surface. At each depth it runs every mud weight, ROP, flow rate and RPM
        /// combination. GetValues is called before any depth is processed, so a missing parameter
        /// throws before any result is written.
        /// </summary>
        public void AddDrilling(Action<int> aProgress, Func<bool> aCancel)
        {
            Results.DeleteAll();
            Results.BeginUpdate();

            DataVsHoleDepth.BeginUpdate();
            TrippingDataVsBitDepth.BeginUpdate();

            ProfileAtFinalDepth.DeleteAll();
            ProfileAtFinalDepth.BeginUpdate();
            try
            {
                calculator = null;
                InitializeSimulationProcess(ref calculator);
                calculator.BeginCalculations();

                OptDrilling drilling = Calculator.CurrentActivity as OptDrilling;
                IEnumerable<double> mwValues = GetValues(VPType.MudWeight);
                IEnumerable<double> ropValues = GetValues(VPType.ROP);
                IEnumerable<double> qValues = GetValues(VPType.FlowRate);
                IEnumerable<double> rpmValues = GetValues(VPType.RPM);

                // The grid begins at the top MD, and the following points lie on whole multiples
                // of the step.
                double step = IterationRange.GetStepSize(Interval.TopMD, Interval.BottomMD, 20);
                List<double> iterationRange = new List<double>();
                iterationRange.Add(Interval.TopMD);

                // last step consistency check
                double modRange = Interval.TopMD / step;
                double nxtStep = step * Math.Ceiling(modRange);
                if (modRange - Math.Truncate(modRange) < 0.8)
                {
                    iterationRange.Add(Math.Min(nxtStep, Interval.BottomMD));
                }

                // nxtStep keeps advancing from the rounded-up multiple even when the check skipped
                // it, and the last point is clamped to the bottom MD.
                while (nxtStep < Interval.BottomMD)
                {
                    nxtStep = Math.Min(nxtStep + step, Interval.BottomMD);
                    iterationRange.Add(nxtStep);
                }

                int iterationsCount = iterationRange.Count;
                int calcs = 0;
                foreach (double md in iterationRange)
                {
                    if (aCancel != null && aCancel()) { break; }
                    drilling._Depth = UnitSystem.ToSource(md, 1000, Owner.UnitSystem);
                    foreach (double mw in mwValues)
                    {
                        // Mud weight is written straight into the calculator's first initial
                        // fluid, the copy made in CalculatorInitialized; that fluid must exist or
                        // this line throws.
                        calculator.InitialFluids.FirstOrDefault().Fluid._MudWeight = mw;
                        // Depths above the interval top get no drilling runs; only their mud
                        // weight is set.
                        if (drilling.Depth >= Interval.TopMD)
                        {
                            foreach (double rop in ropValues)
                            {
                                drilling._ROP = rop;
                                foreach (double q in qValues)
                                {
                                    drilling._FlowRate = q;
                                    foreach (double rpm in rpmValues)
                                    {
                                        if (aCancel != null && aCancel()) { break; }

                                        drilling._RPM = rpm;
                                        // A second pass with false runs only when the first with
                                        // true succeeds, and the final flag picks the result type:
                                        // SuccessfulCalc or FailedCalc.
                                        bool success = Calculator.Recalculate(true);
                                        if (success)
                                        {
                                          success = Calculator.Recalculate(false);
                                        }
                                        var res = Results.AddChild(success ? typeof(SuccessfulCalc) : typeof(FailedCalc), true) as CustomResult;

                                        // The result reads the calculator's state straight after
                                        // the recalculation, so it must come before the next
                                        // parameter change.
                                        res.ReadData(calculator);

                                        // The comparison is exact, which holds here because md and
                                        // the last entry come from the same list.
                                        if (md == iterationRange.LastOrDefault())
                                        {
                                            if (res is SuccessfulCalc)
                                            {
                                                foreach (var dd in calculator.DataByDepth)
                                                {
                                                    var profileData = ProfileAtFinalDepth.Add(true);
                                                    profileData.ReadData(dd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reported once per depth, before calcs is incremented, so progress follows
                    // depths and not combinations.
                    if (aProgress != null) { aProgress(calcs * 100 / iterationsCount); }
                    calcs++;
                }
            }
            finally
            {
                Results.EndUpdate();
                DataVsHoleDepth.EndUpdate();
                TrippingDataVsBitDepth.EndUpdate();
                ProfileAtFinalDepth.EndUpdate();
                Calculator.EndCalculations();
            }
        }

        /// <summary>
        /// Combines AddTripping and AddDrilling on one grid. That grid runs from 0 to the top MD,
        /// then on to the bottom MD. Every depth gets a formation-pressure row and tripping rows,
        /// while drilling runs happen only from the interval top down. All four result lists are
        /// cleared and locked for update first.
        /// </summary>
        public void Build(Action<int> aProgress, Func<bool> aCancel)
        {
            Results.DeleteAll();
            Results.BeginUpdate();
            
            TrippingDataVsBitDepth.DeleteAll();
            TrippingDataVsBitDepth.BeginUpdate();

            DataVsHoleDepth.DeleteAll();
            DataVsHoleDepth.BeginUpdate();
            
            ProfileAtFinalDepth.DeleteAll();
            ProfileAtFinalDepth.BeginUpdate();

            try
            {
                calculator = null;
                InitializeSimulationProcess(ref calculator);

                trippingHandlers.Clear();

                trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.DS_RIH, null, ColumnEndType.CloseEnd));
                trippingHandlers.Add(new TrippingHandler(this, Interval._BottomMD, 0, t => t.DS_POOH, null, ColumnEndType.CloseEnd));

                if (Casing != null)
                {
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_CE, Casing as DrillString, ColumnEndType.CloseEnd));
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_OE, Casing as DrillString, ColumnEndType.OpenEnd));
                }
                
                calculator.BeginCalculations();

                OptDrilling drilling = Calculator.CurrentActivity as OptDrilling;
                IEnumerable<double> mwValues = GetValues(VPType.MudWeight);
                IEnumerable<double> ropValues = GetValues(VPType.ROP);
                IEnumerable<double> qValues = GetValues(VPType.FlowRate);
                IEnumerable<double> rpmValues = GetValues(VPType.RPM);

                // The step comes from the full 0-to-bottom range, so the drilling section uses the
                // same spacing as the section above it.
                double step = IterationRange.GetStepSize(0, Interval.BottomMD, 30);
                List<double> iterationRange = new List<double>();
                iterationRange.Add(0);

                // Above the top the points advance by step until the next one would reach the top,
                // then the top itself is added. For example, with a step of 100 and a top of 250
                // the grid starts 0, 100, 200, 250; the check below then adds 300 and the loop
                // goes on to the bottom.
                while (iterationRange.LastOrDefault() + step < Interval.TopMD)
                {
                    iterationRange.Add(iterationRange.LastOrDefault() + step);
                }
                iterationRange.Add(Interval.TopMD);

                double modRange = Interval.TopMD / step;
                double nxtStep = step * Math.Ceiling(modRange);
                if (modRange - Math.Truncate(modRange) < 0.8)
                {
                    iterationRange.Add(Math.Min(nxtStep, Interval.BottomMD));
                }

                while (nxtStep < Interval.BottomMD)
                {
                    nxtStep = Math.Min(nxtStep + step, Interval.BottomMD);
                    iterationRange.Add(nxtStep);
                }

                int iterationsCount = iterationRange.Count;
                int calcs = 0;
                foreach (double md in iterationRange)
                {
                    if (aCancel != null && aCancel()) { break; }
                    drilling._Depth = UnitSystem.ToSource(md, 1000, Owner.UnitSystem);

                    DataAtHoleDepth dataAtHoleDepth = DataVsHoleDepth.Add(true);
                    // Stores the converted depth, the same value given to the drilling operation,
                    // so tripping and drilling rows share one depth.
                    dataAtHoleDepth._MD = drilling._Depth;
                    dataAtHoleDepth._TVD = Interval.Wellbore.GetTVD(dataAtHoleDepth._MD);
                    dataAtHoleDepth._PoreEqDensity = Owner.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, dataAtHoleDepth._TVD, true);
                    dataAtHoleDepth._FractureEqDensity = Owner.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, dataAtHoleDepth._TVD, true);

                    // Tripping data is written at every depth, including those above the interval
                    // top.
                    trippingHandlers.ForEach(t => t.Write());
                                        
                    foreach (double mw in mwValues)
                    {
                        calculator.InitialFluids.FirstOrDefault().Fluid._MudWeight = mw;
                        if (drilling.Depth >= Interval.TopMD)
                        {
                            foreach (double rop in ropValues)
                            {
                                drilling._ROP = rop;
                                foreach (double q in qValues)
                                {
                                    drilling._FlowRate = q;
                                    foreach (double rpm in rpmValues)
                                    {
                                        if (aCancel != null && aCancel()) { break; }

                                        drilling._RPM = rpm;
                                        
                                        bool success = Calculator.Recalculate(true);
                                        if (success)
                                        {
                                           success = Calculator.Recalculate(false);
                                        }
                                        var res = Results.AddChild(success ? typeof(SuccessfulCalc) : typeof(FailedCalc), true) as CustomResult;

                                        res.ReadData(calculator);

                                        // Profile data is kept only for the deepest point; earlier
                                        // depths add results but no profile.
                                        if (md == iterationRange.LastOrDefault())
                                        {
                                            if (res is SuccessfulCalc)
                                            {
                                                foreach (var dd in calculator.DataByDepth)
                                                {
                                                    var profileData = ProfileAtFinalDepth.Add(true);
                                                    profileData.ReadData(dd);
                                                }
                                            }
                                        }

                                        // Reported inside the innermost loop while calcs stays
                                        // fixed for the whole depth, so the value repeats for
                                        // every combination and advances only between depths.
                                        if (aProgress != null) { aProgress(calcs * 100 / iterationsCount); }
                                    }
                                }
                            }
                        }
                    }
                    calcs++;
                }
            }
            finally
            {
                Results.EndUpdate();
                DataVsHoleDepth.EndUpdate();
                TrippingDataVsBitDepth.EndUpdate();
                ProfileAtFinalDepth.EndUpdate();
                Calculator.EndCalculations();
            }
        }

        /// <summary>
        /// Persisted raw value behind MaximumVelocity, hidden from browsing; the wrapper converts
        /// it through GetMeasured/SetMeasured with the same code in both directions.
        /// </summary>
        [Browsable(false)]
        public double _MaximumVelocity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "MaximumSpeed")]
        public double MaximumVelocity
        {
            get
            {
                return GetMeasured(_MaximumVelocity, 19000);
            }
            set
            {
                SetMeasured(MaximumVelocity, value, v => _MaximumVelocity = v, 19000);
            }
        }

        /// <summary>
        /// Holds the casing reference; _CasingId and _Casing read and write through it, so it is
        /// created in the constructor before any of them are touched.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public IDMCasingLink CasingLink { get; set; }

        [Browsable(false)]
        public long? _CasingId { get { return CasingLink.Id; } set { CasingLink.Id = value; } }
        /// <summary>
        /// The setter passes the loaded entity to OnContextLoad, while the public Casing setter
        /// goes through SetValue and assigns Entity.
        /// </summary>
        [Browsable(false)]
        public DrillString _Casing { get { return CasingLink.Entity; } set { CasingLink.OnContextLoad(value); } }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Casing")]
        public DrillString Casing { get { return _Casing; } set { SetValue(_Casing, value, v => CasingLink.Entity = v); } }
        
        /// <summary>
        /// Static expressions that name each backing collection, handed to the EFList constructors
        /// so each list knows which property it wraps.
        /// </summary>
        private static Expression<Func<IntervalDrillingMap, ICollection<VariableParameter>>> IMProperty = t => t._InputMatrix;
        private static Expression<Func<IntervalDrillingMap, ICollection<CustomResult>>> ResultsProperty = t => t._Results;
        private static Expression<Func<IntervalDrillingMap, ICollection<DataAtHoleDepth>>> DataVsHoleDepthProperty = t => t._DataVsHoleDepth;
        private static Expression<Func<IntervalDrillingMap, ICollection<TrippingData>>> TrippingDataVsHoleDepthProperty = t => t._TrippingDataVsBitDepth;

        /// <summary>
        /// Filled by AddTripping and Build and cleared at their start; each handler also holds the
        /// simulation whose errors AddTripping merges afterwards.
        /// </summary>
        private List<TrippingHandler> trippingHandlers = new List<TrippingHandler>();

        [Browsable(false)]
        public EFList<IntervalDrillingMap, TrippingSpeed> _TrippingSpeeds { get; private set; }
        [NotMapped]
        public EFList<IntervalDrillingMap, TrippingSpeed> TrippingSpeeds { get { _TrippingSpeeds.LoadData(); return _TrippingSpeeds; } }

        private static Expression<Func<IntervalDrillingMap, ICollection<TrippingSpeed>>> TrippingspeedProperty = t => t._TrippingSpeeds;

        /// <summary>
        /// Returns null when no MudWeight row exists, for example before FillNew or after the row
        /// is removed.
        /// </summary>
        [NotMapped]
        public VariableParameter MudWeight { get { return InputMatrix.FirstOrDefault(t=> t.Parameter == VPType.MudWeight); } }

        [NotMapped]
        public TrippingSpeed RIH { get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.RIH); } }
        [NotMapped]
        public TrippingSpeed POOH { get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.POOH); } }
        [NotMapped]
        public TrippingSpeed CasingRunning { get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.CasingRun); } }
        /// <summary>
        /// Looks up the CasingRun_OE type, which FillNew does not create, so this returns null when
        /// no such row has been added.
        /// </summary>
        [NotMapped]
        public TrippingSpeed CasingRunning_OE { get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.CasingRun_OE); } }

        /// <summary>
        /// Names the collection behind ProfileAtFinalDepth, used in the constructor for its EFList.
        /// </summary>
        private static Expression<Func<IntervalDrillingMap, ICollection<ProfileData>>> ProfileAtFinalDepthProperty = t => t._ProfileAtFinalDepth;
    }
}
