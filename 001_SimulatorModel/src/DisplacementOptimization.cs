/*
 * Finds, for each step of pumped volume, the highest pump flow rate the well tolerates, then turns
 * that profile into staged pumping modes and a duration table. BuildSet walks the volume in equal
 * increments. For each step it asks GetMaximumAllowable for the largest rate that CheckFlowRate
 * accepts, and records the rate, the limiting criterion and the ECD data under the current modes.
 * BuildModes condenses the profile into up to five stages with FindMaxSquare.
 * BuildDurationAnalisys compares the time for five down to one stages against pumping every step
 * at its own maximum. Every step drives one shared Calculator whose OptDisplacement operation is
 * overwritten with each volume and rate under test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Timers;
using EFCore;
using CalcLibrary.Hydraulic;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using CalcLibrary;
using System.Runtime.Remoting.Contexts;
using MathNet.Numerics;
using CalcLibrary.WellDesign;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Resources), "DisplacementOptimization")]
	[DescriptionRes(typeof(Resources), "DisplacementOptimizationDesc")]
	[Table("OD_Displacement")]
	public class DisplacementOptimization : CustomOptimization, IPumpingModeOwner
	{
		public DisplacementOptimization ()
			: base ()
		{
			// Each child list sets the child's Owner back to this object when it is attached, so
			// it persists under this optimization.
			_DataVsPumpedVolume = new EFList<DisplacementOptimization, FlowRateAtPumpedVolume>(this, childsProperty,
				(t, v) => { t.Owner = v; });
			_Modes = new EFList<DisplacementOptimization, DOPumpingMode>(this, modesProperty,
			    (t, v) => { t.Owner = v; });
			_Durations = new EFList<DisplacementOptimization, DispOptOperationDuration>(this, durationsProperty, (t, v) => { t.Owner = v; });
			_FluidsToBePumped = new EFList<DisplacementOptimization, DOFluid>(this, ftbpProperty, (t, v) => { t.Owner = v; });
			// The total volume is computed from the fluids, so any change to the fluid list must
			// also raise a notification for VolumeToBePumped.
			_FluidsToBePumped.ListChanged += _FluidsToBePumped_ListChanged;
		}

		private void _FluidsToBePumped_ListChanged(object sender, ListChangedEventArgs e)
		{
			_PropertyChanged(new SkipItemChanged("FluidsToBePumped"));
			_PropertyChanged(new SkipItemChanged("VolumeToBePumped"));
		}

		[Browsable(false)]
		public double _VolumeToBePumped
		{
			get
			{
				// The total pumped volume is the sum of the fluid volumes, and 0 when no fluids
				// are defined.
				return FluidsToBePumped.Count > 0 ? FluidsToBePumped.Sum(t => t._Volume) : 0;
			}
		}

		/// <summary>
		/// Volume of fluids to be pumped
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "VolumeToBePumped")]
		[DescriptionRes(typeof(Resources), "VolumeToBePumpedDesc")]
		public double VolumeToBePumped
		{
			// The volume is converted with the same domain id 5000 that BuildSet uses for its
			// volume range and its unit symbol.
			get { return GetMeasured(_VolumeToBePumped, SimulatorContext.DomainIds.Volume); }
		}

		[Browsable(false)]
		public double _VolumeIncrement { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), "VolumeIncrement")]
		[DescriptionRes(typeof(Resources), "VolumeIncrementDesc")]
		public double VolumeIncrement
		{
			get { return GetMeasured(_VolumeIncrement, SimulatorContext.DomainIds.Volume); }
			set { SetMeasured(VolumeIncrement, value, v => _VolumeIncrement = v, SimulatorContext.DomainIds.Volume); }
		}

		protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
		{
			aCalculator._InitialBitPosition = aCalculator._CorrectedInitialDepth;
			// The ECDController error code is ignored so that ECD excess does not count as a
			// calculator error here; CheckFlowRate tests the ECD limits itself and reports them as
			// criteria.
			aCalculator.IgnoredErrors.Add(new ECDController(null).Code);
			aCalculator.Operations.Add<OptDisplacement>()._BitPosition = aCalculator._InitialBitPosition;
		}

		protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
		{
			OptDisplacement lOperation = aCalculator.Operations.FirstOrDefault() as OptDisplacement;
			lOperation._BitPosition = aCalculator._CorrectedInitialDepth;
			aCalculator.BeginUpdate();
			// The fluid copy is wrapped in BeginUpdate/EndUpdate, so the operation is filled in
			// one batch before the explicit Recalculate below.
			lOperation.FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
			aCalculator.EndUpdate();
			if (Calculator.WellConstruction == null) calculator._WellConstruction.ChildExist = true;
			calculator.Recalculate(false);
		} 

		#region Properties

		[Browsable(false)]
		public int _NumberOfModes { get; set; }

		/// <summary>
		/// Number of operation modes
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "NumberOfPhases")]
		public int NumberOfModes
		{
			get
			{
				return _NumberOfModes;
			}
			set
			{
				// Only the upper bound of 5 is enforced here; a zero or negative count is rejected
				// later by FindMaxSquare, which BuildModes reports as the 1–5 message.
				value = Math.Min(5, value);
				SetValue(NumberOfModes, value, v => _NumberOfModes = v);
			}
		}

		/// <summary>
		/// Turbulent flow control
		/// </summary>
		[Browsable(false)]
		public TurbulentFlowControl _AvoidTurbulentFlow { get; set; }

		/// <summary>
		/// Turbulent flow control
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "AvoidTurbulentFlow")]
		public TurbulentFlowControl AvoidTurbulentFlow
		{
			get
			{
				return _AvoidTurbulentFlow;
			}
			set
			{
				SetValue(AvoidTurbulentFlow, value, v => _AvoidTurbulentFlow = v);
			}
		}

		[Browsable(false)]
		public EFList<DisplacementOptimization, FlowRateAtPumpedVolume> _DataVsPumpedVolume { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), "DataVsFlowRate")]
		public EFList<DisplacementOptimization, FlowRateAtPumpedVolume> DataVsPumpedVolume { get { _DataVsPumpedVolume.LoadData(); return _DataVsPumpedVolume; } }

		[Browsable(false)]
		[NotMapped]
		public double _PumpsOutputPerStroke 
		{ 
			get
			{
				return Owner.Rig._PumpsOutputPerStroke;
			}
		}

		/// <summary>
		/// Explicit interface implementation computing the same total as _VolumeToBePumped, but
		/// from the backing list without calling LoadData.
		/// </summary>
		double IPumpingModeOwner._VolumeToBePumped => _FluidsToBePumped.Count > 0 ? _FluidsToBePumped.Sum(t => t._Volume) : 0;

		#endregion

		/// <summary>
		/// Calculator.Hydraulics(ref MudPumpDischarge, MudWeight), StandPipePressure <= MaxStandPipePressure, ECD < FPP. If one condition fail returns info code.
		/// </summary>
		/// <param name="aFlowRate">Flow rate for verification</param>
		/// <param name="aCode">Info or error code</param>
		/// <returns>Returns 1 if success, -1 if failed and 0 if break(optimization process)</returns>
		public int CheckFlowRate(ref double aFlowRate, ref int aCode)
		{
			// Requested rates above the rig's pump limit are clamped down, and the clamped value
			// is written back through ref, so the caller sees the rate actually tested.
			var lMaxFlowRate = Owner.Rig._MaxPumpsFlowRate;
			if (lMaxFlowRate > 0) aFlowRate = Math.Min(aFlowRate, lMaxFlowRate);
			(Calculator.CurrentActivity as OptDisplacement)._FlowRate = aFlowRate;
			Calculator.Recalculate(false);

			var lMaxStandPipe = Owner.Rig._MaxStandPipePressure;
			// The checks run in a fixed order and the first failure wins, so a rate that breaks
			// both the standpipe and fracture limits is reported as code 2.
			if (lMaxStandPipe > 0 && Calculator.HydraulicsSummary._StandPipePressure >= lMaxStandPipe)
			{
				aCode = 2;
				return -1;
			}

			if (Calculator.DensitiesAtBottom._ECD > Calculator.DensitiesAtBottom._FractureEqDensity) // Bottom hole is too weak
			{
				aCode = 5;
				return -1;
			}

			if (Calculator.DensitiesAtShoe._ECD > Calculator.DensitiesAtShoe._FractureEqDensity)
			{
				aCode = 4;
				return -1;
			}

			// Turbulence is tested only in the zone chosen: open hole means annulus cells at or
			// below the shoe MD; Annulus means the whole annulus; Everywhere adds the inside of
			// the pipe. Any other setting skips this check.
			if (AvoidTurbulentFlow == TurbulentFlowControl.OpenHole)
			{
				if (calculator.DataByDepth.Any(t => t._MD >= calculator.WellConstruction._ShoeMD && t.InsideAnnulas.FlowType == FlowType.Turbulent))
				{
					aCode = 3;
					return -1;
				}
			}
			else if (AvoidTurbulentFlow == TurbulentFlowControl.Annulus)
			{
				if (calculator.DataByDepth.Any(t => t.InsideAnnulas.FlowType == FlowType.Turbulent))
				{
					aCode = 3;
					return -1;
				}
			}
			else if (AvoidTurbulentFlow == TurbulentFlowControl.Everywhere)
			{
				if (calculator.DataByDepth.Any(t => t.InsideAnnulas.FlowType == FlowType.Turbulent) ||
					calculator.DataByDepth.Any(t => t.InsidePipe.FlowType == FlowType.Turbulent))
				{
					aCode = 3;
					return -1;
				}
			}

			// This is a loss check: it fails when an open-hole cell's annular ECD reaches its
			// _OWMax.
			if (Calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.OpenHole && t.InsideAnnulas._ECD >= t._OWMax)) //Check fluid loss in open hole.
			{
				aCode = 6;
				return -1;
			}

			// A rate that passed every limit and equals the pump maximum cannot go higher, so code
			// 1 with result 0 tells the search to stop there.
			if (aFlowRate == lMaxFlowRate)
			{
				aCode = 1;
				return 0;
			}

			return +1;
		}

		/// <summary>
		/// Add ECD data to set
		/// </summary>
		/// <param name="aTarget">Target element</param>
		private void AddModeData(FlowRateAtPumpedVolume aTarget)
		{
			var lOperation = Calculator.ActiveOperation as OptDisplacement;

			// Picks the mode active at this pumped volume. With no active mode, such as before
			// BuildModes has run, the record keeps its previous mode data.
			var lMode = BasePumpingMode.GetActiveMode(Modes, aTarget._PumpedVolume);
			if (lMode != null)
			{
				lOperation._PumpedVolume = aTarget._PumpedVolume;
				lOperation._FlowRate = lMode._FlowRate;
				aTarget._ModeFlowRate = lMode._FlowRate;
				// ECD and standpipe values are written only when Recalculate reports success;
				// otherwise the record keeps its old values while _ModeFlowRate is already
				// updated.
				if (Calculator.Recalculate(false))
				{
					aTarget._ECDAtBottom = Calculator.DensitiesAtBottom._ECD;
					aTarget._ECDAtShoe = Calculator.DensitiesAtShoe._ECD;
					aTarget._StandpipePressure = Calculator.HydraulicsSummary._StandPipePressure;
				}
			}
		}

		public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
		{
			// Clearing the field makes the run start from a fresh calculator state instead of one
			// left by an earlier run.
			calculator = null;
			if (_StepByDepth <= 0) throw new ApplicationException(Resources.StepByDepthGreaterThanZero);
			if (Owner.Rig._MaxPumpsFlowRate <= 0)
				throw new ApplicationException(string.Format(Resources.ValueOfGTh_F2,
				    Resources.MaxPumpFlowRate, 0d));
			if (_VolumeIncrement <= 0) throw new ApplicationException(Resources.StepByVolumeGreaterThanZero);
			// The volume range needs between 10 and 250 intervals, so the increment must be
			// roughly 1/250 to 1/10 of the total volume. For example, 100 units at an increment of
			// 20 gives too few intervals and is rejected.
			var lRange = new IterationRange { _From = 0, _To = _VolumeToBePumped, _Step = _VolumeIncrement, domainId = 5000 };
			int lCount = lRange.IterationsCount();
			if (Math.Abs(lCount) < 10) throw new ApplicationException(Resources.ValueOfStepSplitVolumeMoreThan10Intervals);
			if (Math.Abs(lCount) > 250) throw new ApplicationException(Resources.ValueOfStepSplitVolumeLessThan250Intervals);
			Calculator.BeginCalculations();
			_DataVsPumpedVolume.BeginUpdate();
			var lOperation = Calculator.CurrentActivity as OptDisplacement;
			try
			{
				_DataVsPumpedVolume.DeleteAll();
				Calculator.DataByDepth.Clear();
				// Each step's search is seeded from the previous step's result, starting with the
				// rig maximum. A zero result falls back to the maximum on the next step.
				var lPrevFlowRate = Owner.Rig._MaxPumpsFlowRate;
				for (int t = 0; t < lCount; t++)
				{
					if (aCancel()) break;
					if (lPrevFlowRate == 0)
						lPrevFlowRate = Owner.Rig._MaxPumpsFlowRate;
					var lVolume = lRange.GetIterationValue(t);
					var lItem = _DataVsPumpedVolume.Add();
					lItem._PumpedVolume = lVolume;
					_DataVsPumpedVolume.UpdatePosition(lItem, false);
					lOperation._PumpedVolume = lVolume; 
					// The search starts at half the previous rate with a tolerance of one
					// thousandth of it. A previous rate of 2.0 gives a start of 1.0 and a
					// tolerance of 0.002.
					var lRes = GetMaximumAllowable(lPrevFlowRate / 2, CheckFlowRate, lPrevFlowRate / 1000);
					lItem._FlowRate = Math.Round(lRes.Value, 5);
					// The result's Key is the code from CheckFlowRate that ended the search,
					// stored as the limiting criterion.
					lItem._MaxFRCriterion = (MaxCriterion)lRes.Key;
					lItem._DisbalancePressure = Calculator.HydraulicsSummary._PressureImbalance;
					// AddModeData overwrites the operation's flow rate with the mode rate, so the
					// pressure imbalance must be read before it.
					AddModeData(lItem);
					lPrevFlowRate = lItem._FlowRate;
					// A step with no positive allowable rate is logged as a critical error, and
					// the check below then ends the loop at that volume.
					if (lItem._FlowRate <= 0)
					{
						var lError = calculator.Errors.Add();
						lError._ErrorType = SEType.Critical;
						lError._InternalId = string.Format("Pumped Volume: {0}", lItem.PumpedVolume);
						lError._Description = string.Format(Resources.WrongModeForDisplacement, lItem.PumpedVolume, Domain.GetCurrentOUMSymbol(null, 5000L));
					}
					if (Calculator.Errors.Any(e => e.ErrorType == SEType.Critical)) break;
					if (aProgress != null) aProgress(lRange.Progress(lVolume));
				}
				// The duration table is rebuilt even when the loop was cancelled or stopped early.
				BuildDurationAnalisys();
			}
			finally
			{
				Calculator.EndCalculations();
				_PropertyChanged("Calculator");
				// The Reset notification makes views of Modes refresh their ECD-dependent data,
				// since AddModeData has rerun the calculator.
				Modes.OnListChanged(ListChangedType.Reset, -1);
				_DataVsPumpedVolume.EndUpdate();
			}
		}

		public void BuildModes(Action<int> aProgress, Func<bool> aCancel)
		{
			try
			{
				if (DataVsPumpedVolume.LastOrDefault() != null)
				{
					// Both sides are display-unit values; a profile ending short of the total
					// volume cannot support modes for the whole job.
					if (DataVsPumpedVolume.LastOrDefault().PumpedVolume < VolumeToBePumped)
						throw new ApplicationException(Resources.MaxFlowRateProfileNotCoveVolToBePumped);
					if (DataVsPumpedVolume.Any(t => t._FlowRate <= 0)) throw new ApplicationException(Resources.MaxFlowRateProfileContainsZero);
				}
				// FindMaxSquare returns (volume, rate) pairs, one per stage, where each Key is the
				// volume at which that stage ends.
				var lValues = FindMaxSquare(DataVsPumpedVolume, t => t._PumpedVolume, t => t._FlowRate, _NumberOfModes);
				Modes.BeginUpdate();
				try
				{
					Modes.DeleteAll();
					double lTurnOn = 0;
					for (int t = 0; t < lValues.Count(); t++)
					{
						var lItem = Modes.Add(false);
						lItem._TurnOnAfter = lTurnOn;
						// Each stage turns on where the previous one ended. Pairs (40, 3.0) and
						// (100, 2.0) give stages starting at 0 at 3.0 and at 40 at 2.0.
						lTurnOn = lValues[t].Key;
						lItem._FlowRate = lValues[t].Value;
					}
					Modes.Sort();
					// New modes change the rate at each profile volume, so the ECD and standpipe
					// data of every record are recomputed.
					RefreshECDData(null, null);
					_PropertyChanged("EstimatedDuration");
				}
				finally
				{
					Modes.EndUpdate();
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new ApplicationException(Resources.NumberOfModesMustBeBetween1And5);
			}
			catch (ArgumentException)
			{
				throw new ApplicationException(Resources.MaxFlowRatesProfileContainsAtLeastTwoRecords);
			}
		}

		public void BuildDurationAnalisys()
		{
			Durations.DeleteAll();
			Durations.BeginUpdate();
			try
			{
				// A table is built only from at least two records, and only when the final record
				// has a positive rate.
				if (DataVsPumpedVolume.Count > 1 && DataVsPumpedVolume.LastOrDefault()._FlowRate > 0)
				{
					double lPrevVolume = 0;
					// The closure keeps lPrevVolume between calls, so it must be called in
					// ascending volume order. Each call's rate applies to the volume since the
					// previous call.
					Func<double, double, long> lDuration = (aVolume, aFlowRate) =>
					{
						long lRes = 0;
						if (aFlowRate > 0)
						{
							// Volume per rate is taken as minutes: 10 units at 2 per minute gives
							// 5 minutes, stored as 300 seconds in ticks. The first record at
							// volume 0 adds nothing.
							double lDurationInMinutes = (aVolume - lPrevVolume) / aFlowRate;
							lRes = Convert.ToInt64(Math.Round(lDurationInMinutes * 60) * TimeSpan.TicksPerSecond);
						}
						// The volume marker moves on even when the rate is zero, so that interval
						// adds no time.
						lPrevVolume = aVolume;
						return lRes;
					};

                    // The row with stage count 0 is the shortest time: each volume step pumped at
                    // its own maximum rate.
                    long lTotalDuration = DataVsPumpedVolume.Sum(t => lDuration(t._PumpedVolume, t._FlowRate));

					var lMin = Durations.Add();
					lMin._StagesCount = 0;
					lMin._Duration = lTotalDuration;
					for (int t = 5; t > 0; t--)
					{
						// The marker is reset before each stage count, because every count sums a
						// new sequence from volume 0.
						lPrevVolume = 0;
						long lDurationValue = FindMaxSquare(DataVsPumpedVolume, p => p._PumpedVolume, p => p._FlowRate, t)
                            .Sum(p => lDuration(p.Key, p.Value));
						var lNew = Durations.Add();
						lNew._StagesCount = t;
						lNew._Duration = lDurationValue;
					}
				}
			}
			finally
			{
				Durations.EndUpdate();
			}
		}

		public void RefreshECDData(Action<int> aProgress, Func<bool> aCancel)
		{
			Calculator.BeginCalculations();
			try
			{
				var lOperation = Calculator.ActiveOperation;
				// The loop reruns the calculator once per profile record with the rate of the mode
				// active at that volume.
				foreach (FlowRateAtPumpedVolume lItem in DataVsPumpedVolume)
				{
					AddModeData(lItem);
				}
				DataVsPumpedVolume.EndUpdate();
			}
			finally
			{
				Calculator.EndCalculations();
			}
		}

		#region SetOfModes

		[Browsable(false)]
		public EFList<DisplacementOptimization, DOPumpingMode> _Modes { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), "StagesOperation")]
		public EFList<DisplacementOptimization, DOPumpingMode> Modes { get { _Modes.LoadData(); return _Modes; } }

		#endregion

		#region EstimatedDuration

		[Browsable(false)]
		public TimeSpan _EstimatedDuration
		{
			get
			{
				// The estimated duration is the sum of the mode durations.
				return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));
			}
		}

		/// <summary>
		/// Estimated Duration
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "EstimatedDuration")]
		public TimeSpan EstimatedDuration
		{
			get
			{
				return _EstimatedDuration;
			}
		}

		#endregion

		/// <summary>
		/// Lists every mode's text, joined by semicolons, in the recommendation text.
		/// </summary>
		public override string Recommendations => string.Format(Resources.UseNextModes_TS_F1, string.Join("; ", Modes.Select(t => t.ToString())));

		/// <summary>
		/// Fluids to be pumped
		/// </summary>
		[Browsable(false)]
		public EFList<DisplacementOptimization, DOFluid> _FluidsToBePumped { get; private set; }

		[NotMapped]
		[ListIsEmpty]
		[DisplayNameRes(typeof(Resources), "FluidsToBePumped")]
		[DescriptionRes(typeof(Resources), "FluidsToBePumpedDesc")]
		public EFList<DisplacementOptimization, DOFluid> FluidsToBePumped { get { _FluidsToBePumped.LoadData(); return _FluidsToBePumped; } }

        #region Durations

		[Browsable(false)]
		public EFList<DisplacementOptimization, DispOptOperationDuration> _Durations { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Resources), "DurationAnalysis")]
		[DescriptionRes(typeof(Resources), "DurationAnalysisDesc")]
		public EFList<DisplacementOptimization, DispOptOperationDuration> Durations
		{
			get { _Durations.LoadData(); return _Durations; }
		}

		#endregion

		private static Expression<Func<DisplacementOptimization, ICollection<FlowRateAtPumpedVolume>>> childsProperty = t => t._DataVsPumpedVolume;

		private static Expression<Func<DisplacementOptimization, ICollection<DOPumpingMode>>> modesProperty = t => t._Modes;

		private static Expression<Func<DisplacementOptimization, ICollection<DOFluid>>> ftbpProperty = t => t._FluidsToBePumped;

		private static Expression<Func<DisplacementOptimization, ICollection<DispOptOperationDuration>>> durationsProperty = t => t._Durations;

        private static ChildValidator<DisplacementOptimization>[] childValidators = new ChildValidator<DisplacementOptimization>[] 
        { 
            new ChildValidator<DisplacementOptimization>(vc => vc.ObjectInstance is DOPumpingMode && vc.MemberName == "FlowRate",
            (o, vc) =>
            {
                // A mode covers volumes from _TurnOnAfter up to, but not including, _TurnOnAfter
                // plus its own volume.
                double lStart = (vc.ObjectInstance as DOPumpingMode)._TurnOnAfter;
                double lEnd = (vc.ObjectInstance as DOPumpingMode)._TurnOnAfter+ (vc.ObjectInstance as DOPumpingMode)._VolumeToBePumped;
                // The mode rate is invalid if any profile record in its range allows less. A mode
                // from 40 for 60 units at 2.5 fails when the record at 70 allows only 2.2.
                return !o.DataVsPumpedVolume.Any(t =>  t._PumpedVolume >= lStart && t._PumpedVolume < lEnd && t._FlowRate < (vc.ObjectInstance as DOPumpingMode)._FlowRate);
            },  Resources.FlowRateExceedMaximumAllowable),
        };

		public override void ValidateChild(ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
		{
			// The flow-rate check on child modes runs before the base class's child validation.
			ChildValidator<DisplacementOptimization>.Validate(this, aValidationContext, childValidators, aFailedChecks);
			base.ValidateChild(aValidationContext, aFailedChecks);
		}
	}
}
