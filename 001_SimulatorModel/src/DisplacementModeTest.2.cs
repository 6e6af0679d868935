/*
 * Sets up a displacement calculation: a list of fluids is pumped into the well at a set flow rate,
 * up to a pumped volume that may not exceed the total of the list. The volume to pump is the sum
 * of the fluid volumes, and changes to the list raise property notifications. Calculator setup
 * runs in two steps. InternalCalculatorInitialization adds a volume pre-check and one
 * OptDisplacement operation. CalculatorInitialized then copies the bit position, pumped volume,
 * fluids and flow rate into that first operation and recalculates.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using TimeProcess;

namespace SimulatorModel
{
	/// <summary>
	/// Процесс закачки инородной жидкости в скважину
	/// </summary>
	[DisplayNameRes(typeof(Properties.Resources), "HydraulicCalculationsForDisplacement")]
	[DescriptionRes(typeof(Properties.Resources), "HydraulicCalculationsForDisplacementDesc")]
	[System.ComponentModel.DataAnnotations.Schema.Table("OD_DisplacementTest")]
	public class DisplacementModeTest : CustomOptimization
	{
		public DisplacementModeTest()
		{
			// The list is bound to the backing collection through ftbpProperty, and its callback
			// assigns v to the item's Owner.
			_FluidsToBePumped = new EFCore.EFList<DisplacementModeTest, DMTFluid>(this, ftbpProperty,
				(t, v) =>
				{
					t.Owner = v;
				});
			_FluidsToBePumped.ListChanged += _FluidsToBePumped_ListChanged;
			// These names are registered as initial data properties.
			InitialDataProperties.AddRange(new string[] { "FlowRate", "PumpedVolume", "FluidsToBePumped", "Interval", "DrillString", "FluidsInHole" });
		}

		#region Приватные методы

		/// <summary>
		/// Подписка на изменение списка закачиваемых жидкостей
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _FluidsToBePumped_ListChanged(object sender, ListChangedEventArgs e)
		{
			// VolumeToBePumped has no setter and is derived from the list, so its notification
			// must be raised here along with the list's own.
			this._PropertyChanged(new SkipItemChanged("FluidsToBePumped"));
			this._PropertyChanged(new SkipItemChanged("VolumeToBePumped"));
		}

		#endregion

		#region Свойства

		/// <summary>
		/// Recommendations
		/// </summary>
		public override string Recommendations
		{
			get
			{
				// The flow rate is formatted with the unit symbol for code 17000, the same code
				// FlowRate converts with.
				return String.Format(Properties.Resources.UseFlowRate_F2, FlowRate, Domain.GetCurrentOUMSymbol(null, 17000L));
			}
		}

		[Browsable(false)]
		public double _VolumeToBePumped
		{
			get
			{
				// An empty list yields 0. Fluids of 10 and 15 internal units give 25.
				return FluidsToBePumped.Count > 0 ? FluidsToBePumped.Sum(t => t._Volume) : 0;
			}
		}
		/// <summary>
		/// Объем закачиваемой жидкости (следует из перечня жидкостей)
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "VolumeToBePumped")]
		[DescriptionRes(typeof(Properties.Resources), "VolumeToBePumpedDesc")]
		public double VolumeToBePumped
		{
			get
			{
				// Uses unit code 5000, like PumpedVolume, so both are shown in one unit.
				return GetMeasured(_VolumeToBePumped, 5000L);
			}
		}

		[Browsable(false)]
		public double _PumpedVolume { get; set; }
		/// <summary>
		/// Выпоперными признаками являются:<br></br>
		/// а) неотрицательное вещественное число;<br></br>
		/// б) значение не превышает VolumeToBePumped.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "PumpedVolume")]
		[CustomValidation(typeof(DisplacementModeTest), "PumpedVolumeValidation")]
		public double PumpedVolume
		{
			get
			{
				return GetMeasured(_PumpedVolume, 5000L);
			}
			set
			{
				// The value arrives in display units and is stored converted in _PumpedVolume.
				SetMeasured(PumpedVolume, value, v => _PumpedVolume = v, 5000L);
			}
		}

		[Browsable(false)]
		public double _FlowRate { get; set; }
		/// <summary>
		/// Расход закачки
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
		[EFCore.ValidationExt.GreaterThan(0d)]
		public double FlowRate
		{
			get
			{
				return GetMeasured(() => _FlowRate, 17000L);
			}
			set
			{
				SetMeasured(FlowRate, value, v => _FlowRate = v, 17000L);
			}
		}

		#region Утилиты для валидации
		public static ValidationResult PumpedVolumeValidation(double value, ValidationContext context)
		{
			// Check runs before Description is read, so the message can report a value that Check
			// has just clamped.
			PumpedVolumeController lValidator = new PumpedVolumeController(context.ObjectInstance as DisplacementModeTest);

			if (!lValidator.Check())
				return new ValidationResult(lValidator.Description);

			// DataAnnotations treats a null result as success.
			return null;
		}
		#endregion

		/// <summary>
		/// Подкласс для контроля корректности данных
		/// </summary>
		public class PumpedVolumeController : CustomErrorController
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="aInspectedObject"></param>
			public PumpedVolumeController(DisplacementModeTest aInspectedObject)
			{
				inspectedObject = aInspectedObject;
			}
			private DisplacementModeTest inspectedObject;

			/// <summary>
			/// Код утилиты
			/// </summary>
			public override int Code
			{
				get
				{
					// The code is offset 3 from SimulationError.InitialExtraCode.
					return SimulationError.InitialExtraCode + 3;
				}
			}

			/// <summary>
			/// Текст утилиты
			/// </summary>
			public override string Description
			{
				get
				{
					// States the allowed range 0 to VolumeToBePumped. When a calculator exists, it
					// adds the pumped volume now held by its first operation.
					string lResult = string.Format(Properties.Resources.ValueOfFIeldInsideRange_F4,
					Properties.Resources.PumpedVolume, 0, inspectedObject.VolumeToBePumped, 
					Domain.GetCurrentOUMSymbol(null, 5000L));

					if (inspectedObject.calculator != null)
					{
						lResult += ". ";
						lResult += string.Format(Properties.Resources.InsteadWillBeUsed_F2,
							(inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement).PumpedVolume,
							Domain.GetCurrentOUMSymbol(null, 5000L));
					}

					return lResult;
				}
			}

			/// <summary>
			/// Тип уведомления
			/// </summary>
			public override SEType ErrorType
			{
				get
				{
					return SEType.Warning;
				}
			}

			/// <summary>
			/// Идентификатор типа
			/// </summary>
			public override string Id
			{
				get
				{
					return "TMT";
				}
			}

			/// <summary>
			/// Проверка данных моделью
			/// </summary>
			/// <returns></returns>
			public override bool Check()
			{
				// Compares raw internal values. With 25 to pump, -3 fails and the operation gets
				// 0, 40 fails and gets 25, and 0 or 25 pass.
				bool retValue = inspectedObject._PumpedVolume >= 0 && inspectedObject._PumpedVolume <= inspectedObject._VolumeToBePumped;
				
				if (!retValue)
				{
					if (inspectedObject._PumpedVolume <= 0)
					{
						if (inspectedObject.calculator != null)
							(inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement)._PumpedVolume = 0;
					}
					else
					{
						if (inspectedObject.calculator != null)
							(inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement)._PumpedVolume = inspectedObject._VolumeToBePumped;
					}
				}

				return retValue;
			}
		}

		[Browsable(false)]
		public EFList<DisplacementModeTest, DMTFluid> _FluidsToBePumped  { get; private set; }
		/// <summary>
		/// Names the backing collection for the EFList built in the constructor.
		/// </summary>
		private static Expression<Func<DisplacementModeTest, ICollection<DMTFluid>>> ftbpProperty =
			t => t._FluidsToBePumped;
			
		/// <summary>
		/// Жидкость, закачиваемая в скважину. Источником вязкопластических свойств нагнетаемой жидкости является перечень
		/// флюидов, таблица оптимизации «Жидкости, закачиваемые в скважину».
		/// </summary>
		[NotMapped]
		[ListIsEmptyAttribute]
		[DisplayNameRes(typeof(Properties.Resources), "FluidsToBePumped")]
		[DescriptionRes(typeof(Properties.Resources), "FluidsToBePumpedDesc")]
		public EFList<DisplacementModeTest, DMTFluid> FluidsToBePumped
		{
			get
			{
				// Loads data before returning, so callers always see the loaded items.
				_FluidsToBePumped.LoadData();
				return _FluidsToBePumped;
			}
		}

		protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
		{
			aCalculator._InitialDepth = _BottomHoleMD;
			aCalculator.UseStaticCuttingsConcentration = true;
			aCalculator._AccumulateErrors = false;

			// The volume check joins the calculator's pre-checks, which may clamp the operation's
			// pumped volume.
			aCalculator.PreCheck.Add(new PumpedVolumeController(this));

			// This operation is the one that CalculatorInitialized and the validator reach with
			// FirstOrDefault, so it must stay first in Operations.
			aCalculator.Operations.Add<OptDisplacement>().FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
		}

		protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
		{
			OptDisplacement lOperation = aCalculator.Operations.FirstOrDefault() as OptDisplacement;

			// Uses the corrected initial depth, which the calculator holds once it is initialized.
			lOperation._BitPosition = aCalculator._CorrectedInitialDepth;
			lOperation._PumpedVolume = _PumpedVolume;

			// The fluid reload and flow rate assignment sit between BeginUpdate and EndUpdate, and
			// a recalculation follows.
			aCalculator.BeginUpdate();
			// The fluids are read again, since the list may have changed since
			// InternalCalculatorInitialization.
			lOperation.FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
			lOperation._FlowRate = _FlowRate;
			aCalculator.EndUpdate();
			
			Calculator.Recalculate(false);
		}

		protected override void InitialDataChanged()
		{
			// Reinitializes only when a calculator already exists. Otherwise the new data is
			// picked up at the next initialization.
			if (calculator != null)
				InitializeSimulationProcess(ref calculator);
		}
		#endregion
	}

	/// <summary>
	/// Жидкость, закачиваемая в скважину
	/// </summary>
	public class DMTFluid : CustomFluidInHole<DisplacementModeTest, DMTFluid>
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public DMTFluid()
		{
			// Ties each fluid's ownership to its owner's FluidsToBePumped list.
			_Owner = new EFOwnership<DisplacementModeTest, DMTFluid>(this, ownerProperty,
				t => t.FluidsToBePumped);
		}

		protected override void UpdatePosition(int value)
		{
			// Position changes reorder the item inside its owner's list.
			Owner.FluidsToBePumped.ChangePosition(this, value);
		}

		public override string ToString()
		{
			// Gives the base text, a dash, then the volume with the symbol for unit code 5000.
			return string.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(Context, 5000L));
		}

		internal override List<FluidProperties> GetAvailableFluids()
		{
			var lResult = new List<FluidProperties>();
			
			// Each MudInHole item of the owner's Owner is cast to FluidProperties and offered as a
			// choice.
			Owner.Owner.MudInHole.ToList().ForEach(t =>
				{
					lResult.Add((FluidProperties)t);
				});

			return lResult;
		}
	}
}
