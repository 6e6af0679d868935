/*
 * Sets up a hydraulic circulation test for a project well. Users enter flow rate, bit depth, RPM,
 * back pressure and related data, and these are fed into a SimulationProcess that runs a single
 * Circulation operation. The base class first calls InternalCalculatorInitialization to configure
 * the calculator and add the operation. CalculatorInitialized then copies the raw stored inputs
 * into that operation and recalculates. When any property named in InitialDataProperties changes,
 * InitialDataChanged rebuilds the existing calculator, which passes the new inputs through the
 * same path.
 */
using CalcLibrary;
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CalcLibrary.WellOperations.Calculation.Circulation;
using static SimulatorModel.Properties.Resources;

namespace SimulatorModel
{

  /// <summary>
  /// Расчет гидравлики по циркуляции
  /// </summary>
  [DisplayNameRes(nameof(HydraulicCalculationsForCirculation))]
  [DescriptionRes(nameof(HydraulicCalculationsForCirculationDesc))]
  [Table("OD_WashingTest")]
  public class CirculationModeTest : CustomOptimization
  {
    /// <summary>
    /// Settings may be null at construction, so the change relay is hooked up only if it exists.
    /// The names listed below mark which properties count as initial data and trigger
    /// InitialDataChanged.
    /// </summary>
    public CirculationModeTest()
    {
      if (Settings != null)
      {
        Settings.PropertyChanged += Settings_PropertyChanged;
      }
      InitialDataProperties.AddRange(new[] {
        nameof(FlowRate),
        nameof(BitDepth),
        nameof(RPM),
        nameof(Interval),
        nameof(DrillString),
        nameof(FluidsInHole),
        nameof(BackPressure)
      });
    }

    /// <summary>
    /// Forwards any change inside Settings as a change of the Settings property itself, so
    /// listeners on this object see it.
    /// </summary>
    private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      _PropertyChanged("Settings");
    }

    [System.ComponentModel.Browsable(false)]
    public double _BitDepth { get; set; }

    /// <summary>
    /// Глубина забоя, с которой начинается промывка
    /// </summary>
    [NotMapped]
    [DisplayNameRes(nameof(BitDepth))]
    [CustomValidation(typeof(BitDepthController), nameof(BitDepthController.BitDepthValidation))]
    public double BitDepth
    {
      get => GetMeasured(_BitDepth, 1000);
      // The value is clamped to BottomHoleMD before it is stored, so the bit cannot sit below the
      // bottom hole. For example, with BottomHoleMD 3000, setting 3500 stores 3000.
      set
      {
        value = Math.Min(value, BottomHoleMD);
        SetMeasured(BitDepth, value, (v) => _BitDepth = v, 1000);
      }
    }

    [Browsable(false)]
    public double _FlowRate { get; set; }

    /// <summary>
    /// Расход закачки
    /// </summary>
    [NotMapped]
    [DisplayNameRes(nameof(FlowRate))]
    [GreaterThan(0d)]
    public double FlowRate
    {
      get => GetMeasured(() => _FlowRate, 17000);
      set => SetMeasured(FlowRate, value, (v) => _FlowRate = v, 17000);
    }

    [Browsable(false)]
    public double _RPM { get; set; }

    /// <summary>
    /// Частота вращения ротора
    /// </summary>
    [NotMapped]
    [DisplayNameRes(nameof(RPM))]
    public double RPM
    {
      // Unlike the other inputs, RPM is stored and returned as it is, without passing through
      // GetMeasured/SetMeasured.
      get => _RPM;
      set => SetValue(RPM, value, (v) => _RPM = v);
    }

    [Browsable(false)]
    public double _BackPressure { get; set; }

    /// <summary>
    /// Противодавление на стояке
    /// </summary>
    [NotMapped]
    [DisplayNameRes(nameof(BackPressure))]
    public double BackPressure
    {
      get => GetMeasured(() => _BackPressure, 9000);
      set => SetMeasured(BackPressure, value, (v) => _BackPressure = v, 9000);
    }

    /// <summary>
    /// Formats the advice text from the displayed flow rate, the current symbol for the same
    /// measure code used by FlowRate, and RPM.
    /// </summary>
    public override string Recommendations => string.Format(UseFlowRateAndRPM_F3, FlowRate, Domain.GetCurrentOUMSymbol(null, 17000), RPM);

    /// <summary>
    /// Configures the calculator before it is initialized. It starts from the bottom hole, uses
    /// static cuttings concentration and turns off error accumulation. A BitDepthController
    /// pre-check is registered to write the initial bit position. The Circulation operation is
    /// added last, and CalculatorInitialized later reads it back as the first operation.
    /// </summary>
    protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
    {
      aCalculator._InitialDepth = _BottomHoleMD;
      aCalculator.UseStaticCuttingsConcentration = true;
      aCalculator._AccumulateErrors = false;
      aCalculator.PreCheck.Add(new BitDepthController(this, () => _BitDepth, (v) => calculator._InitialBitPosition = v));
      aCalculator.Operations.Add<Circulation>();
    }

    /// <summary>
    /// Runs after initialization. The bit position is capped at the calculator's corrected initial
    /// depth, because the stored bit depth may lie below the depth the calculator settled on. The
    /// raw stored flow rate, RPM and back pressure are then pushed into the Circulation operation
    /// before a full recalculation.
    /// </summary>
    protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
    {
      aCalculator._InitialDepth = _BottomHoleMD;
      aCalculator._InitialBitPosition = Math.Min(_BitDepth, aCalculator._CorrectedInitialDepth);
      var lCirculation = aCalculator.Operations.FirstOrDefault() as Circulation;
      lCirculation._FlowRate = _FlowRate;
      lCirculation._RPM = _RPM;
      lCirculation._BackPressure = _BackPressure;
      Calculator.Recalculate(true);
    }

    /// <summary>
    /// Reinitializes only when a calculator already exists. Before the first calculation, input
    /// changes need no rebuild.
    /// </summary>
    protected override void InitialDataChanged()
    {
      if (calculator != null)
      {
        base.InitializeSimulationProcess(ref calculator);
      }
    }

  }
}
