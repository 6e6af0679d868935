/*
 * Plans how to pump a displacement. For each step of pumped volume, it finds the highest flow rate
 * that the rig and well limits allow. It then groups that profile into NumberOfModes constant-rate
 * pumping modes and estimates how long each grouping would take. BuildSet drives the simulation
 * calculator through its single OptDisplacement operation, with CheckFlowRate as the limit test
 * for each tried rate and AddModeData recording ECD and standpipe pressure under the chosen modes.
 * BuildModes and BuildDurationAnalisys only read the stored profile, so BuildSet must fill it
 * first. The fluid, profile, mode and duration lists are EF child collections whose items get this
 * object as their Owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using CalcLibrary.GeothermalGradient;
using CalcLibrary.Hydraulic;
using CalcLibrary.MathTools;
using CalcLibrary.WellDesign;
using EFCore;

namespace SimulatorModel
{
    #region Displacement Optimization

    #region Displacement Optimization Design

    [DisplayNameRes(typeof(Properties.Resources), "DisplacementOptimization")]
    [DescriptionRes(typeof(Properties.Resources), "DisplacementOptimizationDesc")]
    [Table("OD_Displacement")]
    public class DisplacementOptimization : CustomOptimization, IPumpingModeOwner
    {
        #region Constructor

        public DisplacementOptimization()
            : base()
        {
            // Each child list is bound to one of the static expressions declared further down,
            // plus a setter that assigns this object as the Owner of every item added.
            _DataVsPumpedVolume = new EFList<DisplacementOptimization, FlowRateAtPumpedVolume>(this, childsProperty, (t, v) => t.Owner = v);
            _Modes = new EFList<DisplacementOptimization, DOPumpingMode>(this, modesProperty, (t, v) => t.Owner = v);
            _Durations = new EFList<DisplacementOptimization, DispOptOperationDuration>(this, durationsProperty, (t, v) => t.Owner = v);
            _FluidsToBePumped = new EFList<DisplacementOptimization, DOFluid>(this, ftbpProperty, (t, v) => t.Owner = v);
            // VolumeToBePumped has no setter and is derived from the fluid list, so edits to that
            // list are the only point where its change can be announced.
            _FluidsToBePumped.ListChanged += _FluidsToBePumped_ListChanged;
       }


        void _FluidsToBePumped_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged(new SkipItemChanged("FluidsToBePumped"));
            _PropertyChanged(new SkipItemChanged("VolumeToBePumped"));
        }

        #endregion Constructor

        #region Properties

        #region VolumeToBePumped

        [Browsable(false)]
        public double _VolumeToBePumped
        {
            // This is the raw sum of the fluid volumes, and it is 0 when no fluid is listed.
            // BuildSet uses it as the upper bound of the volume iteration.
            get { return FluidsToBePumped.Count > 0 ? FluidsToBePumped.Sum(t => t._Volume) : 0; }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "VolumeToBePumped")]
        [DescriptionRes(typeof(Properties.Resources), "VolumeToBePumpedDesc")]
        public double VolumeToBePumped
        {
            // Converted through GetMeasured with the same domain id that the increment and the
            // iteration range use, so the displayed total and step stay in one unit.
            get { return GetMeasured(_VolumeToBePumped, 5000); }
        }

        #endregion VolumeToBePumped

        #region VolumeIncrement

        [Browsable(false)]
        public double _VolumeIncrement { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "VolumeIncrement")]
        [DescriptionRes(typeof(Properties.Resources), "VolumeIncrementDesc")]
        public double VolumeIncrement
        {
            get { return GetMeasured(_VolumeIncrement, 5000); }
            set { SetMeasured(VolumeIncrement, value, v => _VolumeIncrement = v, 5000); }
        }

        #endregion VolumeIncrement

        #endregion Properties

        #region SimulationProcess Initialization

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // The bit stays at the corrected initial depth for the whole displacement, because the
            // optimisation moves fluid rather than pipe.
            aCalculator._InitialBitPosition = aCalculator._CorrectedInitialDepth;
            // The error code of an ECDController is ignored here, so exceeding ECD does not stop
            // the simulation. CheckFlowRate tests ECD limits itself instead.
            aCalculator.IgnoredErrors.Add(new ECDController(null).Code);

            // Exactly one OptDisplacement operation is created. CalculatorInitialized and BuildSet
            // later take it back as the first, current or active operation.
            aCalculator.Operations.Add<OptDisplacement>()._BitPosition = aCalculator._InitialBitPosition;
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            var lOptAct = aCalculator.Operations.FirstOrDefault() as OptDisplacement;
            lOptAct._BitPosition = aCalculator._CorrectedInitialDepth;

            aCalculator.BeginUpdate();
            // The fluids are copied into the operation between BeginUpdate and EndUpdate, so the
            // calculator is not updated item by item while the list is filled.
            lOptAct.FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
            aCalculator.EndUpdate();

            // When the calculator has no well construction yet, its backing well construction is
            // flagged as existing before the first recalculation.
            if (Calculator.WellConstruction == null)
                calculator._WellConstruction.ChildExist = true;
            calculator.Recalculate(false);
        }

        #endregion SimulationProcess Initialization

        #region Properties
        #region Number of Stages

        [Browsable(false)]
        public int _NumberOfModes { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "NumberOfPhases")]
        public int NumberOfModes
        {
            get { return _NumberOfModes; }
            set
            {
                // Only an upper cap of 5 is applied here. A zero or negative count is left for
                // BuildModes to reject, through the ArgumentOutOfRangeException that it
                // translates.
                value = Math.Min(5, value);
                SetValue(NumberOfModes, value, v => _NumberOfModes = v);
            }
        }

        #endregion Number of Stages

        #region AvoidTurbulentFlow

        [Browsable(false)]
        public TurbulentFlowControl _AvoidTurbulentFlow { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AvoidTurbulentFlow")]
        public TurbulentFlowControl AvoidTurbulentFlow
        {
            get { return _AvoidTurbulentFlow; }
            set { SetValue(AvoidTurbulentFlow, value, v => _AvoidTurbulentFlow = v); }
        }

        #endregion AvoidTurbulentFlow

        #region ChildCollection
        #region DataVsFlowRate

        [Browsable(false)]
        public EFList<DisplacementOptimization, FlowRateAtPumpedVolume> _DataVsPumpedVolume { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DataVsFlowRate")]
        public EFList<DisplacementOptimization, FlowRateAtPumpedVolume> DataVsPumpedVolume { get { _DataVsPumpedVolume.LoadData(); return _DataVsPumpedVolume; } }

        #endregion DataVsFlowRate

        #endregion ChildCollection

		#endregion

		#region New

		double IPumpingModeOwner._VolumeToBePumped
		{
			// Explicit interface form of the same sum as _VolumeToBePumped, read from the backing
			// list without forcing LoadData.
			get { return _FluidsToBePumped.Count > 0 ? _FluidsToBePumped.Sum(t => t._Volume) : 0; }
		}

		[Browsable(false)]
		[NotMapped]
		public double _PumpsOutputPerStroke { get { return Owner.Rig._PumpsOutputPerStroke; } }

		/// <summary>
		/// Limit test for one candidate rate. The rate is capped at the rig maximum when that is
		/// positive, applied to the current operation and recalculated. Checks then run in this
		/// order: standpipe pressure (code 2), ECD against fracture at bottom (5) and at shoe (4),
		/// turbulence (3), and open-hole ECD against _OWMax (6). The first failure returns -1. A
		/// passing rate returns 0 with code 1 when it sits exactly at the rig maximum, and 1
		/// otherwise.
		/// </summary>
		public int CheckFlowRate(ref double aFlowRate, ref int aCode)
		{
			double lMaxFlowRate = Owner.Rig._MaxPumpsFlowRate;
			if (lMaxFlowRate > 0)
				aFlowRate = Math.Min(aFlowRate, lMaxFlowRate);

			(Calculator.CurrentActivity as OptDisplacement)._FlowRate = aFlowRate;
			Calculator.Recalculate(false);

			double lMaxPressure = Owner.Rig._MaxStandPipePressure;
			// Touching the limit counts as a failure: a pressure equal to the maximum already
			// returns -1.
			if (lMaxPressure > 0 && Calculator.HydraulicsSummary._StandPipePressure >= lMaxPressure)
			{
				aCode = 2;
				return -1;
			}

			if (Calculator.DensitiesAtBottom._ECD > Calculator.DensitiesAtBottom._FractureEqDensity)
			{
				aCode = 5;
				return -1;
			}

			if (Calculator.DensitiesAtShoe._ECD > Calculator.DensitiesAtShoe._FractureEqDensity)
			{
				aCode = 4;
				return -1;
			}

			if (AvoidTurbulentFlow == TurbulentFlowControl.OpenHole)
			{
				// OpenHole only looks at depths at or below the shoe MD, while Annulus checks the
				// whole annulus. Everywhere also tests flow inside the pipe.
				if (calculator.DataByDepth.Any(t => t._MD >= calculator.WellConstruction._ShoeMD && t.InsideAnnulas.FlowType == CalcLibrary.Hydraulic.FlowType.Turbulent))
				{
					aCode = 3;
					return -1;
				}
			}
			else if (AvoidTurbulentFlow == TurbulentFlowControl.Annulus)
			{
				if (calculator.DataByDepth.Any(t => t.InsideAnnulas.FlowType == CalcLibrary.Hydraulic.FlowType.Turbulent))
				{
					aCode = 3;
					return -1;
				}
			}
			else if (AvoidTurbulentFlow == TurbulentFlowControl.Everywhere)
			{
				if (
					calculator.DataByDepth.Any(t => t.InsideAnnulas.FlowType == CalcLibrary.Hydraulic.FlowType.Turbulent) ||
					calculator.DataByDepth.Any(t => t.InsidePipe.FlowType == CalcLibrary.Hydraulic.FlowType.Turbulent)
					)
				{
					aCode = 3;
					return -1;
				}
			}

			// Only rows of hole type are compared against _OWMax, and an ECD equal to the limit
			// already fails.
			if (Calculator.DataByDepth.Any(t => t._HoleType == WCDetailType.Hole && t.InsideAnnulas._ECD >= t._OWMax))
			{
				aCode = 6;
				return -1;
			}

			// Reaching the rig maximum is a success with its own code, so the returned criterion
			// can tell pump capacity apart from a well limit.
			if (aFlowRate == lMaxFlowRate)
			{
				aCode = 1;
				return 0;
			}

			return 1;
		}


		/// <summary>
		/// Replays one profile point under the mode that is active at its pumped volume, and stores
		/// the mode rate plus the resulting bottom ECD, shoe ECD and standpipe pressure. With no
		/// active mode the point is left as it is. When Recalculate reports false, only the mode
		/// rate is updated.
		/// </summary>
		private void AddModeData(FlowRateAtPumpedVolume aTarget)
		{
			var lCurrOper = Calculator.ActiveOperation as OptDisplacement;
			var lMode = BasePumpingMode.GetActiveMode(Modes, aTarget._PumpedVolume);

			if (lMode != null)
			{
				lCurrOper._PumpedVolume = aTarget._PumpedVolume;
				lCurrOper._FlowRate = lMode._FlowRate;
				aTarget._ModeFlowRate = lMode._FlowRate;

				if (Calculator.Recalculate(false))
				{
					aTarget._ECDAtBottom = Calculator.DensitiesAtBottom._ECD;
					aTarget._ECDAtShoe = Calculator.DensitiesAtShoe._ECD;
					aTarget._StandpipePressure = Calculator.HydraulicsSummary._StandPipePressure;
				}
			}
		}
		#endregion

		#region Calculations
		public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
		{
			// The cached calculator field is cleared before any validation, so the Calculator
			// calls below obtain it again.
			calculator = null;

			if (_StepByDepth <= 0)
				throw new ApplicationException(Properties.Resources.StepByDepthGreaterThanZero);

			if (Owner.Rig._MaxPumpsFlowRate <= 0)
				throw new ApplicationException(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.MaxPumpFlowRate, 0d));

			if (_VolumeIncrement <= 0)
				throw new ApplicationException(Properties.Resources.StepByVolumeGreaterThanZero);

			IterationRange lIterator = new IterationRange()
			{
				_From = 0,
				_To = _VolumeToBePumped,
				_Step = _VolumeIncrement,
				domainId = 5000
			};

			// The step count must lie between 10 and 250 intervals. Both limits are checked on the
			// absolute value.
			int lStepsCount = lIterator.IterationsCount();

			if (Math.Abs(lStepsCount) < 10)
				throw new ApplicationException(Properties.Resources.ValueOfStepSplitVolumeMoreThan10Intervals);

			if (Math.Abs(lStepsCount) > 250)
				throw new ApplicationException(Properties.Resources.ValueOfStepSplitVolumeLessThan250Intervals);


			Calculator.BeginCalculations();

			_DataVsPumpedVolume.BeginUpdate();

			OptDisplacement lDispAct = Calculator.CurrentActivity as OptDisplacement;

			try
			{
				// The old profile rows and per-depth results are removed inside BeginCalculations
				// and BeginUpdate, so a cancelled or failed run ends with the finally block below.
				_DataVsPumpedVolume.DeleteAll();
				Calculator.DataByDepth.Clear();

				double lMPFR = Owner.Rig._MaxPumpsFlowRate;

				for (int i = 0; i < lStepsCount; i++)
				{
					if (aCancel())
						break;

					// lMPFR carries the previous step's allowed rate into the next search. A zero
					// value is replaced by the rig maximum before it is used.
					if (lMPFR == 0)
						lMPFR = Owner.Rig._MaxPumpsFlowRate;

					double lVol = lIterator.GetIterationValue(i);

					var lData = _DataVsPumpedVolume.Add(true);
					lData._PumpedVolume = lVol;
					// Each new row is positioned as soon as its volume is known, so rows stay
					// ordered by pumped volume. BuildModes and the duration sums depend on that
					// order.
					_DataVsPumpedVolume.UpdatePosition(lData, false);

					lDispAct._PumpedVolume = lVol;

					// The search receives half of lMPFR and a thousandth of lMPFR, together with
					// CheckFlowRate as its test. With lMPFR at 2000, for example, it gets 1000 and
					// 2. The result's Key is stored as the limiting criterion and its Value as the
					// rate.
					var FlowRate = GetMaximumAllowable(lMPFR / 2, CheckFlowRate, lMPFR / 1000);
					lData._FlowRate = System.Math.Round(FlowRate.Value, 5);
					lData._MaxFRCriterion = (MaxCriterion)FlowRate.Key;
					lData._DisbalancePressure = Calculator.HydraulicsSummary._PressureImbalance;

					AddModeData(lData);
					// The rounded rate becomes lMPFR, so the next pumped-volume step is searched
					// relative to this step's result.
					lMPFR = lData._FlowRate;

					// A non-positive allowed rate means this volume cannot be pumped, so a
					// critical error naming the volume is raised. The critical-error check right
					// after then ends the loop.
					if (lData._FlowRate <= 0)
					{
						var lError = calculator.Errors.Add(true);
						lError._ErrorType = SEType.Critical;
						lError._InternalId = string.Format("Pumped Volume: {0}", lData.PumpedVolume);
						lError._Description = string.Format(Properties.Resources.WrongModeForDisplacement, lData.PumpedVolume, Domain.GetCurrentOUMSymbol(null, 5000));
					}

					if (Calculator.Errors.Any(t => t.ErrorType == SEType.Critical))
						break;

					if (aProgress != null)
						aProgress(lIterator.Progress(lVol));
				}

				// Runs after the loop even when it was cancelled or stopped by an error, so the
				// duration rows reflect whatever part of the profile was built.
				BuildDurationAnalisys();
			}
			finally
			{
				Calculator.EndCalculations();

				_PropertyChanged("Calculator");
				// A Reset notification on Modes makes listeners reread the modes, whose ECD data
				// depends on the profile just rebuilt.
				Modes.OnListChanged(ListChangedType.Reset, -1);
				_DataVsPumpedVolume.EndUpdate();

			}
		}

		public void BuildModes(Action<int> aProgress, Func<bool> aCancel)
		{
			#region Validating
			try
			{

				// An empty profile skips both checks. FindMaxSquare is then relied on to raise the
				// ArgumentException reported below as needing at least two records.
				if (DataVsPumpedVolume.LastOrDefault() != null)
				{
					if (DataVsPumpedVolume.LastOrDefault().PumpedVolume < VolumeToBePumped)
					{
						throw new ApplicationException(Properties.Resources.MaxFlowRateProfileNotCoveVolToBePumped);
					}

					if (DataVsPumpedVolume.Any(t => t._FlowRate <= 0))
					{
						throw new ApplicationException(Properties.Resources.MaxFlowRateProfileContainsZero);
					}
				}

				#endregion

				// Each returned pair is read as the volume at which a stage ends (Key) and the
				// rate of that stage (Value).
				var lRes = FindMaxSquare(DataVsPumpedVolume, t => t._PumpedVolume, t => t._FlowRate, _NumberOfModes);

				Modes.BeginUpdate();

				try
				{
					Modes.DeleteAll();

					double lVol = 0;

					for (int i = 0; i < lRes.Count(); i++)
					{
						// Each mode starts where the previous pair ended. Pairs (300, 5) and (800,
						// 3), for example, give one mode at rate 5 from volume 0 and one at rate 3
						// from volume 300.
						var Mode = Modes.Add(false);
						Mode._TurnOnAfter = lVol;
						lVol = lRes[i].Key;
						Mode._FlowRate = lRes[i].Value;
					}

					Modes.Sort();
					// Once the modes change, every profile point is replayed under its new mode,
					// so the stored ECD and pressure match the stages.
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
				throw new ApplicationException(Properties.Resources.NumberOfModesMustBeBetween1And5);
			}
			catch (ArgumentException)
			{
				throw new ApplicationException(Properties.Resources.MaxFlowRatesProfileContainsAtLeastTwoRecords);
			}
		}

		public void BuildDurationAnalisys()
		{
			Durations.DeleteAll();
			Durations.BeginUpdate();

			try
			{
				// The analysis only runs when the profile has at least two points and the last
				// point has a positive rate.
				if (DataVsPumpedVolume.Count > 1 && DataVsPumpedVolume.LastOrDefault()._FlowRate > 0)
				{
					double lPrevVolume = 0;
					// Seconds are stored as TimeSpan ticks, 10,000,000 per second. A step from
					// volume 40 to 100 at rate 2 takes (100 − 40) / 2 = 30 per-minute units, which
					// is 1800 seconds or 18,000,000,000 ticks. The closure keeps lPrevVolume
					// between calls, so it depends on the items being summed in order.
					Func<double, double, long> lDuration = (aVolume, aFlowRate) =>
						{
							long lRes = 0;

							// A zero rate adds no time, but the volume still advances, so that
							// interval is skipped rather than carried into the next one.
							if (aFlowRate > 0)
								lRes = Convert.ToInt64(Math.Round((aVolume - lPrevVolume) / aFlowRate * 60) * 10000000);

							lPrevVolume = aVolume;

							return lRes;
						};

					long lDur = DataVsPumpedVolume.Sum(t => lDuration(t._PumpedVolume, t._FlowRate));

					var lOperDur = Durations.Add(true);
					// Stage count 0 is the per-point profile, with every step at its own maximum
					// rate. Its Name reads "Minimal".
					lOperDur._StagesCount = 0;
					lOperDur._Duration = lDur;

					for (int i = 5; i > 0; i--)
					{
						// lPrevVolume must return to 0 before each grouping, or its first stage
						// would be measured from the last volume of the previous sum.
						lPrevVolume = 0;

						// One row is added for each grouping from five stages down to one. Each
						// stage's time runs from the previous stage's end volume to its own.
						lDur = FindMaxSquare(DataVsPumpedVolume, t => t._PumpedVolume, t => t._FlowRate, i).Sum(t => lDuration(t.Key, t.Value));

						lOperDur = Durations.Add(true);
						lOperDur._StagesCount = i;
						lOperDur._Duration = lDur;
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
				var lCurrOper = Calculator.ActiveOperation;

				foreach (var lPVData in DataVsPumpedVolume)
				{
					AddModeData(lPVData);
				}

				// Closes an update on the profile list while the calculator is still inside
				// BeginCalculations.
				DataVsPumpedVolume.EndUpdate();
			}
			finally
			{
				Calculator.EndCalculations();
			}
		}
		#endregion Calculations
		#region Properties
		#region Child collection
		#region Modes
		[Browsable(false)]
		public EFList<DisplacementOptimization, DOPumpingMode> _Modes { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "StagesOperation")]
		public EFList<DisplacementOptimization, DOPumpingMode> Modes { get { _Modes.LoadData(); return _Modes; } }

		#endregion Modes
		#endregion Child collection

		#region Estimated duration

		[Browsable(false)]
		public TimeSpan _EstimatedDuration
		{
			// The total is the sum of the mode durations in seconds, so it follows the current
			// Modes list rather than the Durations rows.
			get { return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds)); }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "EstimatedDuration")]
		public TimeSpan EstimatedDuration { get { return _EstimatedDuration; } }
		#endregion

		#region Recommendations
		public override string Recommendations
		{
			get
			{
				// The mode descriptions are joined with "; " into the single recommendation
				// string.
				return string.Format(Properties.Resources.UseNextModes_TS_F1, string.Join("; ", Modes.Select(t => t.ToString())));
			}
		}
		#endregion

		#region FluidsToBePumped

		[Browsable(false)]
		public EFList<DisplacementOptimization, DOFluid> _FluidsToBePumped { get; private set; }

		[DisplayNameRes(typeof(Properties.Resources), "FluidsToBePumped")]
		[DescriptionRes(typeof(Properties.Resources), "FluidsToBePumpedDesc")]
		[ListIsEmpty]
		[NotMapped]
		public EFList<DisplacementOptimization, DOFluid> FluidsToBePumped { get { _FluidsToBePumped.LoadData(); return _FluidsToBePumped; } }

		#endregion FluidsToBePumped

		#region Duration Analysis
		[Browsable(false)]
		public EFList<DisplacementOptimization, DispOptOperationDuration> _Durations { get; private set; }

		[DisplayNameRes(typeof(Properties.Resources), "DurationAnalysis")]
		[DescriptionRes(typeof(Properties.Resources), "DurationAnalysisDesc")]
		[NotMapped]
		public EFList<DisplacementOptimization, DispOptOperationDuration> Durations { get { _Durations.LoadData(); return _Durations; } }

		#endregion Duration Analysis


		#endregion Properties

		#region CustomEFCoreObject

		#region StaticProperties
		/// <summary>
		/// These expressions name the backing collections that the EFList instances in the
		/// constructor are bound to.
		/// </summary>
		private static System.Linq.Expressions.Expression<Func<DisplacementOptimization, ICollection<FlowRateAtPumpedVolume>>> childsProperty = t => t._DataVsPumpedVolume;
		private static System.Linq.Expressions.Expression<Func<DisplacementOptimization, ICollection<DOPumpingMode>>> modesProperty = t => t._Modes;
		private static System.Linq.Expressions.Expression<Func<DisplacementOptimization, ICollection<DOFluid>>> ftbpProperty = t => t._FluidsToBePumped;
		private static System.Linq.Expressions.Expression<Func<DisplacementOptimization, ICollection<DispOptOperationDuration>>> durationsProperty = t => t._Durations;
		#endregion StaticProperties


		#endregion CustomEFCoreObject

		#region ValidateChild
		/// <summary>
		/// Only the FlowRate member of a DOPumpingMode is checked. The mode fails when any profile
		/// point in the half-open volume range [TurnOnAfter, TurnOnAfter + VolumeToBePumped) allows
		/// a lower maximum rate than the mode uses.
		/// </summary>
		static private ChildValidator<DisplacementOptimization>[] childValidators = new ChildValidator<DisplacementOptimization>[] 
		{
			new ChildValidator<DisplacementOptimization> (
			vc => vc.ObjectInstance is DOPumpingMode && vc.MemberName == "FlowRate",
			(o, vc) =>
			{
				double lStart = (vc.ObjectInstance as DOPumpingMode)._TurnOnAfter;
				double lEnd = (vc.ObjectInstance as DOPumpingMode)._TurnOnAfter + (vc.ObjectInstance as DOPumpingMode)._VolumeToBePumped;

				return !o.DataVsPumpedVolume.Any(t => t._PumpedVolume >= lStart &&
					t._PumpedVolume < lEnd &&
					t._FlowRate < (vc.ObjectInstance as DOPumpingMode)._FlowRate);
			},
			Properties.Resources.FlowRateExceedMaximumAllowable
			)
		};

		public override void ValidateChild(System.ComponentModel.DataAnnotations.ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
		{
			// The rules for this class run first, then the base class adds its own child checks to
			// the same failure list.
			ChildValidator<DisplacementOptimization>.Validate(this, aValidationContext, childValidators, aFailedChecks);
			base.ValidateChild(aValidationContext, aFailedChecks);
		}
		#endregion ValidateChild
	}

	#endregion Displacement Optimization Design

    #endregion Displacement Optimization

	#region DispOpt Optimization Duration

	public class BaseOperationDuration : CustomEFObject, IComparable<BaseOperationDuration>
	{
		[Browsable(false)]
		public int _StagesCount { get; set; }

		[DisplayNameRes(typeof(Properties.Resources), "NumberOfPhases")]
		public int StagesCount { get { return _StagesCount; } }

		[Browsable(false)]
		public long _Duration { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Duration")]
		public virtual TimeSpan Duration { get { return TimeSpan.FromTicks(_Duration); } }

		[DisplayNameRes(typeof(Properties.Resources), "Name")]
		public string Name
		{
			get 
			{
				// Stage count 0 marks the per-point row that BuildDurationAnalisys adds first.
				if (_StagesCount == 0)
					return "Minimal";
				else
					return string.Format(Properties.Resources.Stages_F1, _StagesCount.ToString());
			}
		}


		public int CompareTo(BaseOperationDuration other)
		{
            // A count of 0 is mapped to 10, and the result compares other to this, so ordering is
            // descending: the per-point row comes first, then 5, 4, 3, 2 and 1 stages.
            int c = _StagesCount != 0 ? _StagesCount : 10;
			int o = other._StagesCount != 0 ? other._StagesCount : 10;

			return o.CompareTo(c);
		}
	}

	public class CustomOperationBaseDuration<T, U> : BaseOperationDuration
		where T : CustomEFObject
		where U : CustomOperationBaseDuration<T, U>, new()
	{
		protected static System.Linq.Expressions.Expression<Func<U, T>> ownerProperty = t => t.Owner;

		public CustomOperationBaseDuration()
			: base()
		{
			// Ownership is handled by EFOwnership through ownerProperty and GetDurations. The base
			// GetDurations returns null, so subclasses supply the owner's list of durations.
			_Owner = new EFOwnership<T, U>(this as U, ownerProperty, GetDurations);
		}

		protected virtual IList<U> GetDurations(CustomEFObject aOwner)
		{ return null; }

		[NotMapped]
		[Browsable(false)]
		public EFOwnership<T, U> _Owner { get; protected set; }

		[Browsable(false)]
		public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

		[Browsable(false)]
		public T Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
	}

	#endregion DispOpt Optimization Duration
}
