/*
 * One row of a TrippingOptimization's per-depth table, DataByDepth. It pairs a depth with running
 * speeds, a flow rate, a criterion for maximum speed, and results such as annulus pressure loss,
 * hole and string volumes, and ECD at bottom and shoe. Values are stored raw in underscore
 * properties, and the wrappers pass them to GetMeasured by value; the settable ones go through
 * SetMeasured. Rows compare by raw depth, so a sorted list orders them from shallow to deep.
 */
using CalcLibrary;
using EFCore;
using MathNet.Numerics;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class SpeedAtDepth : CustomEFObject, IComparable<SpeedAtDepth>
    {
        public SpeedAtDepth()
        {
            _Owner = new EFOwnership<TrippingOptimization, SpeedAtDepth>(this, ownerProperty, t => t.DataByDepth);
        }

        [Browsable(false)]
        public double _Depth { get; set; }
        [NotMapped]
        public double Depth
        {
            get => GetMeasured(_Depth, MeasureType.Length);
            // Like the other setters, this one passes the displayed value rather than the
            // raw stored one as the old value.
            set => SetMeasured(Depth, value, (v) => _Depth = v, MeasureType.Length);
        }

        [Browsable(false)]
        public double _RunningSpeed { get; set; }
        [NotMapped]
        public double RunningSpeed
        {
            get => GetMeasured(_RunningSpeed, MeasureType.Speed);
            set => SetMeasured(RunningSpeed, value, (v) => _RunningSpeed = v, MeasureType.Speed);
        }

        [Browsable(false)]
        public double _ModeRunningSpeed { get; set; }
        [NotMapped]
        public double ModeRunningSpeed
        {
            get => GetMeasured(_ModeRunningSpeed, MeasureType.Speed);
            set => SetMeasured(ModeRunningSpeed, value, (v) => _ModeRunningSpeed = v, MeasureType.Speed);
        }

        [Browsable(false)]
        public double _AnnulusPressureLoss { get; set; }
        [NotMapped]
        public double AnnulusPressureLoss => GetMeasured(_AnnulusPressureLoss, MeasureType.Pressure);

        [Browsable(false)]
        public double _HoleVolume { get; set; }
        [NotMapped]
        public double HoleVolume => GetMeasured(_HoleVolume, MeasureType.Volume);

        [Browsable(false)]
        public double _DrillStringVolume { get; set; }
        [NotMapped]
        public double DrillStringVolume => GetMeasured(_DrillStringVolume, MeasureType.Volume);

        /// <summary>
        /// The ECD values are nullable and stay null until they are set; the wrappers hand the
        /// nullable value to GetMeasured as it is.
        /// </summary>
        [Browsable(false)]
        public double? _ECDAtBottom { get; set; }
        [NotMapped]
        public double? ECDAtBottom => GetMeasured(_ECDAtBottom, MeasureType.Density);

        [Browsable(false)]
        public double? _ECDAtShoe { get; set; }
        [NotMapped]
        public double? ECDAtShoe => GetMeasured(_ECDAtShoe, MeasureType.Density);

        /// <summary>
        /// Unlike the other results, overbalance pressure has no measured wrapper and can only be
        /// reached raw.
        /// </summary>
        [Browsable(false)]
        public double? _OverBalancePressure { get; set; }

        [NotMapped]
        public EFOwnership<TrippingOptimization, SpeedAtDepth> _Owner { get; set; }
        /// <summary>
        /// OwnerId and Owner both delegate to _Owner, so setting either one updates the same link.
        /// </summary>
        public long? OwnerId { get => _Owner.OwnerId; set => _Owner.OwnerId = value; }
        public TrippingOptimization Owner { get => _Owner.Owner; set => _Owner.Owner = value; }
        /// <summary>
        /// Compares raw depths with double.CompareTo: depths 500 and 800 give a negative result and
        /// equal depths give 0; a null other throws.
        /// </summary>
        public int CompareTo(SpeedAtDepth other) => _Depth.CompareTo(other._Depth);
        private static Expression<Func<SpeedAtDepth, TrippingOptimization>> ownerProperty = t => t.Owner;

        [Browsable(false)]
        public MaxCriterion _MaxSpeedCriterion { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "MaxFRCriterion")]
        public MaxCriterion MaxSpeedCriterion
        {
            get => _MaxSpeedCriterion;
            // The value is set through SetValue rather than SetMeasured, as no measure type
            // applies to it.
            set => SetValue(MaxSpeedCriterion, value, v => _MaxSpeedCriterion = v);
        }

        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        public double FlowRate
        {
            get => GetMeasured(_FlowRate, MeasureType.CirculationRate);
            set => SetMeasured(FlowRate, value, (v) => _FlowRate = v, MeasureType.CirculationRate);
        }
    }
}
