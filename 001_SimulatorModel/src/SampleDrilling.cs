/*
 * Models one uninterrupted drilling segment with constant parameters, as built by
 * Drilling.SubOperations for each stretch between stand boundaries. Its duration follows from
 * progress and ROP, and progress grows linearly with time up to that duration. Write fills the
 * drilling parameters, including back pressure and differential pressure. AddMudData adds the
 * pumped volume to the last pumped mud in the same way Circulation does. It is not mapped to a
 * table.
 */
using EFCore;
using EFCore.ValidationExt;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    [NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), nameof(Drilling))]
    public class SampleDrilling : DrillingOperation
    {
        [Browsable(false)]
        public double _DrillingProgress { get; set; }

        [NotMapped]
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
        public DrillingMode _Mode { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(DrillingMode))]
        public DrillingMode Mode
        {
            // Read-only and returns the stored _Mode as copied from the parent. It is not
            // recomputed from the drill column.
            get { return _Mode; }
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

        /// <summary>
        /// The Drilling initializer does not set this value, so segments built there keep the
        /// default of zero.
        /// </summary>
        [Browsable(false)]
        public double _BackPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(BackPressure))]
        public double BackPressure
        {
            get { return GetMeasured(() => _BackPressure, SystemUnit.Pressure); }
            set { SetMeasured(BackPressure, value, v => _BackPressure = v, SystemUnit.Pressure); }
        }

        [NotMapped]
        public override double _OperationProgress
        {
            get { return _DrillingProgress; }
        }

        [NotMapped]
        public override TimeSpan _OperationDuration
        {
            // Progress divided by ROP gives hours, which are converted to whole seconds. For
            // example, progress 20 at ROP 15 is 1.333 h, or 4800 s. It is zero when _ROP is not
            // above zero.
            get
            {
                if (_ROP > 0)
                    return TimeSpan.FromSeconds(Math.Round(_DrillingProgress / _ROP * 3600.0));
                return TimeSpan.Zero;
            }
        }

        public override string Description
        {
            // Passes the Mode enum value straight to the format string, whereas Drilling looks up
            // its description name.
            get { return String.Format(Properties.Resources.ModeROPFlowRate_F5, Mode, EFCore.Domain.GetCurrentOUMSymbol(Context, SystemUnit.ROP), ROP, EFCore.Domain.GetCurrentOUMSymbol(Context, SystemUnit.FlowRate), FlowRate); }
        }

        /// <summary>
        /// Returns zero at time zero and _ROP × hours in between. For example, at ROP 15 and 40
        /// minutes it returns 10.
        /// </summary>
        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            if (aAtTime == TimeSpan.Zero)
                return 0;
            // At or past the end it returns the stored progress exactly. The duration was rounded
            // to whole seconds, so ROP × duration may differ slightly from it.
            if (aAtTime >= _OperationDuration)
                return _DrillingProgress;
            return _ROP * aAtTime.TotalHours;
        }


        public override string OperationName
        {
            get { return Properties.Resources.Drilling; }
        }
        internal override void Write(DrillingParameters aDrillingParameters)
        {
            // Copies the stored underscore values in base units, not the converted display values.
            aDrillingParameters._FlowRate = _FlowRate;
            aDrillingParameters._RPM = _RPM;
            aDrillingParameters._ROP = _ROP;
            aDrillingParameters._BackPressure = _BackPressure;
            aDrillingParameters._DifferentialPressure = _DifferentialPressure;
        }
        public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
            // Clamps to this segment's duration, so a request past its end adds the volume for the
            // whole segment. For example, with _FlowRate 2 and 30 minutes the volume is 60.
            if (aAtTime >= _OperationDuration)
                aAtTime = _OperationDuration;
            // When no mud has been pumped yet, nothing is added.
            if (aSP.PumpedMuds.Any())
                aSP.PumpedMuds.LastOrDefault()._Volume += _FlowRate * aAtTime.TotalMinutes;
        }
    }
}
