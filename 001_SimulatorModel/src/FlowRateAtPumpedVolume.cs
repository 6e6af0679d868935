/*
 * Holds one point of a displacement optimization's DataVsPumpedVolume series. At a given pumped
 * volume it records flow rate, mode flow rate, standpipe pressure, pressure imbalance, ECD at
 * bottom and at shoe, and a maximum flow-rate criterion. Each quantity is kept in an underscored
 * field in base units and shown through a property converted to current units by GetMeasured. Only
 * pumped volume, flow rate and the criterion have setters; the other properties are read-only in
 * display units. Points sort by pumped volume.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore.ValidationExt;
using Properties = SimulatorModel.Properties;

namespace SimulatorModel
{
    public class FlowRateAtPumpedVolume : CustomEFObject, IComparable<FlowRateAtPumpedVolume>
    {
        public FlowRateAtPumpedVolume()
        {
            _Owner = new EFOwnership<DisplacementOptimization, FlowRateAtPumpedVolume>(this,
                                  FlowRateAtPumpedVolume.ownerProperty, (t) => t.DataVsPumpedVolume);
        }

        [Browsable(false)]
        public double _PumpedVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PumpedVolume")]
        public double PumpedVolume
        {
            get { return GetMeasured(_PumpedVolume, (long)OilUnitsManager.Parameter.Volume); }
            set { SetMeasured(PumpedVolume, value, (double v) => { _PumpedVolume = v; }, (long)OilUnitsManager.Parameter.Volume); }
        }
        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        public double FlowRate
        {
            get { return GetMeasured(_FlowRate, (long)OilUnitsManager.Parameter.FlowRate); }
            set { SetMeasured(FlowRate, value, (double v) => { _FlowRate = v; }, (long)OilUnitsManager.Parameter.FlowRate); }
        }
        /// <summary>
        /// Stored value only; the DisbalancePressure property exposes it in pressure units and has
        /// no setter.
        /// </summary>
        [Browsable(false)]
        public double _DisbalancePressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureImbalance")]
        [DescriptionRes(typeof(Properties.Resources), "PressureImbalanceDesc")]
        public double DisbalancePressure
        {
            get { return GetMeasured(_DisbalancePressure, (long)OilUnitsManager.Parameter.Press); }
        }
        [Browsable(false)]
        public double _StandpipePressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StandpipePressure")]
        public double StandpipePressure
        {
            get { return GetMeasured(_StandpipePressure, (long)OilUnitsManager.Parameter.Press); }
        }
        [Browsable(false)]
        public double _ModeFlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ModeFlowRate")]
        public double ModeFlowRate
        {
            get { return GetMeasured(_ModeFlowRate, (long)OilUnitsManager.Parameter.FlowRate); }
        }
        /// <summary>
        /// Nullable, unlike the other results, so a point can carry no ECD value at the bottom.
        /// </summary>
        [Browsable(false)]
        public double? _ECDAtBottom { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ECDatBottom")]
        public double? ECDAtBottom
        {
            get { return GetMeasured(_ECDAtBottom, (long)OilUnitsManager.Parameter.Density); }
        }
        /// <summary>
        /// Nullable like the bottom ECD, so a point can carry no ECD value at the shoe.
        /// </summary>
        [Browsable(false)]
        public double? _ECDAtShoe { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ECDatShoe")]
        public double? ECDAtShoe
        {
            get { return GetMeasured(_ECDAtShoe, (long)OilUnitsManager.Parameter.Density); }
        }

        /// <summary>
        /// Built in the constructor with the owner expression and the owner's DataVsPumpedVolume
        /// list. Both _OwnerId and Owner read and write through this object.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DisplacementOptimization, FlowRateAtPumpedVolume> _Owner { get; set; }
        [Browsable(false)]
        public long? _OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }
        [Browsable(false)]
        public DisplacementOptimization Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        /// <summary>
        /// Passed to EFOwnership in the constructor, together with the accessor for the owner's
        /// list.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<FlowRateAtPumpedVolume, DisplacementOptimization>>
                   ownerProperty = t => t.Owner;

        /// <summary>
        /// Orders points by the stored base-unit pumped volume, and equal volumes compare as 0. The
        /// other point must not be null, because its field is read directly.
        /// </summary>
        public int CompareTo(FlowRateAtPumpedVolume other)
        {
            return _PumpedVolume.CompareTo(other._PumpedVolume);
        }

        /// <summary>
        /// Kept as is, with no unit conversion; the setter goes through SetValue and not
        /// SetMeasured.
        /// </summary>
        [Browsable(false)]
        public MaxCriterion _MaxFRCriterion { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxFRCriterion")]
        public MaxCriterion MaxFRCriterion
        {
            get
            {
                return _MaxFRCriterion;
            }
            set
            {
                SetValue(MaxFRCriterion, value, v => _MaxFRCriterion = v);
            }
        }
    }
}
