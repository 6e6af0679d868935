using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using MathNet.Numerics.LinearAlgebra.Double;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace SimulatorModel
{
    /// <summary>
    /// Значение расчетного параметра при расчете по закаченному объему
    /// </summary>
    public class FlowRateAtPumpedVolume : CustomEFObject, IComparable<FlowRateAtPumpedVolume>
    {
        public FlowRateAtPumpedVolume()
        {
            // Binds the record to the DataVsPumpedVolume list of its DisplacementOptimization
            // owner.
            this._Owner = new EFOwnership<DisplacementOptimization, FlowRateAtPumpedVolume>(this, ownerProperty, t => t.DataVsPumpedVolume);
        }

        /// <summary>
        /// Объем с начала закачки
        /// </summary>
        [Browsable(false)]
        public double _PumpedVolume { get; set; }

        /// <summary>
        /// Объем с начала закачки
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PumpedVolume")]
        public double PumpedVolume
        {
            get
            {
                // 5000 selects the volume unit used to convert from stored base units.
                return GetMeasured(_PumpedVolume, SimulatorContext.DomainIds.Volume);
            }
            set
            {
                SetMeasured(PumpedVolume, value, v => _PumpedVolume = v,SimulatorContext.DomainIds.Volume);
            }
        }

        /// <summary>
        /// Расход
        /// </summary>
        [Browsable(false)]
        public double _FlowRate { get; set; }

        /// <summary>
        /// Расход
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        public double FlowRate
        {
            get
            {
                // 17000 selects the flow rate unit for conversion.
                return GetMeasured(_FlowRate, SimulatorContext.DomainIds.FlowRate);
            }
            set
            {
                SetMeasured(FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate);
            }
        }

        /// <summary>
        /// Перепад в ОЗ
        /// </summary>
        [Browsable(false)]
        public double _DisbalancePressure { get; set; }
        /// <summary>
        /// Перепад в ОЗ
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PressureImbalance")]
        [DescriptionRes(typeof(Resources), "PressureImbalanceDesc")]
        public double DisbalancePressure
        {
            get
            {
                // Read only: pressures are calculation results, shown in the unit chosen by 9000.
                return GetMeasured(_DisbalancePressure, SimulatorContext.DomainIds.Pressure);
            }
        }

        /// <summary>
        /// Давление на стояке
        /// </summary>
        [Browsable(false)]
        public double _StandpipePressure { get; set; }
        /// <summary>
        /// Давление на стояке
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "StandpipePressure")]
        public double StandpipePressure
        {
            get
            {
                return GetMeasured(_StandpipePressure, SimulatorContext.DomainIds.Pressure);
            }
        }


        /// <summary>
        /// Расход на режиме
        /// </summary>
        [Browsable(false)]
        public double _ModeFlowRate { get; set; }

        /// <summary>
        /// Расход на режиме
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ModeFlowRate")]
        public double ModeFlowRate
        {
            get
            {
                // The flow rate set on the mode, as opposed to the computed FlowRate of this
                // point.
                return GetMeasured(_ModeFlowRate, SimulatorContext.DomainIds.FlowRate);
            }
        }

        #region Сulculated Results

        /// <summary>
        /// Значение ЭЦП на текущем шаге расчета закачки
        /// </summary>
        [Browsable(false)]
        public double? _ECDAtBottom { get; set; }


        /// <summary>
        /// Значение ЭЦП на текущем шаге расчета закачки
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ECDatBottom")]
        public double? ECDAtBottom
        {
            get
            {
                // 12000 selects the density unit; a null value stays null after conversion.
                return GetMeasured(_ECDAtBottom, SimulatorContext.DomainIds.Density);
            }
        }

        /// <summary>
        /// Значение ЭЦП на текущем шаге расчета закачки
        /// </summary>
        [Browsable(false)]
        public double? _ECDAtShoe { get; set; }


        /// <summary>
        /// Значение ЭЦП на текущем шаге расчета закачки
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ECDatShoe")]
        public double? ECDAtShoe
        {
            get
            {
                return GetMeasured(_ECDAtShoe, SimulatorContext.DomainIds.Density);
            }
        }

        #endregion

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DisplacementOptimization, FlowRateAtPumpedVolume> _Owner
        {
            get;
            set;
        }


        /// <summary>
        /// The owner key is held in the ownership helper, so the key and the owner reference cannot
        /// drift apart.
        /// </summary>
        [Browsable(false)]
        public long? _OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }

        [Browsable(false)]
        public DisplacementOptimization Owner
        {
            get
            {
                return this._Owner.Owner;
            }
            set
            {
                this._Owner.Owner = value;
            }
        }

        #region Static

        /// <summary>
        /// Property для метода GetOwner
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<FlowRateAtPumpedVolume, DisplacementOptimization>> ownerProperty = t => t.Owner;

        #endregion

        /// <summary>
        /// Records sort by pumped volume in base units, so sorting does not depend on display
        /// units; a null other throws.
        /// </summary>
        public int CompareTo(FlowRateAtPumpedVolume other)
        {
            return this._PumpedVolume.CompareTo(other._PumpedVolume);
        }


        /// <summary>
        /// Режим расхажива на котором достигается максимальный критерий
        /// </summary>
        [Browsable(false)]
        public MaxCriterion _MaxFRCriterion { get; set; }

        /// <summary>
        /// Режим расхажива на котором достигается максимальный критерий
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "MaxFRCriterion")]
        public MaxCriterion MaxFRCriterion
        {
            get
            {
                return _MaxFRCriterion;
            }
            set
            {

                // Goes through SetValue so a change raises property notification.
                SetValue(MaxFRCriterion, value, v => _MaxFRCriterion = v);
            }
        }

    }
}
