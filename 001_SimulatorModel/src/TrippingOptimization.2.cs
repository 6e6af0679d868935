/*
 * Plans how fast a drill string can be tripped over a bit-depth range, using the simulator to keep
 * the equivalent circulating density within pore, fracture and open-hole limits. BuildSet steps
 * through the range and, at each depth, searches with CheckSpeed (and with CheckFlowRate when
 * lowering with a flow rate) for the highest acceptable speed, storing one SpeedAtDepth row per
 * depth before it runs BuildDurationAnalisys. BuildModes then groups that profile into stages in
 * Modes and refreshes each row's ECD through AddModeData. The methods share the calculator and the
 * OptTripping operation that initialization puts first in its Operations list, so BuildSet has to
 * run before BuildModes. EstimatedDuration and GetConnectionTime turn the stages and the rig stand
 * length into a total time.
 */
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "TrippingModes")]
    [DescriptionRes(typeof(Properties.Resources), "TrippingModesDesc")]
    [Table("OD_Tripping")]
    public class TrippingOptimization : CustomOptimization, IDepthInterval
    {
        /// <summary>
        /// The range of bit depths to iterate over; domainId 1000 is also the domain BuildSet
        /// passes to GetCurrentOUMSymbol when it formats a depth in an error message.
        /// </summary>
        private IterationRange bitDepth = new IterationRange() { domainId = 1000 };

        /// <summary>
        /// constructor
        /// </summary>
        public TrippingOptimization()
        {
            // Each child list gets this object, the static expression for its backing collection
            // and a setter that points every added item's Owner back here; static fields are
            // initialized before any constructor runs, so the expressions already exist.
            _DataByDepth = new EFList<TrippingOptimization, SpeedAtDepth>(this, dbProperty, (t, v) => t.Owner = v);
            _Modes = new EFList<TrippingOptimization, OptSpeedMode>(this, modesProperty, (t, v) => t.Owner = v);
            _Durations = new EFList<TrippingOptimization, TOOperationDuration>(this, durationsProperty, (t, v) => t.Owner = v);

            // The range is owned by this object, and any change to it re-raises Direction and
            // rebuilds the calculator through InitialDataChanged.
            bitDepth._Owner = this;
            bitDepth.PropertyChanged += new PropertyChangedEventHandler(BitDepth_PropertyChanged);
        }

        /// <summary>
        /// Direction is computed from BitDepth, so a change to either end of the range changes it.
        /// </summary>
        private void BitDepth_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged("Direction");
            InitialDataChanged();
        }

        /// <summary>
        /// The start position is the smaller of BitDepth._From and the bottom hole depth, so a From
        /// deeper than the hole starts at the bottom; ECDController errors are ignored, and the
        /// added OptTripping is the operation that later methods read back as the first one.
        /// </summary>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator._InitialBitPosition = System.Math.Min(BitDepth._From, _BottomHoleMD);
            aCalculator.IgnoredErrors.Add(new ECDController(null).Code);

            var lTripping = aCalculator.Operations.Add<OptTripping>();
            lTripping._Progress = 0;
            lTripping._Mode = TrippingMode.ConstantSpeed;
        }

        /// <summary>
        /// Copies the depth range onto the tripping operation once the calculator exists; the
        /// running speed starts at a tiny nonzero value of 1E-6 rather than zero before the first
        /// recalculation.
        /// </summary>
        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            base.CalculatorInitialized(ref aCalculator);
            var lTripping = aCalculator.Operations.FirstOrDefault() as OptTripping;
            lTripping.internalFromDepth = BitDepth._From;
            lTripping._ToDepth = BitDepth._To;

            lTripping._RunningSpeed = 1E-6;
            lTripping._ColumnEnd = ColumnEnd;
            Calculator.Recalculate(false);

            if (Calculator.WellConstruction == null)
                calculator._WellConstruction.ChildExist = true;
        }

        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        [ValidateObject]
        public IterationRange BitDepth
        {
            get { return bitDepth; }
            // Values are copied into the existing instance instead of replacing it, so the owner
            // link and the PropertyChanged subscription set in the constructor stay attached.
            private set { bitDepth.ReadFrom(value, null, null); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Direction")]
        public TrippingDirection Direction
        {
            // Deeper To means running in: From 0 and To 2000 gives Lowering, From 2000 and To 500
            // gives Pulling, and equal ends give Unidentified.
            get { return BitDepth._From < BitDepth._To ? TrippingDirection.Lowering :
                BitDepth._From > BitDepth._To ? TrippingDirection.Pulling:TrippingDirection.Unidentified; }
        }

        #region Maximum velocity
        [Browsable(false)]
        public double _MaximumVelocity { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaximumSpeed")]
        public double MaximumVelocity
        {
            // _MaximumVelocity holds the stored value; the getter and setter convert through the
            // same domain id, so a value that is written and then read comes back in the same
            // units.
            get { return GetMeasured(_MaximumVelocity, 19000); }
            set { SetMeasured(MaximumVelocity, value, v => _MaximumVelocity = v, 19000); }
        }
        #endregion

        #region Number of modes
        [Browsable(false)]
        public int _NumberOfModes { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "NumberOfPhases")]
        public int NumberOfModes
        {
            get { return _NumberOfModes; }
            set
            {
                // Only an upper bound is applied here: 8 becomes 5, while zero or negative values
                // pass through, and BuildModes reports such counts when FindMaxSquare throws
                // ArgumentOutOfRangeException.
                value = Math.Min(5, value);
                SetValue(NumberOfModes, value, (v) => _NumberOfModes = v);
            }
        }
        #endregion    

        [Browsable(false)]
        public EFList<TrippingOptimization, OptSpeedMode> _Modes { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StagesOperation")]
        public EFList<TrippingOptimization, OptSpeedMode> Modes
        {
            // The list is loaded on first access; the underscore property gives the mapped
            // collection without loading it.
            get { _Modes.LoadData(); return _Modes; }
        }

        [Browsable(false)]
        public EFList<TrippingOptimization, SpeedAtDepth> _DataByDepth { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DataByDepth")]
        public EFList<TrippingOptimization, SpeedAtDepth> DataByDepth
        {
            // Same lazy load as Modes: rows are read before the list is returned.
            get { _DataByDepth.LoadData(); return _DataByDepth; }
        }

        double IDepthInterval._Top
        {
            // Top and bottom do not depend on direction: From 2000 and To 500 give top 500 and
            // bottom 2000.
            get { return Math.Min(BitDepth._From, BitDepth._To); }
        }

        double IDepthInterval._Bottom
        {
            get { return Math.Max(BitDepth._From, BitDepth._To); }
        }

        /// <summary>
        /// CheckFlowrate() checks if the given flowrate is valid considering the current circulation
        /// conditions
        /// </summary>
        /// <param name="aFlowRate">The flowrate to check</param>
        public int CheckFlowRate(ref double aFlowRate, ref int aCode)
        {
            // Flow rate should not be bigger than the maximum flow rate
            if (_FlowRate > 0)
                aFlowRate = Math.Min(aFlowRate, _FlowRate * 1.1);

            (Calculator.Operations[0] as Tripping)._FlowRate = aFlowRate;
            // The candidate rate is first capped at 110% of _FlowRate when that is positive (for
            // example 3 becomes 2.2 when _FlowRate is 2), then written to the first operation so
            // this recalculation yields densities for that rate.
            Calculator.Recalculate(false);

            // Check pore pressure
            if (Calculator.DensitiesAtBottom._ECD < Calculator.DensitiesAtBottom._PoreEqDensity)
            {
                // ECD below the pore-pressure equivalent at the bottom gives code 5, at the shoe
                // code 4, and ECD at or below _OWMin in any open-hole row gives code 6.
                aCode = 5;
                // Convert.ToInt32 of the comparison returns 1 when the failing rate is still below
                // the configured flow rate and 0 otherwise.
                return Convert.ToInt32(aFlowRate < _FlowRate) ;
            }

            // Check pore pressure at shoe
            if (Calculator.DensitiesAtShoe._ECD < Calculator.DensitiesAtShoe._PoreEqDensity)
            {
                aCode = 4;
                return Convert.ToInt32(aFlowRate < _FlowRate);
            }

            if (Calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.Hole && t.InsideAnnulas._ECD <= t._OWMin))
            {
                aCode = 6;
                return Convert.ToInt32(aFlowRate < _FlowRate);
            }

            // A rate that passes every check and equals _FlowRate gives code 7 and 0; any other
            // passing rate returns -1 and leaves aCode unchanged.
            if (aFlowRate == _FlowRate)
            {
                aCode = 7;
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Uses this object's calculator and its stored maximum velocity as the cap.
        /// </summary>
        public int CheckSpeed(ref double aSpeed, ref int aCode)
        {
            return CheckSpeed(ref aSpeed, ref aCode, Calculator, _MaximumVelocity);
        }

        /// <summary>
        /// Returns -1 when a density limit is broken, 0 with code 7 when the speed reached the cap,
        /// and 1 for an acceptable speed below the cap, in which case aCode is left as it was. A
        /// maxVelocity of zero or less removes the cap.
        /// </summary>
        public static int CheckSpeed(ref double aSpeed, ref int aCode, SimulationProcess calculator, double maxVelocity)
        {
            // Speed should not be bigger than the maximum velocity
            if (maxVelocity > 0)
                aSpeed = Math.Min(aSpeed, maxVelocity);
            (calculator.Operations[0] as Tripping)._RunningSpeed = aSpeed;
            calculator.Recalculate(false);

            // The checks depend on the direction of the calculator's current activity: running in
            // is limited by fracture pressure and _OWMax, pulling by pore pressure and _OWMin.
            if ((calculator.CurrentActivity as Tripping).Direction == TrippingDirection.Lowering)
            {
                // Check fracure pressure
                if (calculator.DensitiesAtBottom._ECD > calculator.DensitiesAtBottom._FractureEqDensity)
                {
                    // Codes 5, 4 and 6 mean bottom, shoe and open-hole annulus respectively,
                    // matching the codes CheckFlowRate uses for the same places.
                    aCode = 5;
                    return -1;
                }

                // Check fracture pressure at shoe
                if (calculator.DensitiesAtShoe._ECD > calculator.DensitiesAtShoe._FractureEqDensity)
                {
                    aCode = 4;
                    return -1;
                }

                #region Error check
                if (calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.Hole && t.InsideAnnulas._ECD >= t._OWMax))
                {
                    aCode = 6;
                    return -1;
                }
                #endregion

                // The exact comparison holds after capping: with a cap of 30, a requested 45
                // becomes 30 and returns 0 with code 7.
                if (aSpeed == maxVelocity)
                {
                    aCode = 7;
                    return 0;
                }
                else
                    return 1;
            }
            else
            {
                // Check pore pressure
                if (calculator.DensitiesAtBottom._ECD < calculator.DensitiesAtBottom._PoreEqDensity)
                {
                    // When pulling, the test is ECD below the pore-pressure equivalent rather than
                    // above the fracture equivalent.
                    aCode = 5;
                    return -1;
                }

                // Check pore pressure
                if (calculator.DensitiesAtShoe._ECD < calculator.DensitiesAtShoe._PoreEqDensity)
                {
                    aCode = 4;
                    return -1;
                }

                #region Error check
                if (calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.Hole && t.InsideAnnulas._ECD <= t._OWMin))
                {
                    aCode = 6;
                    return -1;
                }
                #endregion

                if (aSpeed == maxVelocity)
                {
                    aCode = 7;
                    return 0;
                }
                else
                    return 1;
            }
        }

        /// <summary>
        /// Simulates one profile depth with the stage that covers it; both stage ends are
        /// inclusive, so a depth on a shared boundary takes the first matching stage in list order.
        /// If no stage covers the depth, the row is left unchanged.
        /// </summary>
        private void AddModeData(SpeedAtDepth aTarget)
        {
            var lTripping = Calculator.ActiveOperation as OptTripping;
            var lModes = Modes.FirstOrDefault(t => t._Top <= aTarget._Depth && t._Bottom >= aTarget._Depth);
            if (lModes != null)
            {
                // A bit position of exactly zero is replaced by 1 through the BitPosition property
                // before the recalculation.
                lTripping._BitPosition = aTarget._Depth;
                if (lTripping._BitPosition == 0)
                    lTripping.BitPosition = 1;

                lTripping._RunningSpeed = lModes._Velocity;
                // The stage flow rate is applied only when lowering; when pulling, the operation
                // keeps whatever flow rate it already had.
                if (Direction == TrippingDirection.Lowering)
                    lTripping._FlowRate = lModes._FlowRate;
                Calculator.Recalculate(true);

                // The speed is read back from the operation after recalculation, so the row stores
                // the value the simulation actually used rather than the stage velocity.
                aTarget._ModeRunningSpeed = lTripping._RunningSpeed;
                aTarget._ECDAtBottom = Calculator.DensitiesAtBottom._ECD;
                aTarget._ECDAtShoe = Calculator.DensitiesAtShoe._ECD;
            }
        }

        /// <summary>
        /// Generate the stuff that goes on the velocity profile
        /// </summary>
        public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
        {
            // Clears the cached calculator field; InitialDataChanged does nothing while it is
            // null, and the work below goes through Calculator.
            calculator = null;

            #region Check for errors
            // Both the speed cap and a positive depth step are required before any simulation
            // runs.
            if (_MaximumVelocity <= 0)
                throw new ApplicationException(Properties.Resources.MaximumAvailableVelocityMustBeSpecified);

            if (BitDepth._Step <= 0)
                throw new ApplicationException(Properties.Resources.StepByDepthMustBeGreaterThanZero);

            // When an interval is set, the bottom hole depth and both range ends are limited to
            // its bottom depth, and listeners are told about both changes.
            if (Interval != null)
            {
                _BottomHoleMD = Math.Min(_BottomHoleMD, Interval._BottomMD);
                BitDepth._From = Math.Min(_BottomHoleMD, BitDepth._From);
                BitDepth._To = Math.Min(_BottomHoleMD, BitDepth._To);

                _PropertyChanged("BottomHoleMD");
                BitDepth._PropertyChanged(string.Empty);
            }

            // The range has to split into between 10 and 250 steps, compared by absolute value, or
            // the build is refused.
            int lIterationCount = BitDepth.IterationsCount();
            if (Math.Abs(lIterationCount) < 10)
                throw new ApplicationException(Properties.Resources.ValueOfStepMustSplitIntervalMoreThan10);

            if (Math.Abs(lIterationCount) > 250)
                throw new ApplicationException(Properties.Resources.ValueOfStepMustSplitIntervalLessThan250);
            #endregion

            // Paired with EndCalculations in the finally block, so the calculator leaves
            // calculation mode even when an error is thrown.
            Calculator.BeginCalculations();
            InitializeSimulationProcess(ref calculator);

            #region Buld set of maximum how quickly the string can be lower from one depth to another
            // Batches list notifications until EndUpdate in the finally block.
            DataByDepth.BeginUpdate();
            // The OptTripping added during initialization; every depth below is simulated by
            // moving this one operation.
            var lTripping = Calculator.Operations[0] as OptTripping;
            try
            {
                // Both the stored profile and the calculator's per-depth results are cleared, so
                // each build starts empty.
                DataByDepth.DeleteAll();
                Calculator.DataByDepth.Clear();
                
                // lSpeed carries the previous depth's result forward as the start of the next
                // search, while lFlowRate stays at the configured maximum.
                double lSpeed = _MaximumVelocity;
                double lFlowRate = _FlowRate;
                for (int i = 0; i < lIterationCount; i++)
                {
                    // Cancelling only leaves the loop; the duration analysis and the finally block
                    // still run on the rows built so far.
                    if (aCancel())
                        break;

                    double lCurrentDepth = BitDepth.GetIterationValue(i);
                    // A step at or below the hole depth is clamped to it, and that row is the last
                    // one processed.
                    bool lExitFromCycle = lCurrentDepth >= calculator.WellConstruction._HoleDepth;
                    lCurrentDepth = Math.Min(lCurrentDepth, calculator.WellConstruction._HoleDepth);

                    // The row keeps the true depth, even when it is zero, and is placed in depth
                    // order.
                    var lData = DataByDepth.Add(true);
                    lData._Depth = lCurrentDepth;
                    DataByDepth.UpdatePosition(lData, true);

                    // A zero depth is simulated at the next step's depth instead, with 1 as a
                    // further fallback if the position is still zero.
                    if (lCurrentDepth == 0.0)
                        lCurrentDepth = BitDepth.GetIterationValue(i + 1);
                    // The speed search is done without circulation first.
                    lTripping._FlowRate = 0;
                    lTripping._BitPosition = lCurrentDepth;
                    if (lTripping._BitPosition == 0)
                        lTripping.BitPosition = 1;

                    // GetMaximumAllowable starts from half the previous speed, tests candidates
                    // with CheckSpeed and gets lSpeed/1000 as its third argument; the key of the
                    // result is stored as the row's MaxCriterion and the value as its speed.
                    var lMaxSpeed = GetMaximumAllowable(lSpeed / 2, CheckSpeed, lSpeed / 1000);
                    if (lMaxSpeed.Value < _MaximumVelocity)
                    {
                        // The circulating option is only considered when the no-flow speed falls
                        // short of the cap, a flow rate is configured, and the string is being
                        // lowered.
                        if (_FlowRate > 0 && lTripping.Direction == TrippingDirection.Lowering)
                        {
                            // Get max speed for lower
                            KeyValuePair<int, double> lMaxForLower = new KeyValuePair<int, double>(7, _MaximumVelocity);
                            // The flow-rate search is run at full speed.
                            lTripping._RunningSpeed = _MaximumVelocity;

                            // Get max possible flowrate for tripping
                            var lFR = GetMinmumRequired(lFlowRate / 2, CheckFlowRate, lFlowRate / 10000);
                            double lFlowRateTripping = lFR.Value;
                            // If the required rate exceeds the configured maximum, the flow is
                            // fixed at that maximum and the speed is searched again with it.
                            if (lFlowRateTripping > _FlowRate)
                            {
                                lTripping._FlowRate = _FlowRate;
                                lMaxForLower = GetMaximumAllowable(lSpeed / 2, CheckSpeed, lSpeed / 1000);
                                lFlowRateTripping = _FlowRate;
                            }

                            // Choose a set of parametres for maximum quickly division of the whole interval
                            if (
                                ( Owner.Rig._StandLength / lMaxSpeed.Value ) > ( Owner.Rig._StandLength / lMaxForLower.Value + _AdditionalTimeForCirculation.TotalMinutes )
                            )
                            {
                                // Chosen when the time per stand without flow is longer than the
                                // time with flow plus the extra circulation time: with a 28 stand,
                                // a no-flow speed of 7 gives 4, and a speed of 28 with 2 extra
                                // minutes gives 3, so circulating wins.
                                lData._RunningSpeed = lMaxForLower.Value;
                                lData._FlowRate = lFlowRateTripping;
                                lData._MaxSpeedCriterion = (MaxCriterion)lMaxForLower.Key;
                            }
                            else
                            {
                                // Without circulation the row's flow rate is left unset.
                                lData._RunningSpeed = lMaxSpeed.Value;
                                lData._MaxSpeedCriterion = (MaxCriterion)lMaxSpeed.Key;
                            }
                        }
                        else
                        {
                            lData._RunningSpeed = lMaxSpeed.Value;
                            lData._MaxSpeedCriterion = (MaxCriterion)lMaxSpeed.Key;
                        }
                    }
                    else
                    {
                        lData._RunningSpeed = lMaxSpeed.Value;
                        lData._MaxSpeedCriterion = (MaxCriterion)lMaxSpeed.Key;
                    }

                    // The volumes are read from the well construction at this bit position.
                    lData._DrillStringVolume = Calculator.WellConstruction._StringDisplacement;
                    lData._HoleVolume = Calculator.WellConstruction.GetHoleVolumeWithString();

                    // Fills the stage columns only if stages already exist from an earlier
                    // BuildModes.
                    AddModeData(lData);

                    // The next depth's search starts from this result.
                    lSpeed = lData._RunningSpeed;

                    // A speed of zero or less adds a critical error, and any critical error,
                    // including one raised by the simulation, stops the build with that error's
                    // description.
                    if (lData._RunningSpeed <= 0)
                    {
                        var lError = calculator.Errors.Add(true);
                        lError._ErrorType = SEType.Critical;
                        lError._InternalId = string.Format("Bit Depth: {0}", lData._RunningSpeed);
                        lError._Description = string.Format(
                            Properties.Resources.WrongModeForTripping, lData.Depth,
                                Domain.GetCurrentOUMSymbol(null, 1000));
                    }
                    if (Calculator.Errors.Any(t => t.ErrorType == SEType.Critical))
                        throw new ApplicationException(calculator.Errors.FirstOrDefault(t => t.ErrorType == SEType.Critical).Description);

                    // Progress is reported from the operation's bit position rather than from the
                    // loop index.
                    if (aProgress != null)
                        aProgress(BitDepth.Progress(lTripping._BitPosition));

                    if (lExitFromCycle)
                        break;
                }

                // Runs inside the try block, so it sees the rows built so far while updates are
                // still batched.
                BuildDurationAnalisys();
            }
            finally
            {
                Calculator.EndCalculations();
                // A Reset on Modes makes bound views refresh their stage data, which depends on
                // the new profile.
                Modes.OnListChanged(ListChangedType.Reset, -1);
                _PropertyChanged("Calculator");
                DataByDepth.EndUpdate();
            }
            #endregion
        }

        public void BuildModes(Action<int> aProgress, Func<bool> aCancel)
        {
            try
            {
                #region Check for erros
                // These checks apply only to a non-empty profile: its deepest row must reach the
                // deeper end of the range, and no row may have a speed of zero or less.
                if (DataByDepth.LastOrDefault() != null)
                {
                    if (DataByDepth.LastOrDefault().Depth < Math.Max(BitDepth.From, BitDepth.To))
                        throw new ApplicationException(Properties.Resources.MaxRunningSpeedProfileNotCoverWholeInterval);

                    if (DataByDepth.Any(t => t._RunningSpeed <= 0))
                        throw new ApplicationException(Properties.Resources.MaxRunningSpeedProfileContainsZero);
                }
                #endregion

                if (Direction == TrippingDirection.Lowering)
                {
                    // The value is used as the divisor of the flow rate in the cost below.
                    double lStandLength = 1.2; // m3/min;
                    // Row cost is step/speed + circulation minutes + flowRate/1.2; for example a
                    // step of 30 at speed 10 with 2 extra minutes and a flow rate of 1.2 costs
                    // 3+2+1 = 6.
                    Func<SpeedAtDepth, double> lDuration = (t) => bitDepth._Step / t._RunningSpeed +
                                AdditionalTimeForCirculation.TotalMinutes + t._FlowRate / lStandLength;
                    double lMax = DataByDepth.Max(t => lDuration(t));

                    // Subtracting each cost from the largest one gives a weight that is zero for
                    // the slowest row and grows for faster rows, and FindMaxSquare splits the
                    // depths into _NumberOfModes groups using that weight.
                    var lResult = FindMaxSquare(DataByDepth, t => t._Depth, t => lMax - lDuration(t), _NumberOfModes);

                    Modes.BeginUpdate();
                    try
                    {
                        Modes.DeleteAll();
                        for (int i = 0; i < lResult.Count(); i++)
                        {
                            // Each result key becomes a stage bottom; the stage velocity is the
                            // lowest profile speed among depths above its top and down to its
                            // bottom, and its flow rate is the highest.
                            OptSpeedMode lMode = Modes.Add(false);
                            lMode._Bottom = lResult[i].Key;
                            Modes.UpdatePosition(lMode, true);

                            lMode._Velocity = DataByDepth.Where(t =>
                                                t._Depth > lMode._Top && t._Depth <= lMode._Bottom).Min(t => t._RunningSpeed);
                            lMode._FlowRate = DataByDepth.Where(t =>
                                                t._Depth > lMode._Top && t._Depth <= lMode._Bottom).Max(t => t._FlowRate);
                        }
                        // Recomputes every row's stage speed and ECD against the new stages.
                        RefreshECDData(null, null);
                    }
                    finally { Modes.EndUpdate(); }
                }
                else
                {
                    // When pulling, the groups come from the speeds directly, and each result
                    // value becomes the stage velocity.
                    var lResult = FindMaxSquare(DataByDepth, t => t._Depth, t => t._RunningSpeed, _NumberOfModes);
                    Modes.BeginUpdate();
                    try
                    {
                        Modes.DeleteAll();
                        for (int i = 0; i < lResult.Count(); i++)
                        {
                            OptSpeedMode lMode = Modes.Add(false);
                            lMode._Bottom = lResult[i].Key;
                            lMode._Velocity = lResult[i].Value;
                            Modes.UpdatePosition(lMode, true);
                        }
                        RefreshECDData(null, null);
                    }
                    finally { Modes.EndUpdate(); }
                }

                // The estimated duration depends on the stages, so it is re-raised.
                _PropertyChanged("EstimatedDuration");
            }
            catch (ArgumentOutOfRangeException)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so it must be caught
                // first to get the stage-count message.
                throw new ApplicationException(Properties.Resources.NumberOfModesMustBeBetween1And5);
            }
            catch (ArgumentException)
            {
                throw new ApplicationException(Properties.Resources.TrippingVelProfileContainTwoRecords);
            }
        }

        /// <summary>
        /// Re-simulates every profile row with the stage covering its depth, wrapped in
        /// BeginCalculations and EndCalculations.
        /// </summary>
        public void RefreshECDData(Action<int> aProgress, Func<bool> aCancel)
        {
            Calculator.BeginCalculations();
            try
            {
                OptTripping lOT = Calculator.ActiveOperation as OptTripping;

                foreach (SpeedAtDepth lData in DataByDepth)
                {
                    AddModeData(lData);
                }
                DataByDepth.EndUpdate();
            }
            finally
            {
                Calculator.EndCalculations();
            }
        }

        #region Connection time
        [Browsable(false)]
        public TimeSpan _ConnectionTime { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ConnectionTime")]
        [DescriptionRes(typeof(Properties.Resources), "ConnectionTimeDesc")]
        public TimeSpan ConnectionTime
        {
            get { return _ConnectionTime; }
            set { SetValue(ConnectionTime, value, v => _ConnectionTime = v); }
        }

        public TimeSpan GetConnectionTime()
        {
            // Counts the full stands in the range and multiplies them by the connection time: from
            // 0 to 1000 with a stand length of 28 gives floor(35.7) = 35 connections. A stand
            // length of zero or less gives none.
            var lCntNum = Owner.Rig._StandLength <= 0 ? 0 :
                Math.Floor(Math.Abs(bitDepth._From - bitDepth._To) / Owner.Rig._StandLength);
            var lResult = TimeSpan.FromSeconds(lCntNum * _ConnectionTime.TotalSeconds);

            // When lowering, each full stand inside stages with a positive flow rate also adds the
            // extra circulation time.
            if (Direction == TrippingDirection.Lowering)
            {
                lCntNum = (Owner.Rig._StandLength <= 0) ? 0 : Math.Floor(
                    Modes.Where(t => t._FlowRate > 0).ToList().Sum(t => t._Bottom - t._Top) / Owner.Rig._StandLength);
                lResult += TimeSpan.FromSeconds(lCntNum * _AdditionalTimeForCirculation.TotalSeconds);
            }

            return lResult;
        }
        #endregion

        #region Estimated duration
        [Browsable(false)]
        public TimeSpan _EstimatedDuration
        {
            get
            {
                // The total is the sum of the stage durations; with no stages it falls back to the
                // zero-stage row of the duration analysis, stored in ticks, or to zero if that row
                // is missing. Connection time is added in both cases.
                var lResult = TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));
                if (Modes.ToList().Count == 0)
                {
                    var lDuration = Durations.FirstOrDefault(t => t._StagesCount == 0);
                    lResult = lDuration != null ? TimeSpan.FromTicks(lDuration._Duration) : TimeSpan.Zero;
                }
                return lResult + GetConnectionTime();
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "EstimatedDuration")]
        public TimeSpan EstimatedDuration
        {
            get { return _EstimatedDuration; }
        }
        #endregion
        
        #region Maximum flow rate
        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxFlowRate")]
        public double FlowRate
        {
            // Negative values are stored as zero, so zero means no flow rate is configured.
            get { return GetMeasured(() => _FlowRate, 17000); }
            set
            {
                value = Math.Max(0, value);
                SetMeasured(FlowRate, value, v => _FlowRate = v, 17000);
            }
        }
        #endregion
        
        #region Additional time for circulation
        [Browsable(false)]
        public TimeSpan _AdditionalTimeForCirculation { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AddTimeForCirculation")]
        public TimeSpan AdditionalTimeForCirculation
        {
            get { return _AdditionalTimeForCirculation; }
            set
            {
                SetValue(AdditionalTimeForCirculation, value, v => _AdditionalTimeForCirculation = v);
            }
        }
        #endregion

        public override string ToString()
        {
            return Properties.Resources.OptimizationTrippingModes;
        }

        public override string Recommendations
        {
            get
            {
                return string.Format(Properties.Resources.UseNextModes_TS_F1, 
                    string.Join("; ", Modes.Select(t=>t.ToString()) ));
            }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            #region To have the BitDepth and other parameters correctly recalculated in case the BottomDepth has changed
            // A change of bottom depth is passed on as a BitDepth change so that the range is
            // rechecked against the new depth.
            if (aProperty.PropertyName.Equals("BottomHoleMD"))
                _PropertyChanged(new SkipItemChanged("BitDepth"));
            #endregion

            #region Correct estimated duration
            // Both times feed the estimated duration, so it is re-raised and the duration list is
            // reset.
            if (
                aProperty.PropertyName.Equals("ConnectionTime") ||
                aProperty.PropertyName.Equals("AdditionalTimeForCirculation")
            )
            {
                _PropertyChanged(new SkipItemChanged("EstimatedDuration"));
                Durations.OnListChanged(ListChangedType.Reset, -1);
            }
            #endregion

            base._PropertyChanged(aProperty);
        }

        #region Duration analysis
        [Browsable(false)]
        public EFList<TrippingOptimization, TOOperationDuration> _Durations { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DurationAnalysis")]
        [DescriptionRes(typeof(Properties.Resources), "DurationAnalysisDesc")]
        public EFList<TrippingOptimization, TOOperationDuration> Durations
        {
            get { _Durations.LoadData(); return _Durations; }
        }

        public void BuildDurationAnalisys()
        {
            // Old rows are deleted before batching starts; the analysis needs at least two rows
            // and a positive speed in the last one.
            Durations.DeleteAll();
            Durations.BeginUpdate();
            try
            {
                if (DataByDepth.Count > 1 && DataByDepth.LastOrDefault()._RunningSpeed > 0)
                {
                    double lPrevDepth = 0;
                    // The closure keeps the previous depth and returns ticks: from 100 to 130 at
                    // speed 10 is 3, times 60 is 180 seconds, times 10,000,000 ticks per second. A
                    // speed of zero or less adds nothing but still moves the previous depth on.
                    Func<double, double, long> lDuration = (aDepth, aSpeed) =>
                    {
                        long lResult = 0;
                        if (aSpeed > 0)
                            lResult = Convert.ToInt64(Math.Round(
                                (aDepth - lPrevDepth) / aSpeed * 60.0) * (long)10000000);
                        lPrevDepth = aDepth;
                        return lResult;
                    };

                    // Sum walks the rows in order, which the running previous depth depends on;
                    // the result is stored as the zero-stage row.
                    long lTime = DataByDepth.Sum(t => lDuration(t._Depth, t._RunningSpeed));
                    var lDef = Durations.Add(true);
                    lDef._StagesCount = 0;
                    lDef._Duration = lTime;

                    // For 5 down to 1 stages, lPrevDepth is reset and each stage bottom is costed
                    // with its group speed.
                    for (int i = 5; i > 0; i--)
                    {
                        lPrevDepth = 0;
                        var lResults = FindMaxSquare(DataByDepth, t => t._Depth, t => t._RunningSpeed, i);
                        lTime = lResults.Sum(t => lDuration(t.Key, t.Value));

                        var lStageDuration = Durations.Add(true);
                        lStageDuration._StagesCount = i;
                        lStageDuration._Duration = lTime;
                    }
                }
            }
            finally
            { Durations.EndUpdate(); }
        }
        #endregion

        /// <summary>
        /// These expressions let each EFList reach its backing collection; they are passed in from
        /// the constructor.
        /// </summary>
        private static Expression<Func<TrippingOptimization, ICollection<SpeedAtDepth>>> dbProperty = t => t._DataByDepth;
        private static Expression<Func<TrippingOptimization, ICollection<OptSpeedMode>>> modesProperty = t => t._Modes;
        private static Expression<Func<TrippingOptimization, ICollection<TOOperationDuration>>> durationsProperty =
                    t => t._Durations;

        /// <summary>
        /// Both range ends must not be deeper than the bottom hole depth, and a stage velocity must
        /// not exceed the profile speed anywhere within it.
        /// </summary>
        private static ChildValidator<TrippingOptimization>[] childValidators = new[] {
            new ChildValidator<TrippingOptimization>(
                vc => (vc.ObjectInstance is IterationRange) && (vc.MemberName == "From"),
                (o, vc) => ((vc.ObjectInstance as IterationRange)._From <= o._BottomHoleMD),
                string.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.HoleDepth)),
            new ChildValidator<TrippingOptimization>(
                vc => (vc.ObjectInstance is IterationRange) && (vc.MemberName == "To"),
                (o, vc) => ((vc.ObjectInstance as IterationRange)._To <= o._BottomHoleMD),
                string.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.HoleDepth)),
            new ChildValidator<TrippingOptimization>(
                vc => (vc.ObjectInstance is BaseTrippingMode) && (vc.MemberName == "Velocity"),
                (o, vc) => {
                    // The stage range here is top-inclusive and bottom-exclusive, unlike the
                    // inclusive match in AddModeData.
                    double lStart = (vc.ObjectInstance as BaseTrippingMode)._Top;
                    double lEnd = (vc.ObjectInstance as BaseTrippingMode)._Bottom;

                    return !o.DataByDepth.Any(t => t._Depth >= lStart && t._Depth < lEnd &&
                            t._RunningSpeed < (vc.ObjectInstance as BaseTrippingMode)._Velocity);
                },
                Properties.Resources.ColumnSpeedExceedMaximumAllowed)
        };

        #region IValidatableObject
        public override void ValidateChild(ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
        {
            // This class's child rules run first, then the base rules, and both add to the same
            // failure list.
            ChildValidator<TrippingOptimization>.Validate(this, aValidationContext, childValidators, aFailedChecks);

            base.ValidateChild(aValidationContext, aFailedChecks);
        }
        #endregion

        protected override void InitialDataChanged()
        {
            // Nothing happens until BuildSet has created a calculator; after rebuilding it, the
            // bit is placed at the deeper end of the range.
            if (calculator != null)
            {
                InitializeSimulationProcess(ref calculator);
                if (calculator.Operations.Count > 0 && calculator.Operations[0] is OptTripping)
                {
                    (calculator.Operations[0] as OptTripping)._BitPosition = Math.Max(BitDepth._From, BitDepth._To);
                }
                calculator.Recalculate(false);
            }
        }

        #region ColumnEnd
        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get { return _ColumnEnd; }
            // The current value passed to SetValue is the backing field, which is the same value
            // the getter returns.
            set { SetValue(_ColumnEnd, value, v => _ColumnEnd = v); }
        }
        #endregion
    }
}
