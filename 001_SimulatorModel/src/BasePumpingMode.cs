/*
 * Base for a pumping stage that starts once a cumulative volume (TurnOnAfter) has been pumped and
 * runs at a set flow rate. Its volume runs from its start to the next higher start in the owner's
 * list, or up to the owner's total for the last stage. Strokes, strokes per minute and duration
 * come from that volume, the flow rate and the owner's pump output per stroke. Stage numbering and
 * ordering compare start volumes only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Properties.Resources), "PumpingMode")]
	public abstract class BasePumpingMode : CustomEFObject, IComparable<BasePumpingMode>
	{
		[Browsable(false)]
		// ReSharper disable once InconsistentNaming
		public double _TurnOnAfter { get; set; }

		[NotMapped]
		[CustomValidation(typeof(BasePumpingMode), "CV_TurnOnAfter")]
		[DisplayNameRes(typeof(Properties.Resources), "TurnOnAfter")]
		[DescriptionRes(typeof(Properties.Resources), "TurnOnAfter_Desc")]
		public double TurnOnAfter
		{
			get { return GetMeasured(_TurnOnAfter, SimulatorContext.DomainIds.Volume); }
			set { SetMeasured(TurnOnAfter, value, v => _TurnOnAfter = v, SimulatorContext.DomainIds.Volume); }
		}

		[Browsable(false)]
		public double _FlowRate { get; set; }

		[NotMapped]
		[GreaterThan(0d)]
		[DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
		public double FlowRate
		{
			get
			{
				return GetMeasured(_FlowRate, SimulatorContext.DomainIds.FlowRate);
			}
			set
			{
				SetMeasured(FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate);
			}
		}

		/// <summary>
		/// Example: starts of 0 and 30 with a total of 50 give volumes of 30 and 20; outside an
		/// owner list the volume is 0.
		/// </summary>
		public double GetVolumeToBePumped()
		{
			var lTheOwnerList = GetOwnerList();
			if (lTheOwnerList != null)
			{
				var lNextMode = (lTheOwnerList as IEnumerable<BasePumpingMode>).FirstOrDefault(t => t._TurnOnAfter > _TurnOnAfter);
				if (lNextMode != null) return lNextMode._TurnOnAfter - _TurnOnAfter;
				var lOwner = GetOwner();
				// Clamped at zero, so a start beyond the total yields no volume.
				if (lOwner is IPumpingModeOwner) return Math.Max(0, ((IPumpingModeOwner)lOwner)._VolumeToBePumped - _TurnOnAfter);
				return 0;
			}
			return 0;
		}

		[Browsable(false)]
// ReSharper disable once InconsistentNaming
		public double _VolumeToBePumped
		{
			get { return GetCalculated<double>(GetVolumeToBePumped) ?? 0d; }
		}

		[DisplayNameRes(typeof(Properties.Resources), "VolumeToBePumped")]
		[DescriptionRes(typeof(Properties.Resources), "VolumeToBePumped_PM_Desc")]
		public double VolumeToBePumped
		{
			get { return GetMeasured(_VolumeToBePumped, SimulatorContext.DomainIds.Volume); }
		}
		
		public int GetStrokes()
		{
			var lOwner = GetOwner();
			if(!(lOwner is IPumpingModeOwner)) return 0;

			// Output per stroke is divided by 1000 before use; zero or negative output throws.
			var lPumpOutput = ((IPumpingModeOwner)lOwner)._PumpsOutputPerStroke / 1000;
			if (lPumpOutput <= 0) throw new ApplicationException(Properties.Resources.PumpsOutputShouldBeGreaterThanZero);
			// Rounded up, e.g. a volume of 1.5 at 0.02 per stroke gives 75 strokes.
			return Convert.ToInt32(Math.Ceiling(GetVolumeToBePumped() / lPumpOutput));
		}

		[Browsable(false)]
		// ReSharper disable once InconsistentNaming
		public int? _Strokes
		{
			get { return GetCalculated<int>(GetStrokes); }
		}

		[DisplayNameRes(typeof(Properties.Resources), "Strokes")]
		public int? Strokes
		{
			get { return _Strokes; }
		}

		public int GetStrokesPerMin()
		{
			var lOwner = GetOwner();
			if(!(lOwner is IPumpingModeOwner)) return 0;

			var lPumpOutput = ((IPumpingModeOwner)lOwner)._PumpsOutputPerStroke / 1000;
			if (lPumpOutput <= 0) throw new ApplicationException(Properties.Resources.PumpsOutputShouldBeGreaterThanZero);
			// The rate divided by output per stroke, rounded up to whole strokes.
			return Convert.ToInt32(Math.Ceiling(_FlowRate / lPumpOutput));
		}

		[Browsable(false)]
// ReSharper disable once InconsistentNaming
		public int? _StrokesPerMin
		{
			get { return GetCalculated<int>(GetStrokesPerMin); }
		}

		[DisplayNameRes(typeof(Properties.Resources), "StrokesPerMin")]
		public int? StrokesPerMin
		{
			get { return _StrokesPerMin; }
		}

		/// <summary>
		/// Seconds equal volume divided by rate times 60, rounded, e.g. 20 at 2 per minute gives
		/// 600 s; a non-positive rate throws.
		/// </summary>
		public TimeSpan GetDuration()
		{
			var lFlowRate = _FlowRate;
			if (lFlowRate <= 0) throw new ApplicationException(Properties.Resources.FlowRateShouldBeGreaterThanZero);
			return TimeSpan.FromSeconds(Math.Round(GetVolumeToBePumped() / lFlowRate * 60d));
		}

		[Browsable(false)]
// ReSharper disable once InconsistentNaming
		public TimeSpan _Duration
		{
			get { return GetCalculated<TimeSpan>(GetDuration) ?? TimeSpan.Zero; }
		}

		[DisplayNameRes(typeof(Properties.Resources), "Duration")]
		public TimeSpan Duration
		{
			get { return _Duration; }
		}
		
		/// <summary>
		/// One plus the number of stages starting lower, so stages with equal starts share a
		/// number.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Position")]
		public int Number
		{
			get
			{
				var lTheOwnerList = GetOwnerList();
				if (lTheOwnerList != null)
					return (lTheOwnerList as IEnumerable<BasePumpingMode>).Count(t => t._TurnOnAfter < _TurnOnAfter) + 1;
				return 0;
			}
		}

		public static BasePumpingMode GetActiveMode(IEnumerable<BasePumpingMode> aModes, double aPumpedVolume)
		{
			// Uses an inclusive bound, so at zero pumped volume a stage starting at 0 is already
			// active.
			return aModes.LastOrDefault(t => t._TurnOnAfter <= aPumpedVolume);
		}

		public override string ToString()
		{
			return string.Format("{0} - {1}", Properties.Resources.Stage, Number);
		}

		[DisplayNameRes(typeof(Properties.Resources), "Description")]
		public string Description
		{
			get
			{
				// The first stage is described by its rate alone, and later stages also state the
				// volume they start after.
				return Number == 1
					? string.Format(Properties.Resources.StartOperationWithFlowRate_F2,
					                FlowRate,
					                Domain.GetCurrentOUMSymbol(null, 17000L))
					: string.Format(Properties.Resources.PumpAtRate_F4,
					                FlowRate,
					                Domain.GetCurrentOUMSymbol(null, 17000L),
					                TurnOnAfter,
					                Domain.GetCurrentOUMSymbol(null, 5000L));
			}
		}

		public int CompareTo(BasePumpingMode other)
		{
			return _TurnOnAfter.CompareTo(other._TurnOnAfter);
		}

		/// <summary>
		/// Checks the stored start against the owner's total; a start equal to the total already
		/// fails, e.g. a start of 50 with a total of 50.
		/// </summary>
		public static ValidationResult CV_TurnOnAfter(double value, ValidationContext context)
		{
			var lPM = context.ObjectInstance as BasePumpingMode;
			var lOwner = lPM.GetOwner() as IPumpingModeOwner;
			if (lOwner != null && lPM._TurnOnAfter >= lOwner._VolumeToBePumped)
				return new ValidationResult(Properties.Resources.LatePMStart);
			return null;
		}
	}
}
