/*
 * Sweeps pairs of ROP and flow rate through a simulation process, keeps a data row for each pair
 * that calculates, and then picks one pair to apply as the active mode. BuildSet checks the step
 * and count of both IterationRanges and runs nested loops, ROP outer and flow rate inner. Each
 * pair gets two Recalculate passes. A failed pair gets the last critical error relabelled with
 * that pair. FindOptimal filters DataSet through FRvsROPValidator, takes the highest ROP and then
 * the lowest flow rate at that ROP. It passes them to SetActiveMode, which reruns that pair in its
 * own process, checks cuttings volume, and fills or clears Results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary;
using CalcLibrary.Calculators;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Properties.Resources), "ECDOptimization")]
	[DescriptionRes(typeof(Properties.Resources), "ECDOptimizationDesc")]
	[Table("OD_ECD")]
	public class ECDOptimization : CustomOptimization
	{
		/// <summary>
		/// The FlowRate and Rop setters copy into these instances with ReadFrom rather than
		/// replacing them, so the range objects persist for the life of the optimization.
		/// </summary>
		private IterationRange flowRate = new IterationRange { domainId = 17000 };
		private IterationRange rop = new IterationRange { domainId = 16000 };
		private static Expression<Func<ECDOptimization, ICollection<FlowRateVsROP>>> DBFRProperty = t => t._DataSet;
		private static Expression<Func<ECDOptimization, ICollection<ActiveFlowRateVsROP>>> resultsProperty = t => t._Results;

		public ECDOptimization()
		{
			_DataSet = new EFList<ECDOptimization, FlowRateVsROP>(this, DBFRProperty, (t, v) => t.Owner = v);
			// Results is a single optional child; the Results getter creates it on first access.
			_Results = new EFSingleChild<ECDOptimization, ActiveFlowRateVsROP>(this, resultsProperty, (t, v) => t.Owner = v, true);
			_MaxCuttingsVolume = 5.0;
		}

		[DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
		public IterationRange FlowRate
		{
			get
			{
				return flowRate;
			}
			private set
			{
				flowRate.ReadFrom(value);
			}
		}

		[DisplayNameRes(typeof(Properties.Resources), "ROP")]
		public IterationRange Rop
		{
			get
			{
				return rop;
			}
			private set
			{
				rop.ReadFrom(value);
			}
		}

		[Browsable(false)]
		public EFList<ECDOptimization, FlowRateVsROP> _DataSet { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "DataVsFlowRateAndROP")] // Es un subconjuto de todos los datos que se presentan en la busqueda optima de flowrate y rop
		public EFList<ECDOptimization, FlowRateVsROP> DataSet
		{
			get
			{
				_DataSet.LoadData();
				return _DataSet;
			}
		}

		[Browsable(false)]
		public EFSingleChild<ECDOptimization, ActiveFlowRateVsROP> _Results { get; private set; }

		[DisplayNameRes(typeof(Properties.Resources), "Results")]
		[NotMapped]
		public ActiveFlowRateVsROP Results
		{
			get
			{
				// Switching ChildExist on before returning Child means the first read of Results
				// creates the child instead of finding it absent.
				if (!_Results.ChildExist) _Results.ChildExist = true;
				return _Results.Child;
			}
		}

		#region overrides
		protected override void InternalCalculatorInitialization(ref CalcLibrary.SimulationProcess aCalculator)
		{
			aCalculator.UseStaticCuttingsConcentration = true;
			// A throwaway ECDController supplies its error code to the ignore list. ECD is judged
			// afterwards, when FindOptimal filters the stored rows through FRvsROPValidator.
			aCalculator.IgnoredErrors.Add(new ECDController(null).Code);
			OptDrilling od = aCalculator.Operations.Add<OptDrilling>();
			// Drilling progress is the interval length, bottom MD minus top MD; without an
			// Interval it keeps its default.
			if (Interval != null) { od._DrillingProgress = Interval._BottomMD - Interval._TopMD; }
		}

		protected override void CalculatorInitialized(ref CalcLibrary.SimulationProcess aCalculator)
		{
			base.CalculatorInitialized(ref aCalculator);
			// Relies on the OptDrilling added in InternalCalculatorInitialization being the first
			// operation; the base call runs first so the process is fully set up before depth and
			// RPM are assigned.
			OptDrilling od = aCalculator.Operations.FirstOrDefault() as OptDrilling;
			od._Depth = aCalculator._CorrectedInitialDepth;
			od._RPM = RPM;
		}
		#endregion

		public void BuildSet(Action<int> aProgress, Func<bool> aCancel)
		{
			// A step of zero or less would keep the loop variables from ever passing _To, so it is
			// rejected before any work starts.
			if (FlowRate._Step <= 0.0) throw new ApplicationException(Resources.StepByFlowRateGThZero);
			if (Rop._Step <= 0.0) throw new ApplicationException(Resources.StepByROPGThZero);
			// Caps the sweep at 10 ROP values by 50 flow rates, at most 500 pairs.
			if (Math.Abs(Rop.IterationsCount()) > 10) throw new ApplicationException(string.Format(Resources.StepForVerySmallIncreaseIt_F2, Resources.ROP, 10));
			if (Math.Abs(FlowRate.IterationsCount()) > 50) throw new ApplicationException(string.Format(Resources.StepForVerySmallIncreaseIt_F2, Resources.FlowRate, 50));
			// Clearing calculator makes InitializeSimulationProcess build a fresh process.
			// BeginUpdate and BeginCalculations are each paired with an end call in the finally
			// block.
			calculator = null;
			InitializeSimulationProcess(ref calculator);
			DataSet.BeginUpdate();
			Calculator.BeginCalculations();
			try
			{
				DataSet.DeleteAll();
				OptDrilling od = Calculator.CurrentActivity as OptDrilling;
				od._FlowRate = FlowRate._From;
				od._ROP = Rop._From;
				var totalIterations = Rop.IterationsCount() * FlowRate.IterationsCount();
				int currentProgress = 0;
				// Example: ROP 10 to 30 step 10 and flow rate 400 to 600 step 100 give 3 × 3 = 9
				// pairs; flow rate restarts at _From for each ROP, and a value equal to _To is
				// included.
				while (od._ROP <= Rop._To)
				{
					od._FlowRate = FlowRate._From;
					while (od._FlowRate <= FlowRate._To)
					{
						// Cancel breaks only the inner loop. Each later ROP value then breaks
						// again at its first check, so the remaining pairs are skipped without
						// calculating and the finally block still runs.
						if (aCancel != null && aCancel()) break;
						// Pairs with a zero value are not calculated but still count toward
						// progress.
						if (od._ROP != 0.0 && od._FlowRate != 0.0)
						{
							// The false pass runs only if the true pass succeeded; a pair is
							// stored only when both succeed.
							bool status = Calculator.Recalculate(true);
							if (status)
							{
								status = Calculator.Recalculate(false);
							}
							if (status)
							{
								// Add(true) returns a new row, which copies the current results
								// from the calculator.
								DataSet.Add(true).ReadData(Calculator);
							}
							else
							{
								// Prefixes the last critical error's id and description with the
								// ROP and flow-rate pair, so the error list shows which pair
								// failed.
								var se = Calculator.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
								if (se != null)
								{
									se._InternalId = string.Format(Resources.ROP_FlowRate_F3, Calculator.DrillingParameters.ROP, Calculator.DrillingParameters.FlowRate, se._InternalId);
									se._Description = string.Format(Resources.PairROP_FlowRateMissingReason_F3, Calculator.DrillingParameters.ROP, Calculator.DrillingParameters.FlowRate, se._Description);
								}
							}
						}
						od._FlowRate += FlowRate._Step;
						currentProgress++;
						// Integer percentage: after 3 of 9 pairs, 300 / 9 gives 33.
						if (aProgress != null) aProgress((int)((currentProgress * 100) / totalIterations));
					}
					od._ROP += Rop._Step;
					od._FlowRate = FlowRate._From;
				}
			}
			finally
			{
				DataSet.EndUpdate();
				Calculator.EndCalculations();
			}
		}

		// MaxCuttingsVolume ------------------------------------------------
		[Browsable(false)]
		public double _MaxCuttingsVolume { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "MaxCuttingsContent")]
		public double MaxCuttingsVolume
		{
			get { return GetMeasured(_MaxCuttingsVolume, 24000); }
			set
			{
				SetMeasured(MaxCuttingsVolume, value, v => _MaxCuttingsVolume = v, 24000);
			}
		}

		// MaxCuttingsBed ---------------------------------------------------
		[Browsable(false)]
		public double _MaxCuttingsBed { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "MaxAllowableBedHeight")]
		[DescriptionRes(typeof(Properties.Resources), "MaxAllowableBedHeightDesc")]
		public virtual double MaxCuttingsBed
		{
			get { return GetMeasured(() => _MaxCuttingsBed, 7000); }
			set
			{
				SetMeasured(MaxCuttingsBed, value, v => _MaxCuttingsBed = v, 7000);
			}
		}
		// RPM --------------------------------------------------------------
		[Browsable(false)]
		public double _RPM { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "RPM")]
		public double RPM
		{
			get { return _RPM; }
			set
			{
				SetValue(RPM, value, v => _RPM = v);
			}
		}

		// SetActiveMode ----------------------------------------------------
		public void SetActiveMode(double aROP, double aFlowRate)
		{
			// The requested pair is stored before simulating, so Results keeps it even when the
			// calculation fails or returns early.
			Results._ROP = aROP;
			Results._FlowRate = aFlowRate;
			SimulationProcess sp = null;
			// Uses a local process of its own, so the calculator used by BuildSet is left as it
			// was.
			InitializeSimulationProcess(ref sp);
			OptDrilling od = sp.CurrentActivity as OptDrilling;
			// Without an OptDrilling activity, the method returns with the pair stored but results
			// unchanged and no change notifications.
			if (od == null) return;
			od._FlowRate = aFlowRate;
			od._ROP = aROP;
			bool status = sp.Recalculate(true);
			if (status)
			{
				status = sp.Recalculate(false);
			}
			if (status)
			{
				// Only this step checks cuttings volume, against the raw _MaxCuttingsVolume; rows
				// stored by BuildSet did not go through this check.
				status = SimulationError.HandleError(sp, new CuttingsVolumeController(sp, _MaxCuttingsVolume), false) == HandleErrorResult.DataIsCorrect;
			}
			if (status)
			{
				Results.ReadData(sp);
				Results._ModeError = null;
			}
			else
			{
				Results.ClearResults();
				// If no critical error exists, _ModeError keeps its previous value while the
				// results are cleared.
				var se = sp.Errors.LastOrDefault(t => t.ErrorType == SEType.Critical);
				if (se != null) { Results._ModeError = se.Description; }
			}
			// An empty property name notifies listeners that every property of Results and of its
			// hydraulics summary may have changed.
			Results._PropertyChanged(string.Empty);
			Results.HydraulicsSummary._PropertyChanged(string.Empty);
		}

		// FindOptimal ------------------------------------------------------
		public void FindOptimal()
		{
			if (DataSet.Count == 0) throw new ApplicationException(Resources.BuildDataSetForVarietyROPAndFlowRate);
			double bottomECD = OWatBottom;
			double shoeECD = OWatShoe;
			// A deferred LINQ query, so the validator runs again for each of Count, Max and the
			// Where below.
			var possibles = DataSet.Where(t => FRvsROPValidator.Validator.IsValid(this, t));
			if (possibles.Count() == 0) throw new ApplicationException(Resources.PairROPFlowRateWithECDNotFound);
			var rop = possibles.Max(t => t._ROP);
			// Example: valid rows (ROP 20, flow 500), (30, 600), (30, 550) give ROP 30 and flow
			// 550.
			var flowRate = possibles.Where(t => t._ROP == rop).Min(t => t._FlowRate);
			SetActiveMode(rop, flowRate);
		}

		public override string Recommendations
		{
			get
			{
				// Reports the measured values currently in Results together with the symbols for
				// domain ids 17000 and 16000, the same ids the flow-rate and ROP ranges use.
				return string.Format(Resources.UseFlowRateAndROP_F4, Results.FlowRate, Domain.GetCurrentOUMSymbol(null, 17000), Results.ROP, Domain.GetCurrentOUMSymbol(null, 16000));
			}
		}

		public override void ValidateChild(ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
		{
			base.ValidateChild(aValidationContext, aFailedChecks);
			// The object-level check runs first, then each property validator adds its own
			// failures to the same list.
			FRvsROPValidator.Validator.Validate(this, aValidationContext, aFailedChecks);

			foreach (var pv in FRvsROPValidator.PropertyValidators)
				pv.Validate(this, aValidationContext, aFailedChecks);
		}

		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			base._PropertyChanged(aProperty);
			// A change to the safety margin refreshes the two ECD properties of Results and also
			// falls into the full reset below.
			if (aProperty.PropertyName.Equals("ECDSafetyMargin"))
			{
				Results._PropertyChanged("ECDAtBottom");
				Results._PropertyChanged("ECDAtShoe");
			}
			// Changing any of these limits sends change notifications on Results and a Reset on
			// DataSet so both are redrawn; the stored rows are not recalculated.
			if (new string[] { "MaxCuttingsBed", "MaxCuttingsVolume", "ECDSafetyMargin" }.Contains(aProperty.PropertyName))
			{
				Results._PropertyChanged(string.Empty);
				DataSet.OnListChanged(ListChangedType.Reset, -1);
			}
		}
	}
}
