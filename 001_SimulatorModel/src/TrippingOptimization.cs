/*
 * Finds, for each bit depth in an interval, the fastest tripping speed that keeps equivalent
 * circulating density between the pore and fracture limits, plus a circulation flow rate when
 * lowering. It then groups that depth profile into a few constant-speed stages and estimates how
 * long the run takes. BuildSet drives a SimulationProcess depth by depth, probing candidate speeds
 * and flow rates through CheckSpeed and CheckFlowRate, and fills DataByDepth. BuildModes splits
 * that profile into Modes, RefreshECDData replays every row through the stages, and
 * BuildDurationAnalisys fills Durations for one to five stages. The bitDepth range is the shared
 * input: any change to it re-announces the derived properties and reinitialises the calculator.
 */
using CalcLibrary;
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{

    /// <summary>
    /// Stored in its own table with three child lists (depth profile, stages, duration variants).
    /// The underscore properties hold the stored values and the NotMapped ones wrap them for
    /// display and editing.
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "TrippingModes"), DescriptionRes(typeof(Properties.Resources), "TrippingModesDesc"), Table("OD_Tripping")]
    public class TrippingOptimization : CustomOptimization, IDepthInterval
    {
        #region "tripping modes configuration"


        /// <summary>
        /// настройки расчета режимов спуска/подъема инструмента
        /// например: глубина, с которой начинаем расчеты, и глубина, которую достигнем
        /// </summary>
        private IterationRange bitDepth = new IterationRange() { domainId = 1000L };

        /// <summary>
        /// конструктор
        /// инициализирует списки
        /// регистрирует обработчики событий для дочерних объектов
        /// </summary>
        public TrippingOptimization() : base()
        {
            // Each EFList gets the static expression naming its backing property and a lambda that
            // points the child's Owner back at this instance.
            _DataByDepth = new EFCore.EFList<TrippingOptimization, SimulatorModel.SpeedAtDepth>(this, dbProperty, (SpeedAtDepth t, TrippingOptimization v) => t.Owner = v);
            _Modes = new EFCore.EFList<TrippingOptimization, SimulatorModel.OptSpeedMode>(this, modesProperty, (OptSpeedMode t, TrippingOptimization v) => t.Owner = v);
            _Durations = new EFList<TrippingOptimization, TOOperationDuration>(this, durationsProperty, (TOOperationDuration t, TrippingOptimization v) => t.Owner = v);
            // The range gets this object as _Owner and its change event is subscribed once here;
            // because the BitDepth setter copies into this same instance, the subscription stays
            // attached.
            bitDepth._Owner = this;
            bitDepth.PropertyChanged += this.BitDepth_PropertyChanged;
        }

        /// <summary>
        /// Any edit of the range changes the direction, the connection report and the estimated
        /// duration, so those are re-announced and the calculator is reinitialised through
        /// InitialDataChanged.
        /// </summary>
        private void BitDepth_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _PropertyChanged("Direction");
            _PropertyChanged("ReportConnectionCount");
            _PropertyChanged("ConnectionCalculationMode");
            _PropertyChanged("ConnectionCalculationWarning");
            _PropertyChanged("EstimatedDuration");
            InitialDataChanged();
        }

        /// <summary>
        /// переопределение метода инициализации расчетного процесса
        /// устанавливает глубину расположения бурильного инструмента, от которого будут начаты расчеты
        /// добавляет в расчетный процесс операцию спуска/подъема ИК
        /// </summary>
        /// <param name="aCalculator">расчетный процесс</param>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // The start is clamped to the bottom hole: with From 2500 and _BottomHoleMD 2300 the
            // calculator starts at 2300.
            aCalculator._InitialBitPosition = Math.Min(bitDepth._From, _BottomHoleMD);
            // все ошибки, связанные с плотностью: поровым и гидроразрыва, - игнорируются
            aCalculator.IgnoredErrors.Add(new ECDController(null).Code);
            // A single OptTripping is added at zero progress in constant-speed mode;
            // CalculatorInitialized, CheckSpeed, CheckFlowRate and BuildSet all read Operations[0]
            // and expect it to be this tripping operation.
            var lOperation = aCalculator.Operations.Add<OptTripping>();
            lOperation._Progress = 0;
            lOperation._Mode = TrippingMode.ConstantSpeed;
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            base.CalculatorInitialized(ref aCalculator);
            // The operation gets the range ends, a tiny nonzero running speed and the column end,
            // then the calculator is recalculated once so its well and density data exist before
            // any speed is probed.
            var lOperation = aCalculator.Operations.FirstOrDefault() as OptTripping;
            lOperation.internalFromDepth = bitDepth._From;
            lOperation._ToDepth = bitDepth._To;
            lOperation._RunningSpeed = 1E-06D;
            lOperation._ColumnEnd = ColumnEnd;
            this.Calculator.Recalculate();
            if (this.Calculator.WellConstruction == null)
            {
                this.calculator._WellConstruction.ChildExist = true;
            }
        }



        /// <summary>
        /// интервал глубин положения долота, в котором рассчитываются режимы
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        [ValidateObject()]
        public IterationRange BitDepth
        {
            get
            {
                // Callers always get the same instance, so edits made through it raise
                // BitDepth_PropertyChanged.
                return bitDepth;
            }

            private set
            {
                // Copies the incoming values into the existing range instead of replacing it,
                // keeping _Owner and the change handler in place.
                bitDepth.ReadFrom(value);
            }
        }

        /// <summary>
        /// определяет направление движения ИК: вверх или вниз 
        /// </summary>
        /// <returns>тип движения ИК: спуск/подъем или неопределенное</returns>
        [DisplayNameRes(typeof(Properties.Resources), "Direction")]
        public TrippingDirection Direction
        {
            get
            {
                // Depth grows downward: From 500 and To 1500 give Lowering, From 1500 and To 500
                // give Pulling, and equal ends give Unidentified.
                if (bitDepth._From < bitDepth._To)
                    return TrippingDirection.Lowering;
                else if (bitDepth._From > bitDepth._To)
                    return TrippingDirection.Pulling;
                return TrippingDirection.Unidentified;
            }
        }

        /// <summary>
        /// скорость спуска/подъема ИК на поверхности
        /// </summary>
        [Browsable(false)]
        public double _MaximumVelocity { get; set; }

        /// <summary>
        /// скорость спуска/подъема ИК на поверхности
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaximumSpeed")]
        public double MaximumVelocity
        {
            get
            {
                // Calculations read _MaximumVelocity directly; this property converts through
                // GetMeasured and SetMeasured with the given domain id.
                return GetMeasured(_MaximumVelocity, SimulatorContext.DomainIds.Velocity);
            }

            set
            {
                SetMeasured(MaximumVelocity, value, v => _MaximumVelocity = v, SimulatorContext.DomainIds.Velocity);
            }
        }

        /// <summary>
        /// количество этапов, на которые необходимо разбить интервал спуска/подъема бурильного инструмента
        /// </summary>
        [Browsable(false)]
        public int _NumberOfModes { get; set; }

        /// <summary>
        /// количество этапов, на которые необходимо разбить интервал спуска/подъема бурильного инструмента
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "NumberOfPhases")]
        public int NumberOfModes
        {
            get
            {
                return _NumberOfModes;
            }

            set
            {
                // Values above 5 are cut to 5, so 8 becomes 5; nothing raises the lower end, and
                // BuildModes turns an out-of-range count into the message that stages must be
                // between 1 and 5.
                value = Math.Min(5, value);
                SetValue(NumberOfModes, value, v => _NumberOfModes = v);
            }
        }

        /// <summary>
        /// режимы спуска/подъема ИК
        /// </summary>
        [Browsable(false)]
        public EFList<TrippingOptimization, OptSpeedMode> _Modes { get; private set; }

        /// <summary>
        /// скорости спуска/подъема ИК по глубине
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StagesOperation")]
        public EFList<TrippingOptimization, OptSpeedMode> Modes
        {
            get
            {
                // Both list wrappers call LoadData on every read, so stored rows are loaded before
                // callers enumerate them.
                _Modes.LoadData();
                return _Modes;
            }
        }

        /// <summary>
        /// данные по скоростям спуска/подъема ИК по глубине
        /// </summary>
        [Browsable(false)]
        public EFList<TrippingOptimization, SpeedAtDepth> _DataByDepth
        {
            get;
            private set;
        }

        #endregion "tripping modes configuration"

        /// <summary>
        /// данные по скоростям спуска/подъема ИК по глубине
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DataByDepth")]
        public EFList<TrippingOptimization, SpeedAtDepth> DataByDepth
        {
            get
            {
                _DataByDepth.LoadData();
                return _DataByDepth;
            }
        }

        /// <summary>
        /// Top and Bottom ignore direction: From 1500 and To 500 give Top 500 and Bottom 1500.
        /// </summary>
        double IDepthInterval._Top { get => Math.Min(bitDepth._From, bitDepth._To); }

        double IDepthInterval._Bottom { get => Math.Max(bitDepth._From, bitDepth._To); }

        #region "methods"

        /// <summary>
        /// проверяет достаточность выбранного параметра для обеспечения поддержания заданного равновесия в кольцевом пространстве
        /// </summary>
        /// <param name="aFlowRate">выбранный параметр</param>
        /// <param name="aCode">код ошибки, если таковая есть</param>
        /// <returns>
        /// -1 - значение параметра недостаточно
        /// 0 - значение параметра подходит
        /// 1 - значение параметра может быть меньше, поскольку предыдущее значение скорости не смогло быть обеспечено необходимым выбранным параметром
        /// </returns>
        public int CheckFlowRate(ref double aFlowRate, ref int aCode)
        {
            // When a rate is configured, the candidate flow is capped at 110% of it, so with
            // _FlowRate 20 a probe of 30 becomes 22. The probe is written to the first operation
            // and the well is recalculated before the checks.
            if (_FlowRate > 0)
                aFlowRate = Math.Min(aFlowRate, _FlowRate * 1.1d);
            (Calculator.Operations[0] as Tripping)._FlowRate = aFlowRate;
            Calculator.Recalculate();
            // Checks run in this order: bottom hole, then shoe, then any open-hole row with ECD at
            // or below _OWMin, setting code 5, 4 or 6 on the first failure. A failure returns 1
            // while the probe is still below the configured rate and 0 otherwise. If all checks
            // pass, the result is 0 with code 7 only when the probe equals the configured rate,
            // and -1 in every other case.
            if (Calculator.DensitiesAtBottom._ECD < Calculator.DensitiesAtBottom._PoreEqDensity)
            {
                aCode = 5;
                return Convert.ToInt32(aFlowRate < _FlowRate);
            }
            else if (Calculator.DensitiesAtShoe._ECD < Calculator.DensitiesAtShoe._PoreEqDensity)
            {
                aCode = 4;
                return Convert.ToInt32(aFlowRate < _FlowRate);
            }
            else if (Calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.OpenHole && t.InsideAnnulas._ECD <= t._OWMin))
            {
                aCode = 6;
                return Convert.ToInt32(aFlowRate < _FlowRate);
            }
            else if (aFlowRate == _FlowRate)
            {
                aCode = 7;
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// проверяет достаточность выбранной скорости спуска/подъема ИК для достижения ему проектной глубины
        /// </summary>
        /// <param name="aSpeed">выбранная скорость</param>
        /// <param name="aCode">код ошибки, если таковая есть</param>
        /// <returns>
        /// -1 - значение скорости недостаточно
        /// 0 - значение скорости подходит
        /// 1 - значение скорости может быть меньше, поскольку предыдущее значение скорости не смогло быть обеспечено необходимым выбранным параметром
        /// </returns>
        public int CheckSpeed(ref double aSpeed, ref int aCode)
        {
            // Uses this object's calculator, with _MaximumVelocity as the cap.
            return CheckSpeed(ref aSpeed, ref aCode, Calculator, _MaximumVelocity);
        }
        /// <summary>
        /// проверяет достаточность выбранной скорости спуска/подъема ИК для достижения ему проектной глубины
        /// </summary>
        /// <param name="aSpeed">выбранная скорость</param>
        /// <param name="aCode">код ошибки, если таковая есть</param>
        /// <returns>
        /// -1 - значение скорости недостаточно
        /// 0 - значение скорости подходит
        /// 1 - значение скорости может быть меньше, поскольку предыдущее значение скорости не смогло быть обеспечено необходимым выбранным параметром
        /// </returns>
        public static int CheckSpeed(ref double aSpeed, ref int aCode, SimulationProcess calculator, double maxVelocity)
        {
            // A positive maxVelocity caps the probe, so 40 with a cap of 30 becomes 30. The speed
            // goes into the first operation and the well is recalculated before any check.
            // Direction is taken from the calculator's current activity, not from the BitDepth
            // range.
            if (maxVelocity > 0)
                aSpeed = Math.Min(aSpeed, maxVelocity);
            (calculator.Operations[0] as Tripping)._RunningSpeed = aSpeed;
            calculator.Recalculate();
            if ((calculator.CurrentActivity as Tripping).Direction == TrippingDirection.Lowering)
            {
                // Lowering is tested against fracture limits: ECD above fracture density at the
                // bottom (code 5), at the shoe (code 4), or at or above _OWMax on any open-hole
                // row (code 6) returns -1, meaning too fast. Reaching the cap with no breach
                // returns 0 with code 7; otherwise 1 tells the search it may go faster.
                if (calculator.DensitiesAtBottom._ECD > calculator.DensitiesAtBottom._FractureEqDensity)
                {
                    aCode = 5;
                    return -1;
                }
                else if (calculator.DensitiesAtShoe._ECD > calculator.DensitiesAtShoe._FractureEqDensity)
                {
                    aCode = 4;
                    return -1;
                }
                else if (calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.OpenHole && t.InsideAnnulas._ECD >= t._OWMax))
                {
                    aCode = 6;
                    return -1;
                }
                else if (aSpeed == maxVelocity)
                {
                    aCode = 7;
                    return 0;
                }
                return 1;
            }
            else
            {
                // Any other direction, Pulling or Unidentified, is tested against pore limits in
                // the same order and with the same codes, using ECD below pore density or at or
                // below _OWMin.
                if (calculator.DensitiesAtBottom._ECD < calculator.DensitiesAtBottom._PoreEqDensity)
                {
                    aCode = 5;
                    return -1;
                }
                else if (calculator.DensitiesAtShoe._ECD < calculator.DensitiesAtShoe._PoreEqDensity)
                {
                    aCode = 4;
                    return -1;
                }
                else if (calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.OpenHole && t.InsideAnnulas._ECD <= t._OWMin))
                {
                    aCode = 6;
                    return -1;
                }
                else if (aSpeed == maxVelocity)
                {
                    aCode = 7;
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// добавляет данные о режиме спуска/подъема ИК для указанной глубины
        /// </summary>
        /// <param name="aTarget">данные о скорости спуска/подъема ИК для указанной глубины, где указывается глубина и скорость - полученная для заданных условий за предыдущем расчетом</param>
        private void AddModeData(SpeedAtDepth aTarget)
        {
            // Takes the first mode in Modes whose span holds the row's depth, so a depth on a
            // shared boundary goes to whichever of the two modes is listed first. A row outside
            // every mode is left unchanged.
            var lOperation = Calculator.ActiveOperation as OptTripping;
            var lMode = Modes.FirstOrDefault(t => t._Top <= aTarget._Depth && t._Bottom >= aTarget._Depth);
            if (lMode != null)
            {
                lOperation._BitPosition = aTarget._Depth;
                // A zero bit position is replaced with 1 through the public BitPosition setter, as
                // BuildSet does.
                if (lOperation._BitPosition == 0D)
                    lOperation.BitPosition = 1D;
                lOperation._RunningSpeed = lMode._Velocity;
                // Flow rate is written only for lowering; pulling keeps whatever flow the
                // operation already has.
                if (Direction == TrippingDirection.Lowering)
                    lOperation._FlowRate = lMode._FlowRate;
                // After recalculating with the stage's speed, the row records the speed the
                // operation ended with and the bottom and shoe ECD. The row therefore shows the
                // result of running its stage rather than the raw limit.
                Calculator.Recalculate(true);
                aTarget._ModeRunningSpeed = lOperation._RunningSpeed;
                aTarget._ECDAtBottom = Calculator.DensitiesAtBottom._ECD;
                aTarget._ECDAtShoe = Calculator.DensitiesAtShoe._ECD;
            }
        }

        /// <summary>
        /// метод для определения скоростей спуска/подъема ИК по глубине в обозначенном интервале
        /// </summary>
        /// <param name="aProgress">прогресс выполнения расчета</param>
        /// <param name="aCancel">признак завершения расчета: true - расчет прервать</param>
        public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
        {
            // The cached calculator is dropped before the run. The maximum velocity and the depth
            // step must both be positive before any work starts.
            calculator = null;
            if (_MaximumVelocity <= 0D)
                throw new ApplicationException(Properties.Resources.MaximumAvailableVelocityMustBeSpecified);
            if (bitDepth._Step <= 0D)
                throw new ApplicationException(Properties.Resources.StepByDepthMustBeGreaterThanZero);
            // When an interval is linked, the hole depth is limited to the interval's bottom and
            // both range ends to the hole depth. For example, _BottomHoleMD 2000 and an interval
            // bottom of 1800 turn To 1900 into 1800.
            if (Interval != null)
            {
                _BottomHoleMD = Math.Min(_BottomHoleMD, Interval._BottomMD);
                bitDepth._From = Math.Min(_BottomHoleMD, bitDepth._From);
                bitDepth._To = Math.Min(_BottomHoleMD, bitDepth._To);
                _PropertyChanged("BottomHoleMD");
                bitDepth._PropertyChanged(string.Empty);
            }
            // The absolute iteration count of the range must lie between 10 and 250, otherwise the
            // run stops with a message about the step.
            var lCount = bitDepth.IterationsCount();
            if (Math.Abs(lCount) < 10)
                throw new ApplicationException(Properties.Resources.ValueOfStepMustSplitIntervalMoreThan10);
            if (Math.Abs(lCount) > 250)
                throw new ApplicationException(Properties.Resources.ValueOfStepMustSplitIntervalLessThan250);
            // Calculation mode, simulation setup and the list update bracket are opened here; the
            // finally block closes them even when a critical error throws out of the loop.
            Calculator.BeginCalculations();
            InitializeSimulationProcess(ref calculator);
            DataByDepth.BeginUpdate();
            OptTripping lTripping = Calculator.Operations[0] as OptTripping;
            try
            {
                // Old profile rows and the calculator's depth data are cleared. lSpeed then
                // carries each depth's result as the next depth's starting point, beginning with
                // the maximum velocity.
                DataByDepth.DeleteAll();
                Calculator.DataByDepth.Clear();
                var lSpeed = _MaximumVelocity;
                var lFlowRate = _FlowRate;
                for (var i = 0; i < lCount; i++)
                {
                    if (aCancel())
                        break;
                    // A depth at or past the hole depth is clamped to it and ends the loop once
                    // that row is written.
                    var lDepth = bitDepth.GetIterationValue(i);
                    var lExit = lDepth >= calculator.WellConstruction._HoleDepth;
                    lDepth = Math.Min(lDepth, calculator.WellConstruction._HoleDepth);
                    // The row is added and positioned at its real depth. A zero depth is simulated
                    // at the next iteration's depth instead, and flow is reset to zero so the
                    // first search is for speed without circulation.
                    var lTarget = DataByDepth.Add(true);
                    lTarget._Depth = lDepth;
                    DataByDepth.UpdatePosition(lTarget);
                    if (lDepth == 0)
                        lDepth = bitDepth.GetIterationValue(i + 1);
                    lTripping._FlowRate = 0;
                    lTripping._BitPosition = lDepth;
                    if (lTripping._BitPosition == 0D)
                        lTripping.BitPosition = 1D;

                    //сначала смотрим, с какой скоростью мы сможем двигаться по ограничению динамического равновесия давлений
                    var lResult = GetMaximumAllowable(lSpeed / 2D, CheckSpeed, lSpeed / 1000D);
                    // Circulation is tried only when lowering, with a configured flow rate, and
                    // when the no-flow speed is below the maximum. The run is set to maximum speed
                    // and the least flow that holds pressure is searched with CheckFlowRate,
                    // starting from half the configured rate. If that need exceeds the configured
                    // rate, flow is fixed at the configured rate and the highest speed with that
                    // flow is searched again.
                    if (lResult.Value < _MaximumVelocity && _FlowRate > 0 && lTripping.Direction == TrippingDirection.Lowering)
                    {
                        var lResult1 = new KeyValuePair<int, double>(7, _MaximumVelocity);
                        lTripping._RunningSpeed = _MaximumVelocity;
                        var lResult2 = GetMinmumRequired(lFlowRate / 2D, CheckFlowRate, lFlowRate / 10000D).Value;
                        if (lResult2 > _FlowRate)
                        {
                            lTripping._FlowRate = _FlowRate;
                            lResult1 = GetMaximumAllowable(lSpeed / 2D, CheckSpeed, lSpeed / 1000D);
                            lResult2 = _FlowRate;
                        }

                        // Compares time per stand: stand length over the no-flow speed against
                        // stand length over the circulating speed plus the circulation minutes.
                        // With a stand of 27, speeds of 9 and 27 and 1 minute of circulation, 3 >
                        // 1 + 1, so the circulating speed and its flow win; otherwise the no-flow
                        // result is kept.
                        if (Owner.Rig._StandLength / lResult.Value >
                            Owner.Rig._StandLength / lResult1.Value
                            + _AdditionalTimeForCirculation.TotalMinutes)
                        {
                            lTarget._RunningSpeed = lResult1.Value;
                            lTarget._FlowRate = lResult2;
                            lTarget._MaxSpeedCriterion = (MaxCriterion)lResult1.Key;
                        }
                        else
                        {
                            lTarget._RunningSpeed = lResult.Value;
                            lTarget._MaxSpeedCriterion = (MaxCriterion)lResult.Key;
                        }
                    }
                    else
                    {
                        lTarget._RunningSpeed = lResult.Value;
                        lTarget._MaxSpeedCriterion = (MaxCriterion)lResult.Key;
                    }

                    // Volumes come from the calculator state left by the last probe at this depth.
                    lTarget._DrillStringVolume = Calculator.WellConstruction._StringDisplacement;
                    lTarget._HoleVolume = Calculator.WellConstruction.GetHoleVolumeWithString();


                    // AddModeData replays the row through any existing stage covering its depth,
                    // then the row's running speed becomes the start for the next depth's search.
                    AddModeData(lTarget);
                    lSpeed = lTarget._RunningSpeed;

                    // A non-positive speed adds a critical error; any critical error in the
                    // calculator then aborts the whole run with its description.
                    if (lTarget._RunningSpeed <= 0D)
                    {
                        var lError = calculator.Errors.Add(true);
                        lError._ErrorType = SEType.Critical;
                        lError._InternalId = string.Format("Bit Depth: {0}", lTarget._RunningSpeed);
                        lError._Description = string.Format(Properties.Resources.WrongModeForTripping, lTarget.Depth, Domain.GetCurrentOUMSymbol(null, 1000L));
                    }

                    if (Calculator.Errors.Any(t => t.ErrorType == SEType.Critical))
                    {
                        throw new ApplicationException(calculator.Errors.FirstOrDefault(t => t.ErrorType == SEType.Critical).Description);
                    }
                    // Progress is reported from the bit position actually simulated, which may
                    // differ from the row depth at zero.
                    if (aProgress != null)
                        aProgress(bitDepth.Progress(lTripping._BitPosition));
                    if (lExit)
                        break;
                }
                // Duration variants are rebuilt only when the loop ends without an exception,
                // including when it stops on cancel.
                BuildDurationAnalisys();
            }
            finally
            {
                Calculator.EndCalculations();
                // Stage and calculator listeners are refreshed and the profile update is closed
                // whether the run succeeded or threw.
                Modes.OnListChanged(ListChangedType.Reset, -1);
                _PropertyChanged("Calculator");
                DataByDepth.EndUpdate();
            }
        }

        /// <summary>
        /// рассчитывает режимы спуска/подъема ИК в заданном интервале на данных, полученных в методе <see cref="BuildSet"/>
        /// </summary>
        /// <param name="aProgress">прогресс выполнения расчета</param>
        /// <param name="aCancel">признак завершения расчета: true - расчет прервать</param>
        public void BuildModes(Action<int> aProgress, Func<bool> aCancel)
        {
            try
            {
                // A non-empty profile must reach the deeper end of the range and contain no
                // non-positive speed before splitting, since the stage durations divide by speed.
                if (DataByDepth.LastOrDefault() != null)
                {
                    if (DataByDepth.LastOrDefault().Depth < Math.Max(BitDepth.From, BitDepth.To))
                    {
                        throw new ApplicationException(Properties.Resources.MaxRunningSpeedProfileNotCoverWholeInterval);
                    }
                    if (DataByDepth.Any(t => t._RunningSpeed <= 0d))
                    {
                        throw new ApplicationException(Properties.Resources.MaxRunningSpeedProfileContainsZero);
                    }
                }
                if (Direction == TrippingDirection.Lowering)
                {
                    var lRate = 1.2;
                    // For lowering, each row costs step over speed plus the circulation minutes
                    // plus flow divided by 1.2. FindMaxSquare gets the margin to the largest cost,
                    // so slow or circulating rows weigh less. With step 10, speed 5, 1 minute and
                    // flow 12, a row costs 2 + 1 + 10 = 13.
                    Func<SpeedAtDepth, double> duration = t => BitDepth._Step / t._RunningSpeed + AdditionalTimeForCirculation.TotalMinutes + t._FlowRate / lRate;
                    var lMax = DataByDepth.Max(t => duration(t));

                    var lResult = FindMaxSquare(DataByDepth, t => t._Depth, t => lMax - duration(t), NumberOfModes);
                    Modes.BeginUpdate();
                    try
                    {
                        Modes.DeleteAll();
                        for (var i = 0; i < lResult.Count(); i++)
                        {
                            var lMode = Modes.Add(false);
                            // Each result key becomes a stage bottom. The stage takes the lowest
                            // speed and the highest flow of the rows in (top, bottom], using _Top
                            // as it stands after UpdatePosition.
                            lMode._Bottom = lResult[i].Key;
                            Modes.UpdatePosition(lMode);
                            lMode._Velocity = DataByDepth.Where(t => t._Depth > lMode._Top && t._Depth <= lMode._Bottom).Min(t => t._RunningSpeed);
                            lMode._FlowRate = DataByDepth.Where(t => t._Depth > lMode._Top && t._Depth <= lMode._Bottom).Max(t => t._FlowRate);
                        }
                        // Once the stages exist, every profile row is replayed through them.
                        RefreshECDData(null, null);
                    }
                    finally
                    {
                        Modes.EndUpdate();
                    }
                }
                else
                {
                    // For pulling, stages come straight from FindMaxSquare on the speed profile,
                    // each key a stage bottom and each value its speed.
                    var lResult = FindMaxSquare(DataByDepth, t => t._Depth, t => t._RunningSpeed, NumberOfModes);
                    Modes.BeginUpdate();
                    try
                    {
                        Modes.DeleteAll();
                        for (var i = 0; i < lResult.Count(); i++)
                        {
                            var lMode = Modes.Add(false);
                            lMode._Bottom = lResult[i].Key;
                            lMode._Velocity = lResult[i].Value;
                            Modes.UpdatePosition(lMode);
                        }
                        RefreshECDData(null, null);
                    }
                    finally
                    {
                        Modes.EndUpdate();
                    }
                }
                // Stage durations feed EstimatedDuration, so it is re-announced after either
                // branch.
                _PropertyChanged(nameof(EstimatedDuration));
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                throw new ApplicationException(Properties.Resources.NumberOfModesMustBeBetween1And5);
            }
            catch (System.ArgumentException e)
            {
                throw new ApplicationException(Properties.Resources.TrippingVelProfileContainTwoRecords);
            }
        }

        /// <summary>
        /// перерасчитывает все данные для спуска/подъема ИК по глубине, где были рассчитаны скорость и глубина
        /// </summary>
        /// <param name="aProgress">прогресс выполнения расчета</param>
        /// <param name="aCancel">признак завершения расчета: true - расчет прервать</param>
        public void RefreshECDData(Action<int> aProgress, Func<bool> aCancel)
        {
            Calculator.BeginCalculations();
            try
            {
                // Every profile row is re-run through AddModeData inside one calculation bracket,
                // overwriting its stage speed and ECD fields.
                var lMode = Calculator.ActiveOperation as OptTripping;
                foreach (var item in DataByDepth)
                {
                    AddModeData(item);
                }
                DataByDepth.EndUpdate();
            }
            finally
            {
                Calculator.EndCalculations();
            }

        }
        #endregion "methods"

        #region "report configuration"

        /// <summary>
        /// Time per connection; GetConnectionTime multiplies it by the report's connection count.
        /// </summary>
        [Browsable(false)]
        public TimeSpan _ConnectionTime { get; set; }

        /// <summary>
        /// время соединения бурильного инструмента
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(ConnectionTime))]
        [DescriptionRes(typeof(Properties.Resources), nameof(Properties.Resources.ConnectionTimeDesc))]
        public TimeSpan ConnectionTime
        {
            get
            {
                return _ConnectionTime;
            }
            set
            {
                SetValue(ConnectionTime, value, v => _ConnectionTime = v);
            }
        }

        /// <summary>
        /// общее время соединений за операцию
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetConnectionTime()
        {
            // Connection count from the report times the connection time; a missing count gives
            // zero. Lowering adds circulation time for each full stand within stages that
            // circulate: 270 of circulating stage length with stands of 27 adds 10 circulation
            // times. A non-positive stand length adds nothing.
            var lConnectionResult = GetReportConnectionResult();
            var lResult = lConnectionResult.ConnectionCount.HasValue
                ? TimeSpan.FromSeconds(lConnectionResult.ConnectionCount.Value * _ConnectionTime.TotalSeconds)
                : TimeSpan.Zero;
            if (Direction == TrippingDirection.Lowering)
            {
                var lConnectionCount = Owner.Rig._StandLength <= 0 ? 0 : Math.Floor(Modes.Where(t => t._FlowRate > 0).Sum(t => t._Bottom - t._Top) / Owner.Rig._StandLength);
                lResult = lResult + TimeSpan.FromSeconds(lConnectionCount * _AdditionalTimeForCirculation.TotalSeconds);
            }
            return lResult;
        }

        /// <summary>
        /// количество подключений
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Connections")]
        public long? ReportConnectionCount
        {
            get
            {
                // Each report property runs the full connection calculation again on every read.
                return GetReportConnectionResult().ConnectionCount;
            }
        }

        /// <summary>
        /// режим расчета подключений
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.ConnectionCalculationMode))]
        public string ConnectionCalculationMode
        {
            get
            {
                return DrillStringConnectionModeName(GetReportConnectionResult().Mode);
            }
        }

        /// <summary>
        /// предупреждения расчета подключений
        /// </summary>
        [NotMapped]
        public string ConnectionCalculationWarning
        {
            get
            {
                return string.Join(Environment.NewLine, GetReportConnectionResult().Warnings);
            }
        }

        /// <summary>
        /// результат расчета подключений для текущей глубины и ИС операции
        /// </summary>
        /// <returns>результат расчета подключений</returns>
        public DrillStringReportConnectionResult GetReportConnectionResult()
        {
            // Without an owner or rig, a stand length of 0 is passed on. The length passed is the
            // absolute distance between the range ends.
            var lRigStandLength = Owner != null && Owner.Rig != null
                ? Owner.Rig._StandLength
                : 0d;
            return DrillStringConnectionCalculator.CalculateReportConnections(DrillString, Math.Abs(bitDepth._From - bitDepth._To), lRigStandLength);
        }

        /// <summary>
        /// локализованное имя режима расчета подключений
        /// </summary>
        /// <param name="aMode">режим расчета количества подключений</param>
        /// <returns>локализованное имя режима</returns>
        private static string DrillStringConnectionModeName(DrillStringConnectionCalculationMode aMode)
        {
            // Any mode other than the three listed gets the "unavailable" text.
            switch (aMode)
            {
                case DrillStringConnectionCalculationMode.Explicit:
                    return Properties.Resources.ConnectionCalculationModeExplicit;
                case DrillStringConnectionCalculationMode.LegacyDerived:
                    return Properties.Resources.ConnectionCalculationModeLegacyDerived;
                case DrillStringConnectionCalculationMode.Mixed:
                    return Properties.Resources.ConnectionCalculationModeMixed;
            }
            return Properties.Resources.ConnectionCalculationModeUnavailable;
        }

        #endregion "report configuration"

        #region "duration configuration"

        /// <summary>
        /// продолжительность операции - рассчитанная
        /// </summary>
        [Browsable(false)]
        public TimeSpan _EstimatedDuration
        {
            get
            {
                // Sums the stage durations. With no stages it falls back to the unsplit variant
                // (stage count 0), stored in ticks, or to zero. Connection time is added in both
                // cases.
                var lResult = TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));
                if (Modes.Count == 0)
                {
                    var lDuration = Durations.FirstOrDefault(t => t._StagesCount == 0);
                    lResult = lDuration != null
                        ? TimeSpan.FromTicks(lDuration._Duration)
                        : TimeSpan.Zero;
                }
                return lResult + GetConnectionTime();
            }
        }

        /// <summary>
        /// продолжительность операции - рассчитанная
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "EstimatedDuration")]
        public TimeSpan EstimatedDuration
        {
            get
            {
                return _EstimatedDuration;
            }
        }

        #endregion "duration configuration"

        #region "additional parameters config"

        /// <summary>
        /// параметр прокачки, который будет использован при спуске
        /// </summary>
        [Browsable(false)]
        public double _FlowRate
        { get; set; }

        /// <summary>
        /// параметр прокачки, который будет использован при спуске
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxFlowRate")]
        public double FlowRate
        {
            get
            {
                return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate);
            }

            set
            {
                // Negative input is stored as 0; a zero rate skips the circulation branch in
                // BuildSet and the cap in CheckFlowRate.
                value = Math.Max(0D, value);
                SetMeasured(FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate);
            }
        }

        /// <summary>
        /// дополнительное время для циркуляции
        /// </summary>
        [Browsable(false)]
        public TimeSpan _AdditionalTimeForCirculation { get; set; }

        /// <summary>
        /// дополнительное время для циркуляции
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AddTimeForCirculation")]
        public TimeSpan AdditionalTimeForCirculation
        {
            get
            {
                return _AdditionalTimeForCirculation;
            }

            set
            {
                SetValue(AdditionalTimeForCirculation, value, v => _AdditionalTimeForCirculation = v);
            }
        }
        #endregion "additional parameters config"

        #region "recommendation configuration"

        /// <summary>
        /// переопределение метода текстового представления данных операции
        /// </summary>
        /// <returns>текстовое представление данных операции</returns>
        public override string ToString()
        {
            // The display text is a fixed resource and does not depend on the object's data.
            return Properties.Resources.OptimizationTrippingModes;
        }

        /// <summary>
        /// рекомендации: какие режимы этапов использовать к проведению
        /// </summary>
        public override string Recommendations
        {
            get
            {
                // Lists each stage's text joined by "; ".
                return string.Format(Properties.Resources.UseNextModes_TS_F1,
                    string.Join("; ", Modes.Select(t => t.ToString())));
            }
        }

        #endregion "recommendation configuration"

        #region "event handlers"

        /// <summary>
        /// переопределение метода, обрабатывающего событие изменение значения свойства
        /// </summary>
        /// <param name="aProperty">параметры обработчика события</param>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // A new hole depth changes whether the range ends are valid, so BitDepth is
            // re-announced.
            if (aProperty.PropertyName.Equals("BottomHoleMD"))
            {
                _PropertyChanged(new SkipItemChanged(nameof(BitDepth)));
            }
            // Timing inputs re-announce the duration and reset the duration list so its listeners
            // reload.
            if (aProperty.PropertyName.Equals(nameof(ConnectionTime)) ||
                aProperty.PropertyName.Equals(nameof(AdditionalTimeForCirculation)))
            {
                _PropertyChanged(new SkipItemChanged(nameof(EstimatedDuration)));
                Durations.OnListChanged(ListChangedType.Reset, -1);
            }
            // Drill string or connection time changes re-announce the three connection report
            // properties before the base handling runs.
            if (aProperty.PropertyName.Equals(nameof(DrillString)) ||
                aProperty.PropertyName.Equals(nameof(ConnectionTime)))
            {
                _PropertyChanged(new SkipItemChanged(nameof(ReportConnectionCount)));
                _PropertyChanged(new SkipItemChanged(nameof(ConnectionCalculationMode)));
                _PropertyChanged(new SkipItemChanged(nameof(ConnectionCalculationWarning)));
            }
            base._PropertyChanged(aProperty);
        }
        #endregion "event handlers"

        /// <summary>
        /// варианты продолжительности операции с разделением на различные фиксированные интервалы по глубине
        /// </summary>
        [Browsable(false)]
        public EFList<TrippingOptimization, TOOperationDuration> _Durations { get; private set; }

        /// <summary>
        /// варианты продолжительности операции с разделением на различные фиксированные интервалы по глубине
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DurationAnalysis"), DescriptionRes(typeof(Properties.Resources), "DurationAnalysisDesc")]
        public EFList<TrippingOptimization, TOOperationDuration> Durations
        {
            get
            {
                // Loaded on every read, like the other child lists.
                _Durations.LoadData();
                return _Durations;
            }
        }

        /// <summary>
        /// Создает данные по продолжительности операции
        /// </summary>
        public void BuildDurationAnalisys()
        {
            Durations.DeleteAll();
            Durations.BeginUpdate();
            try
            {
                // Variants are built only when the profile has at least two rows and its last row
                // has a positive speed.
                if (DataByDepth.Count > 1 && DataByDepth.LastOrDefault()._RunningSpeed > 0)

                {
                    var lPrevDepth = Math.Min(bitDepth._From, bitDepth._To);
                    // The closure turns depth and speed into ticks for the span since the previous
                    // depth, then moves lPrevDepth forward. It therefore depends on rows being
                    // summed in order and on lPrevDepth being reset to the range top before each
                    // pass. From 0 to 100 at 10 per minute gives 600 seconds, or 6,000,000,000
                    // ticks; a row with no speed adds nothing but still moves the depth.
                    Func<double, double, long> lDuration = (aDepth, aSpeed) =>
                    {
                        var lResult = 0L;
                        if (aSpeed > 0)
                        {
                            lResult = Convert.ToInt64(Math.Round((aDepth - lPrevDepth) / aSpeed * 60D) * 10000000);
                        }
                        lPrevDepth = aDepth;
                        return lResult;
                    };
                    // Stage count 0 holds the unsplit profile. The loop then splits the profile
                    // into 5 down to 1 stages with FindMaxSquare and sums each split the same way.
                    var lOriginDuration = DataByDepth.Sum(t => lDuration(t._Depth, t._RunningSpeed));
                    var lOriginItem = Durations.Add(true);
                    lOriginItem._StagesCount = 0;
                    lOriginItem._Duration = lOriginDuration;
                    for (int i = 5; i > 0; i--)
                    {
                        lPrevDepth = Math.Min(bitDepth._From, bitDepth._To);
                        var lDurationSeparated = FindMaxSquare(DataByDepth, t => t._Depth, t => t._RunningSpeed, i).Sum(t => lDuration(t.Key, t.Value));
                        var lItem = Durations.Add(true);
                        lItem._StagesCount = i;
                        lItem._Duration = lDurationSeparated;
                    }
                }
            }
            finally
            {
                Durations.EndUpdate();
            }
        }

        /// <summary>
        /// These property expressions are handed to the EFLists in the constructor; static
        /// initialisers run before the first instance is built.
        /// </summary>
        static private Expression<Func<TrippingOptimization, ICollection<SpeedAtDepth>>> dbProperty = t => t._DataByDepth;
        static private Expression<Func<TrippingOptimization, ICollection<OptSpeedMode>>> modesProperty = t => t._Modes;
        static private Expression<Func<TrippingOptimization, ICollection<TOOperationDuration>>> durationsProperty = t => t._Durations;
        /// <summary>
        /// массив дочерних объектов, для которых необходимо проверить корректность заполнения данных
        /// </summary>
        private static ChildValidator<TrippingOptimization>[] childValidators = new ChildValidator<TrippingOptimization>[]
        {
            new ChildValidator<TrippingOptimization>(
                vc => vc.ObjectInstance is IterationRange && vc.MemberName == "From",
                (o, vc) => (vc.ObjectInstance as IterationRange)._From <= o._BottomHoleMD,
                string.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.HoleDepth)
                ),
            new ChildValidator<TrippingOptimization>(
                vc => vc.ObjectInstance is IterationRange && vc.MemberName == "To",
                (o, vc) => (vc.ObjectInstance as IterationRange)._To <= o._BottomHoleMD,
                string.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.HoleDepth)
                ),
            new ChildValidator<TrippingOptimization>(
                vc => vc.ObjectInstance is BaseTrippingMode && vc.MemberName == "Velocity",
                (o, vc) => {
                    // A stage speed fails when any profile row in [top, bottom) allows less, for
                    // example a stage at 20 over rows allowing 18 and 25.
                    var lStart = (vc.ObjectInstance as BaseTrippingMode)._Top;
                    var lEnd = (vc.ObjectInstance as BaseTrippingMode)._Bottom;
                    return !o.DataByDepth.Any(t => t._Depth >= lStart && t._Depth < lEnd && t._RunningSpeed < (vc.ObjectInstance as BaseTrippingMode)._Velocity);
                },
                Properties.Resources.ColumnSpeedExceedMaximumAllowed
                )
        };

        /// <summary>
        /// тип окончания колонны
        /// </summary>
        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        /// <summary>
        /// тип окончания колонны
        /// </summary>
        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get
            {
                return _ColumnEnd;
            }

            set
            {
                // The stored value is copied into the tripping operation in CalculatorInitialized.
                SetValue(_ColumnEnd, value, v => this._ColumnEnd = v);
            }
        }

        
        /// <summary>
        /// валидация (проверка данных)
        /// после проверки данных текущего объекта - унаследованная валидация (проверка)
        /// </summary>
        /// <param name="aValidationContext">контекст валидации</param>
        /// <param name="aFailedChecks">список проблем после валидации</param>
        public override void ValidateChild(System.ComponentModel.DataAnnotations.ValidationContext aValidationContext, IList<System.ComponentModel.DataAnnotations.ValidationResult> aFailedChecks)
        {
            // This object's child rules are checked before the inherited ones, and both add to the
            // same failure list.
            ChildValidator<TrippingOptimization>.Validate(this, aValidationContext, childValidators, aFailedChecks);
            base.ValidateChild(aValidationContext, aFailedChecks);
        }
        protected override void InitialDataChanged()
        {
            // Only an existing calculator is refreshed: it is reinitialised, its tripping
            // operation is put at the deeper range end (From 500 and To 1500 give 1500), and it is
            // recalculated.
            if ((calculator != null))
            {
                InitializeSimulationProcess(ref calculator);
                if (calculator.Operations.Count > 0 && calculator.Operations[0] is OptTripping)
                    (calculator.Operations[0] as OptTripping)._BitPosition = Math.Max(BitDepth._From, BitDepth._To);
                calculator.Recalculate();
            }
        }

    }
}
