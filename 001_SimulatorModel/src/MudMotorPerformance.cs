/*
 * Stores a mud motor's full-load pressure drop and a table of no-load pressure loss against flow
 * rate, and writes the motor's pressure loss into hydraulics data during a simulation.
 * PDVsFlowRate rows belong to MudMotorPerformance through EFList and EFOwnership, so every row can
 * reach its owner's full-load drop. AddData reads the no-load loss at the current flow rate and
 * extends a straight line to zero below the first row. If the current activity has a
 * DifferentialPressure property, its value is then added. Each row derives
 * MaxAllowableDiffPressure as the full-load drop minus its own no-load loss, and validation keeps
 * NoLoadPL below that drop.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.Interpolation;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	[Table("DTDS_MudMotorPerformance")]
	[DisplayNameRes(typeof(Properties.Resources), "MudMotorPerformance")]
	[DescriptionRes(typeof(Properties.Resources), "MudMotorPerformanceDesc")]
	[Applicability(5000)]
	public class MudMotorPerformance : DTDataSection, ICustomHydraulicData
	{
		private static Expression<Func<MudMotorPerformance, ICollection<PDVsFlowRate>>> frDataProperty = t => t._PressureLoss;

		public MudMotorPerformance()
		{
			// The setter lambda makes this section the Owner of every row added to the list;
			// PDVsFlowRate needs that owner to compute MaxAllowableDiffPressure and to validate
			// NoLoadPL.
			_PressureLoss = new EFList<MudMotorPerformance, PDVsFlowRate>(this, frDataProperty,
				(t, v) => t.Owner = v);
		}

		[Browsable(false)]
		public double _PressureDropFullLoad { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "PressureDropFullLoad")]
		[GreaterThan(0d)]
		public double PressureDropFullLoad
		{
			get { return GetMeasured(() => _PressureDropFullLoad, 9000); }
			set
			{
				SetMeasured(PressureDropFullLoad, value, v => _PressureDropFullLoad = v, 9000);
			}
		}

		[Browsable(false)]
		public EFList<MudMotorPerformance, PDVsFlowRate> _PressureLoss { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "PressureLosses")]
		public EFList<MudMotorPerformance, PDVsFlowRate> PressureLoss
		{
			// LoadData runs on every read, so callers always get a loaded list; _PressureLoss
			// gives the list without loading it.
			get { _PressureLoss.LoadData(); return _PressureLoss; }
		}

		public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
		{
			// Every row's MaxAllowableDiffPressure depends on PressureDropFullLoad, so a change to
			// it sends a Reset on the list to refresh all rows.
			if (aProperty.PropertyName.Equals("PressureDropFullLoad")) PressureLoss.OnListChanged(ListChangedType.Reset, -1);
			base._PropertyChanged(aProperty);
		}

		#region implementation
		void ICustomHydraulicData.AddData(double aMudWeight, IRPMData aFannReadings, SimulationProcess aSP, HydraulicsData aTo)
		{
			var FlowRate = aSP.DrillingParameters._FlowRate;
			// Zero or negative flow returns at once and leaves aTo untouched.
			if (FlowRate <= 0) return;

			// This is set before the data check, so the flow type is OilBase even when the
			// pressure-loss table is then rejected.
			aTo._FlowType = FlowType.OilBase;

			// Pressure loss is written only when the handler returns DataIsCorrect; otherwise aTo
			// keeps its previous pressure loss.
			var status = SimulationError.HandleError(aSP, new MissingDataController(SEType.Warning, this, "PressureLoss"), true);
			if (status == HandleErrorResult.DataIsCorrect)
			{
				var p0 = PressureLoss.FirstOrDefault();
				// Below the first row's flow rate, the value is taken from the line through (0, 0)
				// and the first row. For example, if the first row is flow 400 with loss 200, a
				// flow of 100 gives 50. Otherwise, and whenever the first row's flow is not
				// positive, GetIntermediate is used over the (flow rate, no-load loss) pairs.
				if (PressureLoss.FirstOrDefault()._FlowRate > 0.0 && aSP.DrillingParameters._FlowRate < p0._FlowRate)
					aTo._PressureLoss = Calculator.Linear(0.0, 0.0, p0._FlowRate, p0._NoLoadPL, FlowRate);
				else
					aTo._PressureLoss = PressureLoss.GetIntermediate(v => v._FlowRate, v => v._NoLoadPL, aSP.DrillingParameters._FlowRate, false);
				if (aSP.CurrentActivity != null)
				{
					// Found by reflection, so any activity type that exposes DifferentialPressure
					// adds to the loss. The unboxing cast below needs that property to be of type
					// double, or it throws InvalidCastException.
					PropertyInfo pi = aSP.CurrentActivity.GetType().GetProperty("DifferentialPressure");
					if (pi != null)
					{
						// A warning carrying the PLNoLoadUsed text is raised first, and the differential
						// pressure is added only when the check passes.
						if (SimulationError.HandleError(aSP, new MissingDataController(SEType.Warning, aSP.CurrentActivity, "DifferentialPressure") { DescriptionExt = Properties.Resources.PLNoLoadUsed }, true) ==
							HandleErrorResult.DataIsCorrect)
							aTo._PressureLoss += (double)pi.GetValue(aSP.CurrentActivity, null);
					}
				}
			}
		}

		public override string Description
		{
			get
			{
				// Rows are listed as "flow - loss" and joined with "; ", in list order.
				var t = string.Join("; ", PressureLoss.Select(v => string.Format("{0} - {1}", v.FlowRate, v.NoLoadPL)));
				return string.Format(Properties.Resources.MudMotorPerformanceDesc_F5, PressureDropFullLoad, Domain.GetCurrentOUMSymbol(Context, 9000), Domain.GetCurrentOUMSymbol(Context, 17000), Domain.GetCurrentOUMSymbol(Context, 9000), t);
			}
		}
		#endregion
	}

	/// <summary>
	/// One row of the motor table, ordered by its raw _FlowRate through CompareTo.
	/// </summary>
	public class PDVsFlowRate : CustomEFObject, IComparable<PDVsFlowRate>
	{
		private static Expression<Func<PDVsFlowRate, MudMotorPerformance>> ownerProperty = t => t.Owner;

		public PDVsFlowRate()
		{
			// The ownership object points back to the owner's PressureLoss list, pairing with the
			// EFList set-up in MudMotorPerformance.
			_Owner = new EFOwnership<MudMotorPerformance, PDVsFlowRate>(this, ownerProperty, t => t.PressureLoss);
		}

		[NotMapped]
		public EFOwnership<MudMotorPerformance, PDVsFlowRate> _Owner { get; private set; }

		public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

		public MudMotorPerformance Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

		[Browsable(false)]
		public double _FlowRate { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
		[GreaterThan(0d)]
		public double FlowRate
		{
			get { return GetMeasured(() => _FlowRate, 17000); }
			set
			{
				SetMeasured(FlowRate, value, v => _FlowRate = v, 17000);
			}
		}

		[Browsable(false)]
		public double _NoLoadPL { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "NoLoad")]
		[GreaterThan(0d)]
		[System.ComponentModel.DataAnnotations.CustomValidation(typeof(PDVsFlowRate), "NoLoadPLLessThanMaxAvailable")]
		public double NoLoadPL
		{
			get { return GetMeasured(() => _NoLoadPL, 9000); }
			set
			{
				SetMeasured(NoLoadPL, value, (v) => _NoLoadPL = v, 9000);
			}
		}

		[Browsable(false)]
		public double _MaxAllowableDiffPressure
		{
			// Uses raw stored values and needs Owner to be set. For example, a full-load drop of
			// 500 and a no-load loss of 120 give 380.
			get { return Owner._PressureDropFullLoad - _NoLoadPL; }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "MaxAllowableDiffPressure")]
		[GreaterThan(0d)]
		public double MaxAllowableDiffPressure
		{
			get { return GetMeasured(() => _MaxAllowableDiffPressure, 9000); }
		}

		#region IComparable
		public int CompareTo(PDVsFlowRate other)
		{
			return _FlowRate.CompareTo(other._FlowRate);
		}
		#endregion

		public static System.ComponentModel.DataAnnotations.ValidationResult NoLoadPLLessThanMaxAvailable(double value, System.ComponentModel.DataAnnotations.ValidationContext context)
		{
			var ms = context.ObjectInstance as PDVsFlowRate;
			// Equal values also fail. NoLoadPL must be strictly below the owner's
			// PressureDropFullLoad, which is what keeps MaxAllowableDiffPressure above zero.
			if (value >= ms.Owner.PressureDropFullLoad)
				return new System.ComponentModel.DataAnnotations.ValidationResult(string.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.PressureDropFullLoad));
			return System.ComponentModel.DataAnnotations.ValidationResult.Success;
		}
	}
}
