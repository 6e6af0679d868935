/*
 * Holds the hydraulics results for a single pump flow rate, owned by a BitJetsOptimization through
 * an EFOwnership helper that backs OwnerId and Owner. ReadData copies the flow rate, pressure
 * losses and the bit and shoe ECD from a finished SimulationProcess. It then derives the optimal
 * total flow area from the pressure that the rig's standpipe limit leaves after the non-bit
 * losses. Underscore fields hold stored values, and the unprefixed properties convert them through
 * GetMeasured and SetMeasured with a unit code. The embedded HydraulicsSummary reads TFA, mud
 * weight and hole size back through the explicit IHydraulicsSummaryOwner members, and rows sort by
 * stored flow rate.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public abstract class CustomDataAtFlowRate<U> : CustomEFObject, IHydraulicsSummaryOwner, IComparable<CustomDataAtFlowRate<U>> where U : CustomDataAtFlowRate<U>, new()
	{
		/// <summary>
		/// Owner-navigation expression shared with subclasses, which pass it to the EFOwnership
		/// they create in their constructors.
		/// </summary>
		protected static Expression<Func<U, BitJetsOptimization>> ownerProperty = (Expression<Func<U, BitJetsOptimization>>)(t => t.Owner);
		private HydraulicsSummary hydraulicsSummary;

		/// <summary>
		/// Not mapped and assigned only by the concrete subclass constructor, so it must be set
		/// before OwnerId or Owner are read.
		/// </summary>
		[Browsable(false), NotMapped]
		public EFOwnership<BitJetsOptimization, U> _Owner { get; set; }

		[Browsable(false)]
		public long? OwnerId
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
		public BitJetsOptimization Owner
		{
			get
			{
				return _Owner.Owner;
			}
			set
			{
				_Owner.Owner = value;
			}
		}

		[Browsable(false)]
		public double _FlowRate { get; set; }

		[NotMapped, DisplayNameRes(typeof(Resources), "FlowRate")]
		public double FlowRate
		{
			get
			{
				return GetMeasured(_FlowRate, SimulatorContext.DomainIds.FlowRate);
			}
			set
			{
				SetMeasured(FlowRate, value, (Action<double>)(v => _FlowRate = v), SimulatorContext.DomainIds.FlowRate);
			}
		}

		[Browsable(false)]
		public double _TFA { get; set; }

		[NotMapped, DisplayNameRes(typeof(Resources), "TFA")]
		public double TFA
		{
			get
			{
				return GetMeasured(_TFA, SimulatorContext.DomainIds.FlowArea);
			}
			set
			{
				SetMeasured(TFA, value, (Action<double>)(v => _TFA = v), SimulatorContext.DomainIds.FlowArea);
			}
		}

		[DisplayNameRes(typeof(Resources), "BitHydraulicsPressureLosses")]
		public HydraulicsSummary HydraulicsSummary
		{
			get
			{
				return hydraulicsSummary;
			}
			// Copies into the existing summary instead of replacing it, so the instance bound to
			// this owner in the constructor stays in place.
			private set
			{
				hydraulicsSummary.ReadFrom((CustomEFObject)value, null, null);
			}
		}

		[Browsable(false)]
		public double? _ECDAtBit { get; set; }

		[NotMapped, DisplayNameRes(typeof(Resources), "ECDatBit")]
		public double? ECDAtBit
		{
			get
			{
				return GetMeasured(_ECDAtBit, SimulatorContext.DomainIds.Density);
			}
		}

		[Browsable(false)]
		public double? _ECDAtShoe { get; set; }

		[NotMapped, DisplayNameRes(typeof(Resources), "ECDatShoe")]
		public double? ECDAtShoe
		{
			get
			{
				return GetMeasured(_ECDAtShoe, SimulatorContext.DomainIds.Density);
			}
		}

		public CustomDataAtFlowRate()
		{
			hydraulicsSummary = new HydraulicsSummary((IHydraulicsSummaryOwner)this);
		}

		public void ReadData(SimulationProcess aSP)
		{
			_FlowRate = aSP.DrillingParameters._FlowRate;
			HydraulicsSummary.ReadFrom((CustomEFObject)aSP.HydraulicsSummary, null, null);
			// Example: a limit of 5000 with losses of 1200, 300, 900 and 600 leaves a margin of
			// 2000 for the bit.
			double pressureMargin = (aSP.Project.Rig._MaxStandPipePressure - HydraulicsSummary._AnnulusPressureLoss - HydraulicsSummary._DownholeEquipmentPressureLosses - HydraulicsSummary._DrillStringPressureLoss - HydraulicsSummary._SurfaceEquipmentPressureLoss);
			// With no margin left, TFA is set to zero and the optimizer is not called.
			if (pressureMargin > 0.0)
			{
				// The mud density inside the pipe at the depth entry flagged as the bit position
				// feeds the TFA calculation.
				DepthData depthData = aSP.DataByDepth.FirstOrDefault((Func<DepthData, bool>)((DepthData t) => t.BitPosition));
				_TFA = depthData != null ? CalcLibrary.Hydraulic.Calculator.Bit.GetOptimalTFA(_FlowRate, depthData.InsidePipe.mudInside._MudWeight, pressureMargin) : 0.0;
			}
			else
			{
				_TFA = 0.0;
			}
			_ECDAtBit = aSP.DensitiesAtBottom._ECD;
			_ECDAtShoe = aSP.DensitiesAtShoe._ECD;
		}

		public int CompareTo(CustomDataAtFlowRate<U> other)
		{
			// Compares stored values, so the order does not depend on the display unit.
			return _FlowRate.CompareTo(other._FlowRate);
		}

		double IHydraulicsSummaryOwner._TFA
		{
			get
			{
				return _TFA;
			}
		}

		double IHydraulicsSummaryOwner._MudWeight
		{
			get
			{
				// Uses the first fluid in the owner's hole and returns zero when there is none.
				if (Owner.FluidsInHole.FirstOrDefault() != null)
				{
					return Owner.FluidsInHole.FirstOrDefault().Fluid._MudWeight;
				}
				return 0.0;
			}
		}

		double IHydraulicsSummaryOwner._HoleSize
		{
			get
			{
				// Bit size for the owner's drill string and interval; a null result becomes zero.
				return DrillString._GetBitSize(Owner.DrillString, Owner.Interval, true).GetValueOrDefault();
			}
		}

		double IHydraulicsSummaryOwner._DHEPressureLosses => HydraulicsSummary._DownholeEquipmentPressureLosses;
	}
}
