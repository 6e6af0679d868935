/*
 * Holds system hydraulics as an EF complex type. Surface, drill string, annulus and downhole
 * equipment losses and the pressure imbalance are stored raw. Bit loss, jet velocity, impact
 * force, bit power and HPPA are computed on each read from the IHydraulicsSummaryOwner data source
 * through GetCalculated. The calculation methods throw an ApplicationException when TFA is zero,
 * and GetBitHPPA also does so when the hole size is zero. Totals, standpipe pressure, hydraulic
 * power and a per-component breakdown combine stored and computed values, so a data source must be
 * set before they are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Hydraulic;
using EFCore;

namespace SimulatorModel
{
	[ComplexType]
	[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "HydraulicsSummary")]
	[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "HydraulicsSummaryDesc")]
	public class HydraulicsSummary : CustomEFObject
    {
		/// <summary>
		/// Supplies TFA, flow rate, mud weight and hole size to every computed property and serves
		/// as the owner in GetOwner; it is null after the parameterless constructor.
		/// </summary>
		public IHydraulicsSummaryOwner dataSource;

		public HydraulicsSummary ()
		{
		}

		public HydraulicsSummary (IHydraulicsSummaryOwner aDataSource)
		{
			dataSource = aDataSource;
		}
        #region System hydraulics

        #region Pressure loss

		[Browsable(false)]
		public double _SurfaceEquipmentPressureLoss {get;set;}

		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "SurfaceEquipmentPressureLosses")]
		public  double SurfaceEquipmentPressureLoss {get { return GetMeasured(() => _SurfaceEquipmentPressureLoss, (long)Dimensions.Pressure); }}

		[Browsable(false)]
        public double _DrillStringPressureLoss {get;set;}

        [NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "DrillStringPressureLosses")]
		public double DrillStringPressureLoss {get { return GetMeasured(() => _DrillStringPressureLoss, (long)Dimensions.Pressure); }}

		[Browsable(false)]
		public double _DownholeEquipmentPressureLosses {get;set;}

        [NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "DownholeEquipmentPressureLosses")]
		public double DownholeEquipmentPressureLosses {get { return GetMeasured(() => _DownholeEquipmentPressureLosses, (long)Dimensions.Pressure); }}

		/// <summary>
		/// Checks TFA before calling the bit calculator. GetBitHydraulicPower, and through it
		/// GetBitHPPA, call this directly, so a zero TFA throws the same message through them.
		/// </summary>
		double GetBitPressureLoss()
		{
            if (dataSource._TFA == 0)
            	throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);
			return Calculator.Bit.PressureLoss(dataSource._TFA, dataSource._FlowRate, dataSource._MudWeight);
		}
        /// <summary>
        /// Nullable because it comes through GetCalculated; the totals below count null as 0.
        /// </summary>
        [Browsable(false)]
		public double? _BitPressureLoss { get { return GetCalculated(GetBitPressureLoss); } }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureLossOnBit")]
		public double? BitPressureLoss { get { return GetMeasured(_BitPressureLoss, (long)Dimensions.Pressure); } }

		[Browsable(false)]
        public double _AnnulusPressureLoss {get;set;}

        [NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "AnnulusPressureLosses")]
		public double AnnulusPressureLoss {get { return GetMeasured(() => _AnnulusPressureLoss, (long)Dimensions.Pressure); }}

		/// <summary>
		/// Raw sum of the five losses, with a null bit loss counted as 0: 5 + 20 + 30 + 10 + 2
		/// gives 67.
		/// </summary>
		[Browsable(false)]
        public double _TotalPressureLoss
        {
			get {return _SurfaceEquipmentPressureLoss + _DrillStringPressureLoss +
                            (_BitPressureLoss?? 0) + _AnnulusPressureLoss + _DownholeEquipmentPressureLosses;}
        }

        /// <summary>
        /// Adds the already measured parts instead of measuring the raw total, so each summand must
        /// come out in the same pressure unit.
        /// </summary>
        [NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TotalPressureLosses")]
		public double TotalPressureLoss { get { return SurfaceEquipmentPressureLoss + DrillStringPressureLoss + (BitPressureLoss ?? 0) + AnnulusPressureLoss + DownholeEquipmentPressureLosses; }}

		[Browsable(false)]
        public double _PressureImbalance {get;set;}

        [NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureImbalance")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "PressureImbalanceDesc")]
		public double PressureImbalance {get { return GetMeasured(() => _PressureImbalance, (long)Dimensions.Pressure); }}
		#endregion
		/// <summary>
		/// Imbalance plus total loss: an imbalance of -3 with losses of 67 gives 64.
		/// </summary>
		[Browsable(false)]
		public double _StandPipePressure
        {
			get {return _PressureImbalance + _TotalPressureLoss;}
		}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "StandpipePressure")]
		public double StandPipePressure { get { return PressureImbalance + TotalPressureLoss; } }

		/// <summary>
		/// TFA is divided by 1e6 before the velocity calculation, and a zero TFA throws first.
		/// </summary>
		double GetJetsVelocity()
		{
			if (dataSource._TFA == 0)
				throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);
			return Calculator.GetVelocity(dataSource._TFA / 1e6, dataSource._FlowRate);
		}
        [Browsable(false)]
		public double? _JetsVelocity {get { return GetCalculated(GetJetsVelocity); }}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "JetsVelocity")]
		public double? JetsVelocity { get { return GetMeasured(_JetsVelocity, (long)Dimensions.Velocity); } }

		/// <summary>
		/// The bit's share of the measured total, e.g. 30 of 67 gives about 44.8. It is null when
		/// the bit loss is null or the total is not positive, which also keeps the division off
		/// zero.
		/// </summary>
		[Browsable(false)]
		public double? _PercentsLossOnBit
		{
			get
			{
				if (BitPressureLoss != null && TotalPressureLoss > 0)
					return BitPressureLoss.Value / TotalPressureLoss * 100.0;
				return null;
			}
		}

		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureLossOnBit")]
		public double? PercentsLossOnBit { get { return GetMeasured(_PercentsLossOnBit, (long)Dimensions.Percentage); }}

		/// <summary>
		/// The calculator's force is converted from newtons to kgf before GetMeasured applies the
		/// Force dimension.
		/// </summary>
		public double GetJetImpactForce()
		{
			if (dataSource._TFA == 0)
				throw new ApplicationException(Properties.Resources.TotalFlowAreaGreaterThanZero);
			return CalcLibrary.Converter.Force.newton_to_kgf(Calculator.Bit.JetImpactForce(dataSource._TFA, dataSource._FlowRate, dataSource._MudWeight));
		}
        [Browsable(false)]
		public double? _JetImpactForce {get { return GetCalculated(GetJetImpactForce); }}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "JetImpactForce")]
		public double? JetImpactForce { get { return GetMeasured(_JetImpactForce, (long)Dimensions.Force); } }

		#region Hydraulic power

		double GetBitHydraulicPower()
		{
			return Calculator.GetHydraulicPower(dataSource._FlowRate, GetBitPressureLoss());
		}
        [Browsable(false)]
		public double? _BitHydraulicPower {get { return GetCalculated(GetBitHydraulicPower); }}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "HydraulicPowerOnBit")]
		public double? BitHydraulicPower { get { return GetMeasured(_BitHydraulicPower, (long)Dimensions.Power); } }
		/// <summary>
		/// Computed directly rather than through GetCalculated, from the flow rate and the raw
		/// total loss, which counts the bit as 0 when null.
		/// </summary>
		[Browsable(false)]
		public double _HydraulicPower
        {
        	get { return Calculator.GetHydraulicPower(dataSource._FlowRate, _TotalPressureLoss); }
        }

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "SystemHydraulicPower")]
		public double HydraulicPower { get { return GetMeasured(() => _HydraulicPower, (long)Dimensions.Power); } }
		#endregion

		/// <summary>
		/// The total without the bit term: with the numbers above, 67 - 30 gives 37.
		/// </summary>
		[Browsable(false)]
        public double _PressureLossExceptOfBit
        {
            get { return _SurfaceEquipmentPressureLoss + _DrillStringPressureLoss +
                         _AnnulusPressureLoss + _DownholeEquipmentPressureLosses; }
        }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureLossesExceptOfBit")]
		public double PressureLossExceptOfBit { get { return GetMeasured(_PressureLossExceptOfBit, (long)Dimensions.Pressure); } }

		/// <summary>
		/// Divides the bit hydraulic power by the disk area of the hole size, scaled down by 1e6. A
		/// zero hole size throws here, and a zero TFA throws inside GetBitHydraulicPower.
		/// </summary>
		public double GetBitHPPA()
		{
			if (dataSource._HoleSize == 0)
				throw new ApplicationException(Properties.Resources.BitSizeGThZero);
			return GetBitHydraulicPower() / (CalcLibrary.Area.Disk(dataSource._HoleSize) / 1e6);
		}
        [Browsable(false)]
		public double? _BitHPPA{get { return GetCalculated(GetBitHPPA); }}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "HydraulicPowerPerArea")]
		public double? BitHPPA { get { return GetMeasured(_BitHPPA, (long)Dimensions.HydraulicPowerPerArea); } }
		#endregion
		
		public override CustomEFObject GetOwner()
        {
			return dataSource as CustomEFObject;
        }
		
		#region выходные параметры
		/// <summary>
		/// Builds a new list on each read with the five raw losses in a fixed order: surface, drill
		/// string, bit, annulus and downhole. The bit is shown as 0 when null.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureLossDistribution")]
		public IEnumerable<ComponentPressureLoss> PressureLossDistribution
		{
			get
			{
				HydraulicsSummary i = this;
				if (i == null)
					return null;
				return new List<ComponentPressureLoss>
                {
					new ComponentPressureLoss(){_Name = Properties.Resources.SurfaceEquipment,
						_PressureLoss = i._SurfaceEquipmentPressureLoss}, 
					new ComponentPressureLoss(){_Name = Properties.Resources.DrillString,
						_PressureLoss = i._DrillStringPressureLoss}, 
					new ComponentPressureLoss(){_Name = Properties.Resources.Bit,
						_PressureLoss = i._BitPressureLoss ?? 0}, 
					new ComponentPressureLoss(){_Name = Properties.Resources.Annulus,
						_PressureLoss = i._AnnulusPressureLoss}, 
					new ComponentPressureLoss(){_Name = Properties.Resources.DownholeEquipment,
						_PressureLoss = i._DownholeEquipmentPressureLosses}
                };
			}
		}

		#endregion
	}

	/// <summary>
	/// Not mapped: pairs a name with a raw loss for the distribution list and measures the loss as
	/// pressure.
	/// </summary>
	[NotMapped]
	public class ComponentPressureLoss : CustomEFObject
	{
		[Browsable(false)]
		public string _Name { get; set; }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Name")]
		public string Name { get { return _Name; } }

		[Browsable(false)]
		public double _PressureLoss { get; set; }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "PressureLoss")]
		public double PressureLoss { get { return GetMeasured(_PressureLoss, (long)Dimensions.Pressure); } }
	}
}
