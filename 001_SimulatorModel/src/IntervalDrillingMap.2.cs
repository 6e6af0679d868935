/*
 * Persists an interval drilling map and fills it by running a SimulationProcess over a grid of bit
 * depths and every combination of the mud weight, ROP, flow rate and RPM values in the input
 * matrix. The constructor wires each child collection to this owner, and FillNew seeds a new map
 * with default input rows and tripping speeds. InternalCalculatorInitialization and
 * CalculatorInitialized set up the calculator with a single OptDrilling operation and a copy of
 * the first fluid in hole. AddTripping, AddDrilling and Build each clear and open their target
 * collections with BeginUpdate, rebuild the inherited calculator field, walk the depths writing
 * rows, and close every collection and the calculation in a finally block. Build does the tripping
 * and the drilling work in one pass over one depth list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "IntervalDrillingMap")]
    [DescriptionRes(typeof(Properties.Resources), "IntervalDrillingMapDesc")]
    [System.ComponentModel.DataAnnotations.Schema.Table("OD_IDM")]
    public class IntervalDrillingMap : CustomOptimization
    {
        /// <summary>
        /// Created once in the constructor and never replaced: the ResultsRestrictions setter
        /// copies into this instance instead of swapping the reference.
        /// </summary>
        private Restrictions resultsRestrictions;

        /// <summary>
        /// One static expression per child collection, shared by all instances, points each EFList
        /// at its backing property; the six below follow the same pattern.
        /// </summary>
        private static Expression<Func<IntervalDrillingMap, ICollection<VariableParameter>>> IMProperty = t => t._InputMatrix;
        private static Expression<Func<IntervalDrillingMap, ICollection<CustomResult>>> ResultsProperty = t => t._Results;
        private static Expression<Func<IntervalDrillingMap, ICollection<DataAtHoleDepth>>> DataVsHoleDepthProperty = t => t._DataVsHoleDepth;
        private static Expression<Func<IntervalDrillingMap, ICollection<TrippingData>>> TrippingDataVsHoleDepthProperty = t => t._TrippingDataVsBitDepth;
        private static Expression<Func<IntervalDrillingMap, ICollection<TrippingSpeed>>> TrippingspeedProperty = t => t._TrippingSpeeds;
        private static Expression<Func<IntervalDrillingMap, ICollection<ProfileData>>> ProfileAtFinalDepthProperty = t => t._ProfileAtFinalDepth;

        /// <summary>
        /// Shared by AddTripping and Build, which clear and refill it per run; each handler's Write
        /// is called once per bit depth, and its errors are merged into the calculator afterwards.
        /// </summary>
        List<TrippingHandler> trippingHandlers = new List<TrippingHandler>();

        #region Creator
        public IntervalDrillingMap()
        {
            // Each EFList gets this map as owner, the expression naming its backing property, and
            // a setter that points a child's Owner back at this map.
            _InputMatrix = new EFList<IntervalDrillingMap, VariableParameter>(this,
                                                                              IMProperty,
                                                                              (t, v) => t.Owner = v);

            _Results = new EFList<IntervalDrillingMap, CustomResult>(this,
                                                                     ResultsProperty,
                                                                     (t, v) => t.Owner = v);

            _DataVsHoleDepth = new EFList<IntervalDrillingMap, DataAtHoleDepth>(this,
                                                                                DataVsHoleDepthProperty,
                                                                                (t, v) => t.Owner = v);

            _TrippingDataVsBitDepth = new EFList<IntervalDrillingMap, TrippingData>(this,
                                                                                    TrippingDataVsHoleDepthProperty,
                                                                                    (t, v) => t.Owner = v);

            resultsRestrictions = new Restrictions();

            // Names of the properties recorded as this optimization's initial data; they include
            // BackPressure, which CalculatorInitialized passes on to the drilling operation.
            InitialDataProperties.AddRange(new[] { "FlowRate", 
                                                   "ROP", 
                                                   "RPM", 
                                                   "Interval", 
                                                   "DrillString",
                                                   "FluidsInHole",
                                                   "BackPressure" });

            // Must exist before any load touches _CasingId or _Casing, because both accessors
            // dereference CasingLink without a null check.
            CasingLink = new IDMCasingLink(this);

            _TrippingSpeeds = new EFList<IntervalDrillingMap, TrippingSpeed>(this, TrippingspeedProperty, (t, v) => t.Owner = v);

            _ProfileAtFinalDepth = new EFList<IntervalDrillingMap, ProfileData>(this, ProfileAtFinalDepthProperty, (t, v) => t.Owner = v);
        }
        #endregion

        #region Properties
        #region DifferentialPressure
        /// <summary>
        /// The underscore property keeps the stored number; the NotMapped property beside it reads
        /// and writes it through GetMeasured and SetMeasured with the Pressure domain.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public double _DifferentialPressure { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DifferentialPressure")]
        public double DifferentialPressure
        {
            get
            {
                return GetMeasured(() => _DifferentialPressure, SimulatorContext.DomainIds.Pressure);
            }

            set
            {
                // SetMeasured receives the current value, the new value and a setter that writes
                // the backing field.
                SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, SimulatorContext.DomainIds.Pressure);
            }
        }
        #endregion

        /// <summary>
        /// Stored value behind BackPressure, copied as is onto the drilling operation in
        /// CalculatorInitialized.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public double _BackPressure { get; set; }
        
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BackPressure")]
        public double BackPressure
        {
            get
            {
                return GetMeasured(() => _BackPressure, SimulatorContext.DomainIds.Pressure);
            }

            set
            {
                SetMeasured(BackPressure, value, v => _BackPressure = v, SimulatorContext.DomainIds.Pressure);
            }
        }

        /// <summary>
        /// Backing collection without NotMapped; InputMatrix below is the public view that loads it
        /// first.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, VariableParameter> _InputMatrix { get; private set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InputMatrix")]
        public EFList<IntervalDrillingMap, VariableParameter> InputMatrix
        {
            // Calls LoadData before returning, so callers always see the loaded rows; the other
            // collection getters below do the same.
            get
            {
                _InputMatrix.LoadData();

                return _InputMatrix;
            }
        }

        /// <summary>
        /// Filled by AddDrilling and Build with one SuccessfulCalc or FailedCalc per depth and
        /// parameter combination.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, CustomResult> _Results { get; private set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<IntervalDrillingMap, CustomResult> Results
        {
            get
            {
                _Results.LoadData();

                return _Results;
            }
        }

        /// <summary>
        /// Filled by AddTripping and Build with one row per bit depth, carrying MD, TVD and pore
        /// and fracture equivalent densities.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, DataAtHoleDepth> _DataVsHoleDepth { get; private set; }
        
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<IntervalDrillingMap, DataAtHoleDepth> DataVsHoleDepth
        {
            get
            {
                _DataVsHoleDepth.LoadData();

                return _DataVsHoleDepth;
            }
        }

        /// <summary>
        /// Cleared by AddTripping and Build and left for the tripping handlers to fill through
        /// their Write calls.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, TrippingData> _TrippingDataVsBitDepth { get; private set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<IntervalDrillingMap, TrippingData> TrippingDataVsBitDepth
        {
            get
            {
                _TrippingDataVsBitDepth.LoadData();

                return _TrippingDataVsBitDepth;
            }
        }

        /// <summary>
        /// Filled from calculator.DataByDepth for each successful combination at the last depth of
        /// a run.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, ProfileData> _ProfileAtFinalDepth { get; private set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<IntervalDrillingMap, ProfileData> ProfileAtFinalDepth
        {
            get
            {
                _ProfileAtFinalDepth.LoadData();

                return _ProfileAtFinalDepth;
            }
        }
        #endregion

        #region Methods

        [DisplayNameRes(typeof(Properties.Resources), "Restrictions")]
        public Restrictions ResultsRestrictions
        {
            get
            {
                return resultsRestrictions;
            }

            // Copies the given values into the existing object through ReadFrom, so any holder of
            // the old reference sees the new values.
            set
            {
                resultsRestrictions.ReadFrom(value, null, null);
            }
        }

        /// <summary>
        /// Seeds a new map with four input rows (mud weight, ROP, flow rate, RPM), whose values
        /// GetValues later requires, and three tripping speeds: RIH, POOH and casing run.
        /// CasingRun_OE is not among the rows added, so CasingRunning_OE finds nothing on a fresh
        /// map.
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

            // The rig's standpipe limit is copied only when both the owner and its rig exist;
            // otherwise the restriction keeps its default.
            if (Owner != null && Owner.Rig != null)
            {
                resultsRestrictions._MaxStandPipePressure = Owner.Rig._MaxStandPipePressure;
            }

            resultsRestrictions._MaxCuttingsVolume = 3;
        }

        public override string Recommendations
        {
            // This optimization gives no text recommendations; the getter always returns an empty
            // string.
            get { return string.Empty; }
        }

        /// <summary>
        /// Starts the calculator at the interval top, or at 0 with no interval, and adds the
        /// OptDrilling operation that CalculatorInitialized later fetches as the first operation.
        /// </summary>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {

            aCalculator._InitialDepth = Interval != null ? Interval._TopMD : 0;

            aCalculator.UseStaticCuttingsConcentration = true;

            aCalculator._AccumulateErrors = false;

            aCalculator.Operations.Add<SimulatorModel.OptDrilling>();
        }

        /// <summary>
        /// Configures the OptDrilling operation added during initialization. With an interval from
        /// 1000 to 1500 the drilling progress is 500. It then replaces the calculator's initial
        /// fluids with a copy of the first fluid in hole.
        /// </summary>
        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            // The cast result is used without a null check, so this relies on the first operation
            // being the OptDrilling added in InternalCalculatorInitialization.
            OptDrilling ops = aCalculator.Operations.FirstOrDefault() as OptDrilling;

            if (Interval != null)
            {
                ops._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            }
            // Uses the calculator's corrected start depth rather than the raw interval top.
            ops._Depth = aCalculator._CorrectedInitialDepth;
            ops._Mode = DrillingMode.Rotary;
            ops._DifferentialPressure = _DifferentialPressure;
            ops._BackPressure = _BackPressure;

            // Cleared first so repeated initialization never stacks fluids; at most one fluid is
            // added back below.
            aCalculator.InitialFluids.DeleteAll();

            // With no fluid in hole, or a first entry without a Fluid, InitialFluids stays empty,
            // and the mud weight loops in AddDrilling and Build then have no first fluid to set.
            if (FluidsInHole.FirstOrDefault() != null)
            {
                FluidInHole firstFluid = FluidsInHole.FirstOrDefault();

                if (firstFluid.Fluid != null)
                {
                    if ((firstFluid == FluidsInHole.FirstOrDefault() || firstFluid._Volume > 0))
                    {
                        SPFluidInHole spFluid = aCalculator.InitialFluids.Add(true);
                        // A fresh instance of the same runtime fluid type is created and filled by
                        // ReadFrom, and that new object is what the calculator's fluid holds.
                        FluidProperties fluid = Activator.CreateInstance(firstFluid.Fluid.GetType()) as FluidProperties;
                        // Both reads share one ReadContext, which is disposed once they finish.
                        using (ReadContext context = new ReadContext(firstFluid, Context))
                        {
                            spFluid.ReadFrom(firstFluid, context);
                            fluid.ReadFrom(firstFluid.Fluid, context);
                        }
                        spFluid.Fluid = fluid;
                    }
                }
            }           
        }

        /// <summary>
        /// Returns the set values of the first input row for the given parameter, in the order
        /// Value1 to Value4 with empty slots skipped. Values 10, null, 12, null give {10, 12}. A
        /// missing row or four empty slots throw ApplicationException with the parameter name. The
        /// result is a lazy query, so each enumeration reads the row's current values.
        /// </summary>
        private IEnumerable<double> GetValues(VPType parameter)
        {
            IEnumerable<double> variants = null;

            var nonMud = InputMatrix.FirstOrDefault(t => t.Parameter == parameter);

            if (nonMud != null)
            {
                variants = (from t in new double?[] { nonMud._Value1, nonMud._Value2, nonMud._Value3, nonMud._Value4 }
                           where t.HasValue
                           select t.Value);
            }

            if (variants == null || variants.Count() == 0)
            {
                throw new ApplicationException(String.Format(Properties.Resources.NotSetValuesForParameter_f1, parameter.GetName()));
            }

            return variants;
        }

        /// <summary>
        /// Recomputes only the tripping and hole-depth data: both collections are cleared and
        /// opened for update, one row per bit depth is written from surface to the interval bottom,
        /// and each tripping handler writes alongside.
        /// </summary>
        public void AddTripping(Action<int> aProgress, Func<bool> aCancel)
        {
            TrippingDataVsBitDepth.DeleteAll();
            TrippingDataVsBitDepth.BeginUpdate();
            DataVsHoleDepth.DeleteAll();
            DataVsHoleDepth.BeginUpdate();
            
            try
            {
                // Reset so InitializeSimulationProcess builds a new calculator for this run.
                calculator = null;

                InitializeSimulationProcess(ref calculator);

                trippingHandlers.Clear();
                // Run-in and pull-out of the drill string always get handlers, RIH going from 0
                // down to the bottom and POOH from the bottom up to 0. Closed-end and open-end
                // casing runs are added only when a casing is set.
                trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.DS_RIH, null, ColumnEndType.CloseEnd));
                trippingHandlers.Add(new TrippingHandler(this, Interval._BottomMD, 0, t => t.DS_POOH, null, ColumnEndType.CloseEnd));
                if (Casing != null)
                {
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_CE, Casing, ColumnEndType.CloseEnd));
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_OE, Casing, ColumnEndType.OpenEnd));
                }

                calculator.BeginCalculations();

                calculator.Errors.Clear();

                // Depths start at 0 and grow by step, with the last one clamped to the bottom.
                // With step 100 and bottom 250 the list is 0, 100, 200, 250.
                double step = IterationRange.GetStepSize(0, Interval.BottomMD, 30);

                var depths = new List<double>();
                depths.Add(0);
                do
                {
                    depths.Add((Math.Min((depths.LastOrDefault() + step), Interval.BottomMD)));
                } while (depths.LastOrDefault() < Interval.BottomMD);

                // The mud weight values are not used by this loop, but GetValues still throws when
                // none are set, so a map with no mud weights stops here.
                var keyValues = GetValues(VPType.MudWeight);

                int i = 0;

                foreach (var d in depths)
                {
                    // Checked once per depth; rows written before cancelling are kept and the
                    // finally block still closes the updates.
                    if (aCancel != null && aCancel())
                    {
                        break;
                    }
                    DataAtHoleDepth hd = DataVsHoleDepth.Add(true);
                    // The grid value is converted to source units before it is stored as MD, and
                    // TVD and both pressure profiles are then evaluated at that TVD.
                    hd._MD = UnitSystem.ToSource(d, SimulatorContext.DomainIds.DepthAndLength);
                    hd._TVD = Interval.Wellbore.GetTVD(hd._MD);
                    hd._PoreEqDensity = Owner.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, (double)hd._TVD, true);
                    hd._FractureEqDensity = Owner.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, (double)hd._TVD, true);
                    // Every handler writes at every depth, so each tripping case gets one entry
                    // per grid depth.
                    trippingHandlers.ForEach(t => t.Write());

                    if (aProgress != null)
                    {
                        // Reported before i is incremented, so with 4 depths the values are 0, 25,
                        // 50 and 75; 100 is never reported here.
                        aProgress(i * 100 / depths.Count);
                    }
                    i++;
                }

                // Errors from the handlers' own processes are merged into the calculator, skipping
                // any whose _Code is already present, so each code appears once.
                foreach (var handler in trippingHandlers)
                {
                    foreach (var error in handler.sP.Errors)
                    {
                        if (!calculator.Errors.Any(t => t._Code == error._Code))
                        {
                            using (ReadContext context = new ReadContext(this, Context))
                            {
                                calculator.Errors.Add(true).ReadFrom(error, context, null);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on completion, on cancel and on exceptions, so every collection opened with
                // BeginUpdate is closed and the calculation ends.
                TrippingDataVsBitDepth.EndUpdate();
                DataVsHoleDepth.EndUpdate();
                Calculator.EndCalculations();
            }
        }

        /// <summary>
        /// Recomputes only the parameter sweep. Results and ProfileAtFinalDepth are cleared, while
        /// DataVsHoleDepth and TrippingDataVsBitDepth are opened for update but keep their existing
        /// rows.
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

                OptDrilling ops = Calculator.CurrentActivity as OptDrilling;

                VPType mwoption = VPType.MudWeight;
                VPType rateOption = VPType.ROP;
                VPType flowOption = VPType.FlowRate;
                VPType rpmOption = VPType.RPM;

                // All four parameters must have at least one value, or GetValues throws before any
                // result is written.
                IEnumerable<double> mudWeights = GetValues(mwoption);
                IEnumerable<double> rops = GetValues(rateOption);
                IEnumerable<double> flowrates = GetValues(flowOption);
                IEnumerable<double> rpms = GetValues(rpmOption);

                // Depths here start at the interval top rather than at surface.
                double step = IterationRange.GetStepSize(Interval.TopMD, Interval.BottomMD, 20);

                List<double> depths = new List<double>();
                depths.Add(Interval.TopMD);

                // The grid snaps to multiples of step above TopMD. With step 100 and TopMD 1250,
                // offset is 12.5, so next is 1300, and 1300 is added because 0.5 < 0.8. With TopMD
                // 1290, the fraction 0.9 is not below 0.8, so 1300 is skipped and the next point
                // is 1400. This keeps a grid point from landing within a fifth of a step of the
                // top; a top on a multiple of step is not added twice.
                double offset = Interval.TopMD / step;
                double next = step * Math.Ceiling(offset);
                if (next > Interval.TopMD && offset - Math.Truncate(offset) < 0.8)
                {
                    depths.Add(Math.Min(next, Interval.BottomMD));
                }
                // Steps on to the bottom with the last value clamped; with top 1250, bottom 1480
                // and step 100 the list becomes 1250, 1300, 1400, 1480.
                while (next < Interval.BottomMD)
                {
                    next = Math.Min(next + step, Interval.BottomMD);
                    depths.Add(next);
                }

                int count = depths.Count;
                int i = 0;

                foreach (var d in depths)
                {
                    if (aCancel != null && aCancel())
                    {
                        break;
                    }
                    ops._Depth = UnitSystem.ToSource(d, SimulatorContext.DomainIds.DepthAndLength);

                    foreach (double mudWeight in mudWeights)
                    {
                        // Each mud weight is written onto the first initial fluid that
                        // CalculatorInitialized put in place.
                        calculator.InitialFluids.FirstOrDefault().Fluid._MudWeight = mudWeight;

                        if (ops.Depth >= Interval.TopMD)
                        {
                            // Every combination is calculated, so 2 mud weights, 3 ROPs, 1 flow
                            // rate and 2 RPMs give 12 results per depth.
                            foreach (double rop in rops)
                            {
                                ops._ROP = rop;

                                foreach (double flow in flowrates)
                                {
                                    ops._FlowRate = flow;

                                    foreach (double rpm in rpms)
                                    {
                                        // This break leaves only the RPM loop. While aCancel keeps
                                        // returning true, each outer loop re-enters and breaks at
                                        // once, and the depth loop then exits at its own check.
                                        if (aCancel != null && aCancel())
                                        {
                                            break;
                                        }
                                        ops._RPM = rpm;

                                        // A combination counts as successful only if both
                                        // Recalculate() and the following Recalculate(false)
                                        // return true; when the first fails, the second is
                                        // skipped.
                                        bool res = Calculator.Recalculate();
                                        if (res)
                                        {
                                            res = Calculator.Recalculate(false);
                                        }

                                        var result = Results.AddChild(res ? typeof(SuccessfulCalc) : typeof(FailedCalc), true) as CustomResult;

                                        // The result reads the calculator's state right after this
                                        // combination's calculation, so results follow the loop
                                        // order: depth, mud weight, ROP, flow rate, RPM.
                                        result.ReadData(calculator);

                                        // At the last depth every successful combination appends
                                        // its own full depth profile, so ProfileAtFinalDepth can
                                        // hold several profiles one after another.
                                        if (d == depths.LastOrDefault() && result is SuccessfulCalc)
                                        {
                                            foreach (var dd in calculator.DataByDepth)
                                            {
                                                var item = ProfileAtFinalDepth.Add(true);
                                                item.ReadData(dd);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (aProgress != null)
                    {
                        // Progress steps once per depth, integer-divided, so with 5 depths it
                        // reports 0, 20, 40, 60 and 80.
                        aProgress(i * 100 / count);
                    }

                    i++;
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
        /// Runs tripping and drilling together: it clears and opens all four output collections,
        /// writes hole-depth and tripping rows at each bit depth from surface, and runs the full
        /// parameter sweep at depths at or below the interval top.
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
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_CE, Casing, ColumnEndType.CloseEnd));
                    trippingHandlers.Add(new TrippingHandler(this, 0, Interval._BottomMD, t => t.Casing_Running_OE, Casing, ColumnEndType.OpenEnd));
                }

                calculator.BeginCalculations();

                OptDrilling ops = Calculator.CurrentActivity as OptDrilling;

                VPType mwoption = VPType.MudWeight;
                VPType rateOption = VPType.ROP;
                VPType flowOption = VPType.FlowRate;
                VPType rpmOption = VPType.RPM;

                IEnumerable<double> mudWeights = GetValues(mwoption);
                IEnumerable<double> rops = GetValues(rateOption);
                IEnumerable<double> flowrates = GetValues(flowOption);
                IEnumerable<double> rpms = GetValues(rpmOption);

                // The same step is used above the top and within the interval.
                double step = IterationRange.GetStepSize(0, Interval.BottomMD, 30);

                List<double> bitDepths = new List<double>();
                bitDepths.Add(0);
                // Surface-to-top depths stop before reaching the top, and the top itself is then
                // added. With step 100, top 250 and bottom 480 this gives 0, 100, 200, 250, and
                // the snapping below adds 300, 400 and 480.
                while (bitDepths.LastOrDefault() + step < Interval.TopMD)
                {
                    bitDepths.Add(bitDepths.LastOrDefault() + step);
                }
                bitDepths.Add(Interval.TopMD);

                double offset = Interval.TopMD / step;
                double next = step * Math.Ceiling(offset);
                if (next > Interval.TopMD && offset - Math.Truncate(offset) < 0.8)
                {
                    bitDepths.Add(Math.Min(next, Interval.BottomMD));
                }
                while (next < Interval.BottomMD)
                {
                    next = Math.Min(next + step, Interval.BottomMD);
                    bitDepths.Add(next);
                }

                int count = bitDepths.Count;
                int i = 0;

                foreach (var d in bitDepths)
                {
                    if (aCancel != null && aCancel())
                    {
                        break;
                    }
                    // Unlike AddTripping, the stored MD is taken from the converted operation
                    // depth, so hole-depth rows and calculations use the same value.
                    ops._Depth = UnitSystem.ToSource(d, SimulatorContext.DomainIds.DepthAndLength);

                    DataAtHoleDepth hd = DataVsHoleDepth.Add(true);
                    hd._MD = ops._Depth;
                    hd._TVD = Interval.Wellbore.GetTVD(hd._MD);
                    hd._PoreEqDensity = Owner.PorePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, (double)hd._TVD, true);
                    hd._FractureEqDensity = Owner.FracturePressureProfile.GetIntermediate(t => t._TVD, t => t._EqDensity, (double)hd._TVD, true);
                    // Tripping handlers write at every bit depth, including those above the
                    // interval.
                    trippingHandlers.ForEach(t => t.Write());

                    foreach (double mudWeight in mudWeights)
                    {
                        calculator.InitialFluids.FirstOrDefault().Fluid._MudWeight = mudWeight;

                        // Depths shallower than the top produce only the hole-depth and tripping
                        // rows and no drilling results.
                        if (ops.Depth >= Interval.TopMD)
                        {
                            foreach (double rop in rops)
                            {
                                ops._ROP = rop;

                                foreach (double flow in flowrates)
                                {
                                    ops._FlowRate = flow;

                                    foreach (double rpm in rpms)
                                    {
                                        if (aCancel != null && aCancel())
                                        {
                                            break;
                                        }
                                        ops._RPM = rpm;

                                        bool res = Calculator.Recalculate();
                                        if (res)
                                        {
                                            res = Calculator.Recalculate(false);
                                        }

                                        // Failed combinations are still recorded, as FailedCalc,
                                        // so Results keeps one entry for every combination tried.
                                        var result = Results.AddChild(res ? typeof(SuccessfulCalc) : typeof(FailedCalc), true) as CustomResult;

                                        result.ReadData(calculator);

                                        if (d == bitDepths.LastOrDefault() && result is SuccessfulCalc)
                                        {
                                            foreach (var dd in calculator.DataByDepth)
                                            {
                                                var item = ProfileAtFinalDepth.Add(true);
                                                item.ReadData(dd);
                                            }
                                        }

                                        if (aProgress != null)
                                        {
                                            // Reported after each combination using the same i for
                                            // one depth; depths above the top report nothing.
                                            aProgress(i * 100 / count);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // i counts depths, including those above the top, so progress is the share of
                    // bit depths passed.
                    i++;
                }
            }
            finally
            {
                // Closes all four collections and ends the calculation even after a cancel or an
                // exception.
                Results.EndUpdate();
                DataVsHoleDepth.EndUpdate();
                TrippingDataVsBitDepth.EndUpdate();
                ProfileAtFinalDepth.EndUpdate();
                Calculator.EndCalculations();
            }
        }
        #endregion

        #region Trippings

        #region MaximumSpeed
        [System.ComponentModel.BrowsableAttribute(false)]
        public double _MaximumVelocity { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaximumSpeed")]
        public double MaximumVelocity
        {
            get
            {
                // Unlike the pressure properties, this passes the stored value itself rather than
                // a lambda; it converts with the Velocity domain.
                return GetMeasured(_MaximumVelocity, SimulatorContext.DomainIds.Velocity);
            }

            set
            {
                SetMeasured(MaximumVelocity, value, v => _MaximumVelocity = v, SimulatorContext.DomainIds.Velocity);
            }
        }
        #endregion

        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public IDMCasingLink CasingLink { get; set; }
        [System.ComponentModel.BrowsableAttribute(false)]
        public long? _CasingId
        {
            get { return CasingLink.Id; }
            set { CasingLink.Id = value; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public DrillString _Casing
        {
            get { return CasingLink.Entity; }
            // Assigning through this mapped property calls OnContextLoad, while the public Casing
            // setter assigns CasingLink.Entity through SetValue.
            set { CasingLink.OnContextLoad(value); }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Casing")]
        public DrillString Casing
        {
            get
            {
                return _Casing;
            }
            set
            {
                // SetValue receives the current casing, the new one and an action that stores it
                // on the link.
                SetValue(_Casing, value, v => CasingLink.Entity = v);
            }
        }

        /// <summary>
        /// Seeded by FillNew with RIH, POOH and CasingRun entries; the typed getters below search
        /// it.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public EFList<IntervalDrillingMap, TrippingSpeed> _TrippingSpeeds { get; private set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<IntervalDrillingMap, TrippingSpeed> TrippingSpeeds
        {
            get
            {
                _TrippingSpeeds.LoadData();

                return _TrippingSpeeds;
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public VariableParameter MudWeight
        {
            // The first input row for mud weight, or null if none exists.
            get { return InputMatrix.FirstOrDefault(t => t.Parameter == VPType.MudWeight); }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TrippingSpeed RIH
        {
            // Each of these getters returns the first tripping speed of its type, or null when no
            // row of that type exists.
            get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.RIH); }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TrippingSpeed POOH
        {
            get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.POOH); }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TrippingSpeed CasingRunning
        {
            get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.CasingRun); }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TrippingSpeed CasingRunning_OE
        {
            get { return TrippingSpeeds.FirstOrDefault(t => t._TypeOfTrip == TypeOfTripping.CasingRun_OE); }
        }

        #endregion
    }
}
