/*
 * Sets up and runs a circulation hydraulics test on top of CustomOptimization. The user-set bit
 * depth, flow rate, rotation and back pressure are stored in raw underscore fields and shown
 * through unit-converted wrappers. On initialization a bit-depth precheck and a single Circulation
 * operation are added to the simulation. Once the simulator is ready, the raw values are copied
 * into that circulation step and the process is recalculated. When the coupling flag is on and
 * that recalculation succeeds, mud density is coupled to circulating pressure and the result is
 * kept in LastCoupling.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using CalcLibrary;
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Properties.Resources), "HydraulicCalculationsForCirculation")]
	[DescriptionRes(typeof(Properties.Resources), "HydraulicCalculationsForCirculationDesc")]
	[Table("OD_WashingTest")]
	public class CirculationModeTest : CustomOptimization
	{
		/// <summary>
		/// Hooks Settings only if it already exists when the object is built, and registers the
		/// property names treated as this test's initial data.
		/// </summary>
		public CirculationModeTest()
		{
			if (Settings != null)
				Settings.PropertyChanged += Settings_PropertyChanged;
			InitialDataProperties.AddRange(new[]
			                               {
			                               	"FlowRate", "BitDepth", "RPM", "Interval", "DrillString", "FluidsInHole", "BackPressure",
			                               	"LMWFromCirculatingPressure"
			                               });
		}

		/// <summary>
		/// Persisted column; the NotMapped wrapper below writes it through SetValue so that the
		/// change is notified.
		/// </summary>
		[Browsable(false)]
		public bool _LMWFromCirculatingPressure { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "LMWFromCirculatingPressure")]
		[DescriptionRes(typeof(Properties.Resources), "LMWFromCirculatingPressureDesc")]
		public bool LMWFromCirculatingPressure
		{
			get { return _LMWFromCirculatingPressure; }
			set { SetValue(LMWFromCirculatingPressure, value, v => _LMWFromCirculatingPressure = v); }
		}

		/// <summary>
		/// Stays null unless the last CalculatorInitialized run finished a density coupling.
		/// </summary>
		[NotMapped]
		[Browsable(false)]
		public CouplingResult LastCoupling { get; private set; }

		/// <summary>
		/// Any settings change is re-raised as a change of this object's "Settings" property.
		/// </summary>
		void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			_PropertyChanged("Settings");
		}

		[Browsable(false)]
		// ReSharper disable once InconsistentNaming
		public double _BitDepth { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
		[CustomValidation(typeof(BitDepthController), "BitDepthValidation")]
		public double BitDepth
		{
			// The stored value is in source units; GetMeasured converts it with the same unit code
			// that the setter uses.
			get { return GetMeasured(_BitDepth, SimulatorContext.DomainIds.DepthAndLength); }
			set
			{
				// The clamp is applied to the entered value before conversion, e.g. entering 3500
				// with BottomHoleMD at 3200 stores 3200.
				value = Math.Min(value, BottomHoleMD); // Глубина долота не может быть больше базового отсчета
				SetMeasured(BitDepth, value, v => _BitDepth = v, SimulatorContext.DomainIds.DepthAndLength);
			}
		}

		[Browsable(false)]
		public double _FlowRate { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
		[GreaterThan(0d)]
		public double FlowRate
		{
			get
			{
				// The GreaterThan attribute rejects zero or negative rates during validation.
				return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate);
			}
			set
			{
				SetMeasured(FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate);
			}
		}

		[Browsable(false)]
		public double _RPM { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "RPM")]
		public double RPM
		{
			get { return _RPM; }
			set { SetValue(RPM, value, v => _RPM = v); }
		}

		[Browsable(false)]
		public double _BackPressure { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "BackPressure")]
		public double BackPressure
		{
			get
			{
				return GetMeasured(() => _BackPressure, SimulatorContext.DomainIds.Pressure);
			}
			set
			{
				SetMeasured(BackPressure, value, v => _BackPressure = v, SimulatorContext.DomainIds.Pressure);
			}
		}

		public override string Recommendations
		{
			get
			{
				// Shows the displayed flow rate with its current unit symbol, followed by the RPM.
				return
					String.Format(Properties.Resources.UseFlowRateAndRPM_F3,
					              FlowRate,
								  Domain.GetCurrentOUMSymbol(null, 17000L),
					              RPM);
			}
		}

		/// <summary>
		/// The Circulation is added as an operation here because CalculatorInitialized later takes
		/// the first operation and casts it to Circulation to fill in its parameters.
		/// </summary>
		protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
		{
			aCalculator._InitialDepth = _BottomHoleMD;
			aCalculator.UseStaticCuttingsConcentration = true;
			aCalculator._AccumulateErrors = false; // Если есть ошибка то имет смысл выходить из симуляции

			// Добавляем контроль подключения при проработке с разных глубин
			aCalculator.PreCheck.Add(new BitDepthController(this, () => _BitDepth, v => calculator._InitialBitPosition = v));

			// Инициализируем циркуляцией
			aCalculator.Operations.Add<Circulation>();
		}

		/// <summary>
		/// Pushes this test's raw values into the prepared simulator, then recalculates it, and
		/// optionally couples density to the circulating pressure.
		/// </summary>
		protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
		{
			aCalculator._InitialDepth = _BottomHoleMD;
			// The bit is never placed below the corrected initial depth, e.g. _BitDepth 3000 with
			// a corrected depth of 2800 gives 2800.
			aCalculator._InitialBitPosition = Math.Min(_BitDepth, aCalculator._CorrectedInitialDepth);
			var lC = aCalculator.Operations.FirstOrDefault() as Circulation;
			lC._FlowRate = _FlowRate;
			lC._RPM = _RPM;
			lC._BackPressure = _BackPressure;
			// Circulating densities are reset before recalculating, so each run starts from the
			// same state.
			aCalculator.ResetCirculatingDensities();
			// Cleared first, so a failed recalculation or a disabled coupling leaves it null.
			LastCoupling = null;
			var lParamsCalculated = aCalculator.Recalculate(true);
			if (!lParamsCalculated || !_LMWFromCirculatingPressure) return; // Ничего дальше не делаем
			// Copied to a local because C# lambdas cannot capture a ref parameter.
			var lCalculator = aCalculator;
			LastCoupling = aCalculator.CoupleDensityToCirculatingPressure(() => lCalculator.Recalculate(true));
		}

		/// <summary>
		/// Rebuilds the simulation only when a calculator already exists.
		/// </summary>
		protected override void InitialDataChanged()
		{
			// redo calculations
			if (calculator != null)
				InitializeSimulationProcess(ref calculator);
		}
	}
}
