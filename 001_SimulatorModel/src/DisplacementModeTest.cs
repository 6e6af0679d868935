/*
 * Hydraulic test for a displacement: the user supplies the fluids to pump, the pumped volume and
 * the flow rate, and these feed a SimulationProcess with one OptDisplacement operation. The total
 * of the fluids' volumes bounds the pumped volume, checked both by attribute validation and by a
 * PumpedVolumeController in the calculator's PreCheck list. That check also writes a clamped
 * pumped volume into the calculator's operation. After setup the calculator is recalculated, and
 * when LMWFromCirculatingPressure is on, mud density is coupled to circulating pressure and the
 * result kept in LastCoupling.
 */
using EFCore;
using EFCore.ValidationExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "HydraulicCalculationsForDisplacement")]
    [DescriptionRes(typeof(Properties.Resources), "HydraulicCalculationsForDisplacementDesc")]
    [Table("OD_DisplacementTest")]
    public class DisplacementModeTest : CustomOptimization
    {
        public DisplacementModeTest() : base()
        {
            // The setter lambda gives each fluid added to the list this test as its Owner.
            _FluidsToBePumped = new EFList<DisplacementModeTest, DMTFluid>(this, ftbpProperty, (t, v) => t.Owner = v);
            _FluidsToBePumped.ListChanged += _FluidsToBePumped_ListChanged;

            // These names go into InitialDataProperties; InitialDataChanged below rebuilds an
            // existing calculator.
            InitialDataProperties.AddRange(new string[] {"FlowRate", "PumpedVolume", "FluidsToBePumped", "Interval", 
                                                         "DrillString", "FluidsInHole", "LMWFromCirculatingPressure" });
        }

        [Browsable(false)]
        public bool _LMWFromCirculatingPressure { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "LMWFromCirculatingPressure")]
        [DescriptionRes(typeof(Properties.Resources), "LMWFromCirculatingPressureDesc")]
        public bool LMWFromCirculatingPressure
        {
            get { return _LMWFromCirculatingPressure; }
            set { SetValue(() => LMWFromCirculatingPressure, value, (v) => _LMWFromCirculatingPressure = v); }
        }

        /// <summary>
        /// Null unless the last CalculatorInitialized recalculated successfully with
        /// LMWFromCirculatingPressure set.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public CouplingResult LastCoupling { get; private set; }

        /// <summary>
        /// VolumeToBePumped is derived from the list, so any list change announces both properties.
        /// </summary>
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
                // Sum of the fluids' raw volumes, for example 10 and 15 give 25; an empty list
                // gives 0.
                if (FluidsToBePumped.Count > 0d)
                    return FluidsToBePumped.Sum(t => t._Volume);
                return 0d;
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "VolumeToBePumped")]
        [DescriptionRes(typeof(Properties.Resources), "VolumeToBePumpedDesc")]
        public double VolumeToBePumped
        {
            get 
            {
                // Uses the same measure code as PumpedVolume, so the two are shown in the same
                // unit.
                return GetMeasured(_VolumeToBePumped, SimulatorContext.DomainIds.Volume);
            }
        }

        [Browsable(false)]
        public double _PumpedVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PumpedVolume")]
        [CustomValidation(typeof(DisplacementModeTest), "PumpedVolumeValidation")]
        public double PumpedVolume
        {
            get { return GetMeasured(_PumpedVolume, SimulatorContext.DomainIds.Volume); }
            set { SetMeasured(() => PumpedVolume, value, (v) => _PumpedVolume = v, SimulatorContext.DomainIds.Volume);  }
        }

        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        [GreaterThan(0d)]
        public double FlowRate
        {
            // The getter passes a lambda to GetMeasured, while the setter uses the same measure
            // code as a value.
            get { return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate); }
            set { SetMeasured(() => FlowRate, value, (v) => _FlowRate = v, SimulatorContext.DomainIds.FlowRate); }
        }

        public override string Recommendations
        {
            get
            {
                return String.Format(Properties.Resources.UseFlowRate_F2, FlowRate, Domain.GetCurrentOUMSymbol(null, 17000L));
            }
        }

        /// <summary>
        /// Adds the PumpedVolumeController to PreCheck and a single OptDisplacement operation;
        /// CalculatorInitialized later takes that operation with FirstOrDefault.
        /// </summary>
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator._InitialDepth = _BottomHoleMD;
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;
            aCalculator.PreCheck.Add(new PumpedVolumeController(this));
            var tOperation = aCalculator.Operations.Add<OptDisplacement>();
            tOperation.FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            OptDisplacement tDisplacementOptMode = aCalculator.Operations.FirstOrDefault() as OptDisplacement;
            // The bit position comes from the calculator's corrected depth, not the raw
            // _BottomHoleMD passed in at setup.
            tDisplacementOptMode._BitPosition = aCalculator._CorrectedInitialDepth;
            tDisplacementOptMode._PumpedVolume = _PumpedVolume;
            // Fluids and flow rate are set between BeginUpdate and EndUpdate, before circulating
            // densities are reset.
            aCalculator.BeginUpdate();
            tDisplacementOptMode.FluidsToBePumped.ReadFromT(FluidsToBePumped, new ReadContext(this, Context));
            tDisplacementOptMode._FlowRate = _FlowRate;
            aCalculator.EndUpdate();
            aCalculator.ResetCirculatingDensities();
            // Cleared first so a failed recalculation or a disabled option leaves no earlier
            // coupling behind.
            LastCoupling = null;
            // Recalculate always runs; coupling runs only if it returns true and the option is on.
            if (aCalculator.Recalculate(false) && _LMWFromCirculatingPressure)
            {
                LastCoupling = aCalculator.CoupleDensityToCirculatingPressure();
            }
        }

        protected override void InitialDataChanged()
        {
            // Does nothing until a calculator exists.
            if (calculator != null)
            {
                InitializeSimulationProcess(ref calculator);
            }
        }

        /// <summary>
        /// Runs the same check as PreCheck, including its write to the calculator's operation when
        /// one exists; a null result means the value is valid.
        /// </summary>
        public static ValidationResult PumpedVolumeValidation(double value, ValidationContext context)
        {
            PumpedVolumeController tPE = new PumpedVolumeController(context.ObjectInstance as DisplacementModeTest);
            bool tError = !tPE.Check();
            return tError ? new ValidationResult(tPE.Description) : null;
        }

        public class PumpedVolumeController : CustomErrorController
        {
            private DisplacementModeTest inspectedObject;

            public PumpedVolumeController(DisplacementModeTest aInspectedObject)
            {
                inspectedObject = aInspectedObject;
            }

            public override int Code
            {
                get
                {
                    // Fixed offset of 3 from SimulationError.InitialExtraCode.
                    return (int)SimulationError.InitialExtraCode + 3;
                }
            }

            public override string Description
            {
                get
                {
                    // States the allowed range as 0 to VolumeToBePumped in the current unit.
                    string tMessage = String.Format(Properties.Resources.ValueOfFIeldInsideRange_F4, Properties.Resources.PumpedVolume,
                                                    0, inspectedObject.VolumeToBePumped,
                                                    Domain.GetCurrentOUMSymbol(null, 5000L));
                    // With a calculator, the message adds the pumped volume the operation holds,
                    // which Check may have clamped.
                    if (inspectedObject.calculator != null)
                    {
                        tMessage += ". ";
                        tMessage += String.Format(Properties.Resources.InsteadWillBeUsed_F2, (inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement).PumpedVolume,
                                                  Domain.GetCurrentOUMSymbol(null, 5000L));
                    }
                    return tMessage;
                }
            }

            public override SEType ErrorType
            {
                // Reported as a warning, not an error.
                get { return SEType.Warning; }
            }

            public override string Id
            {
                get { return "TMT"; }
            }

            public override bool Check()
            {
                // Both ends are inclusive; for example, with 25 to pump, 0 and 25 pass.
                bool tResult = (inspectedObject._PumpedVolume >= 0d) && (inspectedObject._PumpedVolume <= inspectedObject._VolumeToBePumped);
                if (!tResult)
                {
                    // Below zero, for example -5, the operation's pumped volume is set to 0.
                    if (inspectedObject._PumpedVolume <= 0d)
                    {
                        if (inspectedObject.calculator != null)
                            (inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement)._PumpedVolume = 0d;
                    }
                    else
                    {
                        // Above the total, for example 30 against 25, the operation's pumped
                        // volume is set to 25.
                        if (inspectedObject.calculator != null)
                            (inspectedObject.calculator.Operations.FirstOrDefault() as OptDisplacement)._PumpedVolume = inspectedObject._VolumeToBePumped;
                    }
                }
                return tResult;
            }
        }

        [Browsable(false)]
        public EFList<DisplacementModeTest, DMTFluid> _FluidsToBePumped { get; private set; }

        private static Expression<Func<DisplacementModeTest, ICollection<DMTFluid>>> ftbpProperty = t => t._FluidsToBePumped;

        [NotMapped]
        [ListIsEmpty]
        [DisplayNameRes(typeof(Properties.Resources), "FluidsToBePumped")]
        [DescriptionRes(typeof(Properties.Resources), "FluidsToBePumpedDesc")]
        public EFList<DisplacementModeTest, DMTFluid> FluidsToBePumped
        {
            get
            {
                // Every read calls LoadData before the list is returned.
                _FluidsToBePumped.LoadData();
                return _FluidsToBePumped;
            }
        }
    }
}
