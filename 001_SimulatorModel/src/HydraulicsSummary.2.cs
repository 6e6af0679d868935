/*
 * Holds a hydraulics result. Component pressure losses are stored, while the bit figures are
 * computed on each read from the data source's flow area, flow rate, mud weight and hole size.
 * Most figures come as a raw underscored property plus a displayed counterpart converted by
 * GetMeasured. Totals, standpipe pressure and hydraulic power are sums over the components, with
 * the bit loss counted as 0 when it is unavailable. A row type lists the per-component split, and
 * a second complex type stores hole-cleaning results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
    [ComplexType]
    [DisplayNameRes(typeof(Properties.Resources), "HydraulicsSummary")]
    [DescriptionRes(typeof(Properties.Resources), "HydraulicsSummaryDesc")]
    public class HydraulicsSummary : EFCore.CustomEFObject
    {
        /// <summary>
        /// Supplies the inputs for every computed bit figure, _HydraulicPower and GetOwner. The
        /// parameterless constructor leaves it null, so it must be assigned before any of those are
        /// read.
        /// </summary>
        public IHydraulicsSummaryOwner dataSource;

        public HydraulicsSummary()
        {
        }

        public HydraulicsSummary(IHydraulicsSummaryOwner aDataSource)
        {
            dataSource = aDataSource;
        }

        /// <summary>
        /// Stored component losses keep their raw value as set, and each display property converts
        /// it on every read.
        /// </summary>
        [Browsable(false)]
        public double _SurfaceEquipmentPressureLoss { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SurfaceEquipmentPressureLosses")]
        public double SurfaceEquipmentPressureLoss { get { return GetMeasured(() => _SurfaceEquipmentPressureLoss, 9000); } }

        [Browsable(false)]
        public double _DrillStringPressureLoss { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DrillStringPressureLosses")]
        public double DrillStringPressureLoss { get { return GetMeasured(() => _DrillStringPressureLoss, 9000); } }

        [Browsable(false)]
        public double _DownholeEquipmentPressureLosses { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DownholeEquipmentPressureLosses")]
        public double DownholeEquipmentPressureLosses { get { return GetMeasured(() => _DownholeEquipmentPressureLosses, 9000); } }

        /// <summary>
        /// Rejects a zero total flow area with an exception before the library call. TFA is passed
        /// as stored here, whereas GetJetsVelocity divides it by 1e6.
        /// </summary>
        double GetBitPressureLoss()
        {
            if (dataSource._TFA == 0)
                throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);

            return CalcLibrary.Hydraulic.Calculator.Bit.PressureLoss(dataSource._TFA, dataSource._FlowRate, 
                dataSource._MudWeight);
        }

        /// <summary>
        /// Goes through GetCalculated on every read rather than being stored. The result is
        /// nullable, and the sums below treat a null as 0.
        /// </summary>
        [Browsable(false)]
        public double? _BitPressureLoss { get { return GetCalculated(GetBitPressureLoss); } }

        [DisplayNameRes(typeof(Properties.Resources), "PressureLossOnBit")]
        public double? BitPressureLoss { get { return GetMeasured(_BitPressureLoss, 9000); } }

        [Browsable(false)]
        public double _AnnulusPressureLoss { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AnnulusPressureLosses")]
        public double AnnulusPressureLoss { get { return GetMeasured(() => _AnnulusPressureLoss, 9000); } }

        /// <summary>
        /// Raw sum of all five component losses, where a missing bit loss adds nothing; for
        /// example, 100 + 800 + null + 300 + 50 = 1250.
        /// </summary>
        [Browsable(false)]
        public double _TotalPressureLoss
        {
            get
            {
                return _SurfaceEquipmentPressureLoss + _DrillStringPressureLoss + (_BitPressureLoss ?? 0) + _AnnulusPressureLoss + _DownholeEquipmentPressureLosses;
            }
        }

        /// <summary>
        /// Adds the already converted component values rather than converting the raw total, so it
        /// needs no domain id of its own.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TotalPressureLosses")]
        public double TotalPressureLoss
        {
            get
            {
                return SurfaceEquipmentPressureLoss + DrillStringPressureLoss + (BitPressureLoss ?? 0) + AnnulusPressureLoss + DownholeEquipmentPressureLosses;
            }
        }

        /// <summary>
        /// The imbalance is stored rather than derived and feeds only the standpipe pressure.
        /// </summary>
        [Browsable(false)]
        public double _PressureImbalance { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureImbalance")]
        [DescriptionRes(typeof(Properties.Resources), "PressureImbalanceDesc")]
        public double PressureImbalance { get { return GetMeasured(() => _PressureImbalance, 9000); } }

        /// <summary>
        /// Standpipe pressure is the imbalance plus the total loss; for example, imbalance 200 and
        /// total 1250 give 1450.
        /// </summary>
        [Browsable(false)]
        public double _StandPipePressure
        {
            get
            {
                return _PressureImbalance + _TotalPressureLoss;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "StandpipePressure")]
        public double StandPipePressure
        {
            get
            {
                return PressureImbalance + TotalPressureLoss;
            }
        }

        /// <summary>
        /// Throws on a zero flow area, then divides TFA by 1e6 before asking the library for a
        /// velocity.
        /// </summary>
        double GetJetsVelocity()
        {
            if (dataSource._TFA == 0)
                throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);

            return CalcLibrary.Hydraulic.Calculator.GetVelocity(dataSource._TFA / 1e6, dataSource._FlowRate);
        }

        [Browsable(false)]
        public double? _JetsVelocity { get { return GetCalculated(GetJetsVelocity); } }

        [DisplayNameRes(typeof(Properties.Resources), "JetsVelocity")]
        public double? JetsVelocity { get { return GetMeasured(_JetsVelocity, 29000); } }

        /// <summary>
        /// Gives the bit's share of the total in percent from displayed values; for example, a bit
        /// loss of 400 out of 1600 gives 25. Returns null when the bit loss is unavailable or the
        /// total is not positive.
        /// </summary>
        [Browsable(false)]
        public double? _PercentsLossOnBit
        {
            get
            {
                var pressureLossOnBit = BitPressureLoss;
                if (pressureLossOnBit.HasValue && TotalPressureLoss > 0)
                {
                    pressureLossOnBit = BitPressureLoss;
                    return pressureLossOnBit.Value / TotalPressureLoss * 100;
                }

                return null;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureLossOnBit")]
        public double? PercentsLossOnBit { get { return GetMeasured(_PercentsLossOnBit, 25000); } }

        /// <summary>
        /// Checks for a zero flow area, then converts the library's force with newton_to_kgf.
        /// </summary>
        public double GetJetImpactForce()
        {
            if (dataSource._TFA == 0)
                throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);

            return CalcLibrary.Converter.Force.newton_to_kgf(CalcLibrary.Hydraulic.Calculator.Bit.JetImpactForce(dataSource._TFA, dataSource._FlowRate, dataSource._MudWeight));
        }

        [Browsable(false)]
        public double? _JetImpactForce { get { return GetCalculated(GetJetImpactForce); } }

        [DisplayNameRes(typeof(Properties.Resources), "JetImpactForce")]
        public double? JetImpactForce { get { return GetMeasured(_JetImpactForce, 18000); } }

        /// <summary>
        /// Has no area check of its own, because GetBitPressureLoss throws on a zero flow area
        /// first.
        /// </summary>
        double GetBitHydraulicPower()
        {
            return CalcLibrary.Hydraulic.Calculator.GetHydraulicPower(dataSource._FlowRate, GetBitPressureLoss());
        }

        [Browsable(false)]
        public double? _BitHydraulicPower { get { return GetCalculated(GetBitHydraulicPower); } }

        [DisplayNameRes(typeof(Properties.Resources), "HydraulicPowerOnBit")]
        public double? BitHydraulicPower { get { return GetMeasured(_BitHydraulicPower, 28000); } }

        /// <summary>
        /// Computed directly rather than through GetCalculated, from the flow rate and the raw
        /// total loss. The bit loss is included only when it is available.
        /// </summary>
        [Browsable(false)]
        public double _HydraulicPower { get { return CalcLibrary.Hydraulic.Calculator.GetHydraulicPower(dataSource._FlowRate, _TotalPressureLoss); } }
        [DisplayNameRes(typeof(Properties.Resources), "SystemHydraulicPower")]
        public double HydraulicPower { get { return GetMeasured(() => _HydraulicPower, 28000); } }

        /// <summary>
        /// The same sum as _TotalPressureLoss without the bit term, so it reads no data-source
        /// inputs.
        /// </summary>
        [Browsable(false)]
        public double _PressureLossExceptOfBit
        {
            get
            {
                return _SurfaceEquipmentPressureLoss + _DrillStringPressureLoss + _AnnulusPressureLoss + _DownholeEquipmentPressureLosses;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "PressureLossesExceptOfBit")]
        public double PressureLossExceptOfBit { get { return GetMeasured(_PressureLossExceptOfBit, 9000); } }

        /// <summary>
        /// Divides the bit hydraulic power by the disk area of the hole size, scaled by 1e6. A zero
        /// hole size throws here, and a zero flow area throws inside GetBitHydraulicPower.
        /// </summary>
        public double GetBitHPPA()
        {
            if (dataSource._HoleSize == 0)
                throw new ApplicationException(Properties.Resources.BitSizeGThZero);

            return GetBitHydraulicPower() / (CalcLibrary.Area.Disk(dataSource._HoleSize) / 1e6);
        }

        [Browsable(false)]
        public double? _BitHPPA { get { return GetCalculated(GetBitHPPA); } }

        [DisplayNameRes(typeof(Properties.Resources), "HydraulicPowerPerArea")]
        public double? BitHPPA { get { return GetMeasured(_BitHPPA, 30000); } }

        /// <summary>
        /// Returns the data source as the owner only when it is a CustomEFObject, and null
        /// otherwise.
        /// </summary>
        public override EFCore.CustomEFObject GetOwner()
        {
            return dataSource as EFCore.CustomEFObject;
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureLossDistribution")]
        public IEnumerable<ComponentPressureLoss> PressureLossDistribution
        {
            // Builds a new five-row list on each read, in a fixed order, using raw values and 0
            // for an unavailable bit loss.
            get
            {
                var summary = this;
                if (summary == null) return null;

                return new List<ComponentPressureLoss>
                    {
                        new ComponentPressureLoss{_Name = Properties.Resources.SurfaceEquipment, _PressureLoss = summary._SurfaceEquipmentPressureLoss},
                        new ComponentPressureLoss{_Name = Properties.Resources.DrillString, _PressureLoss = summary._DrillStringPressureLoss},
                        new ComponentPressureLoss{_Name = Properties.Resources.Bit, _PressureLoss = summary._BitPressureLoss ?? 0},
                        new ComponentPressureLoss{_Name = Properties.Resources.Annulus, _PressureLoss = summary._AnnulusPressureLoss},
                        new ComponentPressureLoss{_Name = Properties.Resources.DownholeEquipment, _PressureLoss = summary._DownholeEquipmentPressureLosses}
                    };
            }
        }
    }

    /// <summary>
    /// Name and loss pair for one row of the distribution. It is not mapped, and the loss is
    /// converted only when PressureLoss is read.
    /// </summary>
    [NotMapped]
    public class ComponentPressureLoss : EFCore.CustomEFObject
    {
        [Browsable(false)]
        public string _Name { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name { get { return _Name; } }

        [Browsable(false)]
        public double _PressureLoss { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "PressureLoss")]
        public double PressureLoss { get { return GetMeasured(_PressureLoss, 9000); } }
    }

    /// <summary>
    /// Stores hole-cleaning results. The only derived figure is total cuttings, the sum of bed and
    /// suspended cuttings.
    /// </summary>
    [ComplexType]
    public class HoleCleaningSummary : EFCore.CustomEFObject
    {
        [Browsable(false)]
        public double _MaxCuttingsBedHeight { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "MaxCuttingsBedHeight")]
        [DescriptionRes(typeof(Properties.Resources), "MaxCuttingsBedHeightDesc")]
        public double MaxCuttingsBedHeight { get { return GetMeasured(() => _MaxCuttingsBedHeight, 5000); } }

        [Browsable(false)]
        public double _MaxCuttingsSuspended { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "MaxCuttingsSuspended")]
        [DescriptionRes(typeof(Properties.Resources), "MaxCuttingsSuspendedDesc")]
        public double MaxCuttingsSuspended { get { return GetMeasured(() => _MaxCuttingsSuspended, 5000); } }

        [Browsable(false)]
        public double _MinFlowRate { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "MinFlowRate")]
        [DescriptionRes(typeof(Properties.Resources), "MinFlowRateDesc")]
        public double MinFlowRate { get { return GetMeasured(_MinFlowRate, 17000); } }

        [Browsable(false)]
        public double _SuspendedCuttings { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "SuspendedCuttings")]
        [DescriptionRes(typeof(Properties.Resources), "SuspendedCuttingsVolDesc")]
        public double SuspendedCuttings { get { return GetMeasured(_SuspendedCuttings, 5000); } }

        [Browsable(false)]
        public double _CuttingsInBed { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsInBed")]
        [DescriptionRes(typeof(Properties.Resources), "CuttingsInBedDesc")]
        public double CuttingsInBed { get { return GetMeasured(_CuttingsInBed, 5000); } }

        /// <summary>
        /// For example, 3 in the bed plus 1.5 suspended gives 4.5.
        /// </summary>
        [Browsable(false)]
        public double _TotalCuttings
        {
            get
            {
                return _CuttingsInBed + _SuspendedCuttings;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "TotalCuttings")]
        [DescriptionRes(typeof(Properties.Resources), "TotalCuttingsDesc")]
        public double TotalCuttings { get { return GetMeasured(_TotalCuttings, 5000); } }

        [Browsable(false)]
        public double _ExtraMudDensitySUS { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "ExtraMudDensitySUS")]
        [DescriptionRes(typeof(Properties.Resources), "ExtraMudDensitySUSDesc")]
        public double ExtraMudDensitySUS { get { return GetMeasured(() => _ExtraMudDensitySUS, 12000); } }
    }
}
