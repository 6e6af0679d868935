/*
 * A table row of hydraulics results for one pump flow rate, owned by a BitJetsOptimization.
 * ReadData copies the flow rate, pressure losses and ECDs at bit and shoe from a finished
 * SimulationProcess. It then derives an optimal bit flow area from the stand pipe pressure left
 * after those losses. Rows sort by flow rate, and the row serves as IHydraulicsSummaryOwner, so
 * its summary draws TFA, mud weight and hole size from the row and its owner. DataAtFlowRate is
 * the concrete row kept in the owner's DataByFlowRate list.
 */
using EFCore;
using MathNet.Numerics.LinearAlgebra;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using CalcLibrary;

namespace SimulatorModel
{
    using SimulatorModel.Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EFCore;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq.Expressions;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel;
    using CalcLibrary;

    /// <summary>
    /// Таблица данных, зависящих только от расхода на насосах
    /// </summary>
    public abstract class CustomDataAtFlowRate<U>: CustomEFObject, IHydraulicsSummaryOwner, IComparable<CustomDataAtFlowRate<U>> where U : CustomDataAtFlowRate<U>, new()
    {
        /// <summary>
        /// Shared by derived constructors, which pass it to EFOwnership so each row type U links to
        /// its Owner property.
        /// </summary>
        protected static Expression<Func<U, BitJetsOptimization>> ownerProperty
            = t => t.Owner;

        /// <summary>
        /// Created once with this row as its owner and never replaced; its setter copies values in
        /// instead.
        /// </summary>
        private HydraulicsSummary hydraulicsSummary;

        public CustomDataAtFlowRate()
        {
            hydraulicsSummary = new HydraulicsSummary(this);
        }

        #region EFProperties

        #region EFOwnership Owner

        /// <summary>
        /// The current owner of the MEMObject.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFOwnership<BitJetsOptimization, U> _Owner { get; set; }

        /// <summary>
        /// Id of the current owner of this ESObject
        /// </summary>
        [Browsable(false)]
        public long? OwnerId
        {
            // _Owner is assigned only in derived constructors, so these accessors depend on a
            // concrete subclass having set it.
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        /// <summary>
        /// The current owner of the MEMObject.
        /// </summary>
        [Browsable(false)]
        public BitJetsOptimization Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        #endregion

        #region flow rate

        /// <summary>
        /// Stored value in source units; FlowRate converts it with unit domain 17000 for display
        /// and input.
        /// </summary>
        [Browsable(false)]
        public double _FlowRate { get; set; }

        /// <summary>
        /// Pump flow rate
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.FlowRate))]
        public double FlowRate
        {
            get { return GetMeasured(_FlowRate, 17000); }
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, 17000); }
        }
        #endregion

        #region TFA
        [Browsable(false)]
        public double _TFA { get; set; }

        /// <summary>
        /// Bit total flow area
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.TFA))]
        public double TFA
        {
            // TFA uses unit domain 15000, the same one VariableFlowArea uses for flow area.
            get { return GetMeasured(_TFA, 15000); }
            set { SetMeasured(TFA, value, v => _TFA = v, 15000); }
        }
        #endregion

        #region HydraulicsSummary

        /// <summary>
        /// Summary of pressure losses
        /// </summary>
        [DisplayNameRes(typeof(Resources), nameof(Resources.BitHydraulicsPressureLosses))]
        public HydraulicsSummary HydraulicsSummary
        {
            get { return hydraulicsSummary; }
            // Copying through ReadFrom keeps the existing summary object, and with it its link
            // back to this row.
            private set
            {
                hydraulicsSummary.ReadFrom(value);
            }
        }
        #endregion

        #region ECD

        #region ECDAtBit
        [Browsable(false)]
        public double? _ECDAtBit { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.ECDatBit))]
        public double? ECDAtBit
        {
            // Read-only; the stored ECD values are filled only by ReadData.
            get { return GetMeasured(_ECDAtBit, 12000); }
        }
        #endregion

        #region ECDAtShoe
        [Browsable(false)]
        public double? _ECDAtShoe { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.ECDatShoe))]
        public double? ECDAtShoe
        {
            get { return GetMeasured(_ECDAtShoe, 12000); }
        }
        #endregion

        #endregion

        #endregion

        #region public methods

        public void ReadData(SimulationProcess aSP)
        {
            _FlowRate = aSP.DrillingParameters._FlowRate;

            // Must run before the pressure budget below, which reads the losses from this summary.
            HydraulicsSummary.ReadFrom(aSP.HydraulicsSummary);

            // Pressure left for the bit: the rig's maximum stand pipe pressure minus annulus,
            // downhole equipment, drill string and surface losses; e.g. 25000 − 5000 − 3000 − 8000
            // − 2000 = 7000.
            double spp = aSP.Project.Rig._MaxStandPipePressure - HydraulicsSummary._AnnulusPressureLoss -
                HydraulicsSummary._DownholeEquipmentPressureLosses - this.HydraulicsSummary._DrillStringPressureLoss - HydraulicsSummary._SurfaceEquipmentPressureLoss;

            // With no pressure left, no bit area can be optimized, so TFA is zero.
            if (spp>0)
            {
                // Takes the depth row at the bit position for its mud weight; with no row
                // flagged, TFA is zero.
                var dd = aSP.DataByDepth.FirstOrDefault(t => t.BitPosition);
                _TFA = dd != null ? CalcLibrary.Hydraulic.Calculator.Bit.GetOptimalTFA(_FlowRate, dd.InsidePipe.mudInside._MudWeight, spp) : 0;
            }
            else
            {
                _TFA = 0;
            }

            _ECDAtBit = aSP.DensitiesAtBottom._ECD;
            _ECDAtShoe = aSP.DensitiesAtShoe._ECD;
        }

        #endregion

        #region IComparable<OptimizationData> Members

        public int CompareTo(CustomDataAtFlowRate<U> other)
        {
            // Orders by stored flow rate only; rows at the same rate compare as equal.
            return _FlowRate.CompareTo(other._FlowRate);
        }

        #endregion

        #region IHydraulicsSummaryOwner Members

        double IHydraulicsSummaryOwner._TFA => this._TFA;

        double IHydraulicsSummaryOwner._MudWeight
        {
            get
            {
                // Uses the first fluid in the owner's hole; with none, mud weight is reported as
                // 0.
                if (this.Owner.FluidsInHole.FirstOrDefault() != null)
                    return this.Owner.FluidsInHole.FirstOrDefault().Fluid._MudWeight;
                return 0;
            }
        }

        double IHydraulicsSummaryOwner._HoleSize
        {
            get
            {
                // An unknown bit size becomes 0 through GetValueOrDefault.
                return DrillString._GetBitSize(Owner.DrillString, Owner.Interval, true).GetValueOrDefault();
            }
        }

        #endregion
    }

    public class DataAtFlowRate : CustomDataAtFlowRate<DataAtFlowRate>
    {
        public DataAtFlowRate()
        {
            // The owner link points at the owner's DataByFlowRate collection.
            this._Owner = new EFOwnership<BitJetsOptimization, DataAtFlowRate>(this, ownerProperty, t => t.DataByFlowRate);
        }
    }
}
