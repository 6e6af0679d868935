/*
 * Models a drilled interval defined by progress, rate of penetration, flow rate and optional
 * circulation and connection pauses. SubOperations lazily splits the interval at stand boundaries
 * into SampleDrilling segments, with Circulation and Connection steps placed between them.
 * Duration, progress, next step, activity and mud volume are all answered by walking that list.
 * The time is reduced by each earlier step's duration as the walk goes on. Any property change
 * drops the cached list, so it is rebuilt from current values on the next access.
 */
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    [Table("DO_Drilling")]
    [DisplayNameRes(typeof(Properties.Resources), nameof(Drilling))]
    public class Drilling : DrillingOperation
    {
        [Browsable(false)]
        public double _DrillingProgress { get; set; }

        [NotMapped]
        [GreaterThan(0.0)]
        [DisplayNameRes(typeof(Properties.Resources), nameof(DrillingProgress))]
        public double DrillingProgress
        {
            get { return GetMeasured(() => _DrillingProgress, SystemUnit.Length); }
            set { SetMeasured(DrillingProgress, value, v => _DrillingProgress = v, SystemUnit.Length); }
        }

        [Browsable(false)]
        public double _ROP { get; set; }

        [NotMapped]
        [GreaterThan(0.0)]
        [DisplayNameRes(typeof(Properties.Resources), nameof(ROP))]
        public double ROP
        {
            get { return GetMeasured(() => _ROP, SystemUnit.ROP); }
            set { SetMeasured(ROP, value, v => _ROP = v, SystemUnit.ROP); }
        }

        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(FlowRate))]
        [GreaterThan(0.0)]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, SystemUnit.FlowRate); }
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, SystemUnit.FlowRate); }
        }

        [Browsable(false)]
        public TimeSpan _ConnectionTime { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(ConnectionTime))]
        [DescriptionRes(typeof(Properties.Resources), "ConnectionTimeDesc")]
        public TimeSpan ConnectionTime
        {
            get { return _ConnectionTime; }
            set { SetValue(ConnectionTime, value, v => _ConnectionTime = v); }
        }
        [Browsable(false)]
        public TimeSpan _CirculationTime { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(CirculationTime))]
        [DescriptionRes(typeof(Properties.Resources), "CirculationTimeDesc")]
        public TimeSpan CirculationTime
        {
            get { return _CirculationTime; }
            set { SetValue(CirculationTime, value, v => _CirculationTime = v); }
        }

        [Browsable(false)]
        public DrillingMode _Mode { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(DrillingMode))]
        public DrillingMode Mode
        {
            // Derived from the drill column, not from the stored _Mode. With no column the mode is
            // Unknown. If any section's pipe type has _SystemId 5000, the mode is Combine when
            // _RPM is above zero and Sliding otherwise. All other columns give Rotary.
            get
            {
                var lSimulatorProcess = DrillingProcess as SimulationProcess;
                if (lSimulatorProcess.Column == null)
                    return DrillingMode.Unknown;
                if (lSimulatorProcess.Column.Sections.Any(t => t.Pipe != null && t.Pipe.PipeType._SystemId == 5000))
                {
                    if (_RPM > 0)
                        return DrillingMode.Combine;
                    return DrillingMode.Sliding;
                }
                return DrillingMode.Rotary;
            }
        }

        [Browsable(false)]
        public double _WOB { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "WeightOnBit")]
        public double WOB
        {
            get { return GetMeasured(() => _WOB, SystemUnit.Load); }
            set { SetMeasured(WOB, value, v => _WOB = v, SystemUnit.Load); }
        }

        [Browsable(false)]
        public double _RPM { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(RPM))]
        public double RPM
        {
            get { return _RPM; }
            set { SetValue(RPM, value, v => _RPM = v); }
        }

        [Browsable(false)]
        public double _DifferentialPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(DifferentialPressure))]
        public double DifferentialPressure
        {
            get { return GetMeasured(() => _DifferentialPressure, SystemUnit.Pressure); }
            set { SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, SystemUnit.Pressure); }
        }

        [NotMapped]
        public override double _OperationProgress
        {
            get { return _DrillingProgress; }
        }

        /// <summary>
        /// Counts the stands touched by the interval. For example, with stand length 30, initial
        /// depth 100 and progress 50, the start is floor(100/30)=3 and the finish is
        /// ceil(150/30)=5, giving 2. A stand length of zero gives 0.
        /// </summary>
        private int GetStandsCount()
        {

            if (DrillingProcess._StandLength != 0)
            {
                int lStart = (int)Math.Floor(_InitialDepth / DrillingProcess._StandLength);
                int lFinish = (int)Math.Ceiling((_InitialDepth + _DrillingProgress) / DrillingProcess._StandLength);
                return lFinish - lStart;
            }

            return 0;
        }

        /// <summary>
        /// The sum of the sub-operation durations in seconds. It is zero when SubOperations is
        /// empty, as it is when _ROP is not above zero.
        /// </summary>
        [NotMapped]
        public override TimeSpan _OperationDuration
        {
            get
            {
                return TimeSpan.FromSeconds(SubOperations.Sum(t => t._OperationDuration.TotalSeconds));
            }
        }

        public override string Description
        {
            get
            {
                // The enum's integer value indexes the array of description names to get the mode
                // text.
                var lMode = CalcLibrary.EnumDescriptionConverter.GetNames(typeof(DrillingMode))[System.Convert.ToInt32(Mode)];
                return String.Format(Properties.Resources.ModeROPFlowRate_F5, lMode, EFCore.Domain.GetCurrentOUMSymbol(Context, SystemUnit.ROP), ROP, EFCore.Domain.GetCurrentOUMSymbol(Context, SystemUnit.FlowRate), FlowRate);
            }
        }

        public override double GetBitPosition(TimeSpan aAtTime)
        {
            return _InitialDepth + GetDrillingProgress(aAtTime);
        }

        /// <summary>
        /// Returns zero at time zero and the full progress once the time reaches the duration.
        /// Otherwise it adds each sub-operation's progress at the time remaining and stops at the
        /// step that contains the time. For example, with steps of 1200 s drilling, 600 s
        /// circulation, 300 s connection and 1800 s drilling, a time of 2400 s takes the full first
        /// segment, passes the two pauses, and adds _ROP × 300/3600 from the second segment.
        /// </summary>
        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            if (aAtTime == TimeSpan.Zero)
                return 0;

            if (aAtTime >= _OperationDuration)
                return _DrillingProgress;

            double lResult = 0;
            foreach (DrillingOperation lSubOperation in SubOperations)
            {
                lResult += lSubOperation.GetDrillingProgress(aAtTime);
                // Uses <=, so a time that falls exactly on a boundary counts within the earlier
                // step.
                if (aAtTime <= lSubOperation._OperationDuration)
                    break;
                aAtTime -= lSubOperation._OperationDuration;
            }
            return lResult;
        }

        /// <summary>
        /// Hands off to the sub-operation that contains the time, using a strict &lt;. A time on a
        /// boundary therefore goes to the next step, unlike GetActivity and GetDrillingProgress.
        /// Past the end it returns zero.
        /// </summary>
        public override TimeSpan GetNextStep(TimeSpan aAtTime, TimeSpan aRequired)
        {
            foreach (DrillingOperation lSubOperation in SubOperations)
            {
                if (aAtTime < lSubOperation._OperationDuration)
                    return lSubOperation.GetNextStep(aAtTime, aRequired);
                aAtTime -= lSubOperation._OperationDuration;
            }

            return TimeSpan.Zero;
        }

        /// <summary>
        /// Cache for SubOperations. It is null until first read and is reset in _PropertyChanged.
        /// </summary>
        private List<DrillingOperation> subOperations;

        [NotMapped]
        public List<DrillingOperation> SubOperations
        {
            get
            {
                if (subOperations == null)
                {
                    subOperations = new List<DrillingOperation>();

                    if (_ROP > 0)
                    {

                        // By default one step covers the whole progress. When there are pauses and
                        // a stand length, the first step instead ends at the next stand boundary.
                        // For example, with initial depth 100 and stand length 30, it is
                        // ceil(100/30)×30−100 = 20.
                        double lStepProgress = _DrillingProgress;
                        if (_ConnectionTime != TimeSpan.Zero || _CirculationTime != TimeSpan.Zero)
                        {
                            if (DrillingProcess._StandLength > 0)
                                lStepProgress = Math.Ceiling(_InitialDepth / DrillingProcess._StandLength) * DrillingProcess._StandLength - _InitialDepth;
                        }
                        double lProgressLeft = _DrillingProgress;
                        // With progress 50 and the 20 and 30 values above, the first pass adds a
                        // 20 segment followed by the pauses, and the second pass adds a 30
                        // segment. No pauses follow the last segment, because there the step
                        // equals the progress left.
                        while (lProgressLeft > 0)
                        {
                            lStepProgress = Math.Min(lProgressLeft, lStepProgress);
                            // Skips a segment whose duration rounds to zero seconds, but its
                            // progress is still subtracted below. When the initial depth already
                            // sits on a stand boundary, the first step is 0, so only the pauses
                            // are added before the first full stand.
                            if (TimeSpan.FromSeconds(Math.Round(lStepProgress / _ROP * 3600.0)) > TimeSpan.Zero)
                                subOperations.Add(new SampleDrilling
                                {
                                    _DrillingProgress = lStepProgress,
                                    _Mode = _Mode,
                                    _FlowRate = _FlowRate,
                                    _ROP = _ROP,
                                    _RPM = _RPM,
                                    _WOB = _WOB,
                                    _DifferentialPressure = _DifferentialPressure,
                                    DrillingProcess = DrillingProcess
                                });

                            // Pauses are inserted only when progress remains after this step, and
                            // circulation always comes before connection.
                            if (lStepProgress != lProgressLeft)
                            {
                                if (_CirculationTime > TimeSpan.Zero)
                                    subOperations.Add(new Circulation
                                    {
                                        _CirculationTime = _CirculationTime.Ticks,
                                        _FlowRate = _FlowRate,
                                        _RPM = _RPM,
                                        DrillingProcess = DrillingProcess
                                    });
                                if (_ConnectionTime > TimeSpan.Zero)
                                    subOperations.Add(new Connection
                                    {
                                        _ConnectionTime = _ConnectionTime,
                                        DrillingProcess = DrillingProcess
                                    });
                            }
                            lProgressLeft -= lStepProgress;
                            // Every step after the first is one full stand length, trimmed to the
                            // progress left at the top of the loop.
                            lStepProgress = DrillingProcess._StandLength;
                        }
                    }
                }
                return subOperations;
            }
        }
        /// <summary>
        /// Returns the leaf activity that contains the time, with a boundary time belonging to the
        /// earlier step. Past the end of all sub-operations it returns null.
        /// </summary>
        public override DrillingOperation GetActivity(TimeSpan aAtTime)
        {
            foreach (DrillingOperation lSubOperation in SubOperations)
            {
                if (aAtTime <= lSubOperation._OperationDuration)
                    return lSubOperation.GetActivity(aAtTime);
                aAtTime -= lSubOperation._OperationDuration;
            }
            return null;
        }

        public override string OperationName
        {
            get { return Properties.Resources.Drilling; }
        }

        /// <summary>
        /// Writes flow rate, RPM and ROP only. Back pressure and differential pressure are written
        /// by the SampleDrilling segments.
        /// </summary>
        internal override void Write(DrillingParameters aDrillingParameters)
        {
            aDrillingParameters._FlowRate = _FlowRate;
            aDrillingParameters._RPM = _RPM;
            aDrillingParameters._ROP = _ROP;
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Any property change invalidates the cached split, so the next read of SubOperations
            // rebuilds it from current values.
            subOperations = null;
            // Mode depends on _RPM, so an RPM change also raises a notice for Mode before the
            // original change is forwarded.
            if (aProperty.PropertyName.Equals(nameof(RPM)))
                base._PropertyChanged(new SkipItemChanged(nameof(Mode)));
            base._PropertyChanged(aProperty);
        }
        /// <summary>
        /// Forwards the time to each sub-operation in turn, relative to that step's start, and
        /// stops at the step that contains it. Each step clamps the time to its own duration.
        /// </summary>
        public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
            foreach (DrillingOperation lSubOperation in SubOperations)
            {
                lSubOperation.AddMudData(aAtTime, aSP);
                if (aAtTime <= lSubOperation._OperationDuration)
                    break;
                aAtTime -= lSubOperation._OperationDuration;
            }
        }

        public override void HandleError(SimulationProcess aProcess)
        {
            base.HandleError(aProcess);
            // Adds the DrillingStandLength error after the base checks.
            SimulationError.HandleError(aProcess, new DrillingStandLength(this), true);
        }
    }
}
