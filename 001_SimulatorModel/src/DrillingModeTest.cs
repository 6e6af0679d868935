/*
 * Sets up a drilling hydraulics test that passes user-entered flow rate, ROP, RPM and pressures to
 * one OptDrilling operation of a SimulationProcess. The file also defines two EF complex types
 * that hold density, pressure and drilling-parameter values. InternalCalculatorInitialization sets
 * the starting depth and options and adds the operation. CalculatorInitialized then takes the
 * first entry in Operations as that operation, copies the stored inputs into it and runs the
 * recalculations. Each public property converts a stored underscore-prefixed value through
 * GetMeasured or SetMeasured and is itself [NotMapped], so only the underscore members hold data.
 */
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    /// <summary>
    /// A drilling-mode optimization whose simulation always runs in rotary mode with static
    /// cuttings concentration. The OptDrilling operation receives the values stored in the
    /// underscore fields, not the converted display values.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "HydraulicCalculationsForDrilling")]
    [DescriptionRes(typeof(Resources), "HydraulicCalculationsForDrillingDesc")]

    [Table("OD_DrillingTest")]
    public class DrillingModeTest : CustomOptimization
    {
        public DrillingModeTest()
        {
            // Adds this test's inputs to the base InitialDataProperties list, next to inherited
            // inputs such as Interval, DrillString and FluidsInHole. Using nameof keeps the
            // strings matched to the property names when a property is renamed.
            InitialDataProperties.AddRange(new string[] {
                nameof(FlowRate),
                nameof(ROP),
                nameof(RPM),
                nameof(Interval),
                nameof(DrillString),
                nameof(FluidsInHole),
                nameof(BackPressure),
                nameof(DifferentialPressure),
                nameof(LMWFromCirculatingPressure)
            });
        }


        ////////////////////////////////
        // Data Control
        ////////////////////////////////

        [Browsable(false)] public bool _LMWFromCirculatingPressure { get; set; }
        /// <summary>
        /// When true, a successful recalculation in CalculatorInitialized is followed by
        /// CoupleDensityToCirculatingPressure, and its result is kept in LastCoupling. A plain flag
        /// with no unit conversion.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(LMWFromCirculatingPressure)), DescriptionRes(typeof(Resources), "LMWFromCirculatingPressureDesc")]
        public bool LMWFromCirculatingPressure
        {
            get { return _LMWFromCirculatingPressure; }
            // SetValue receives the current value, the new value and a lambda that writes the
            // backing field.
            set { SetValue(LMWFromCirculatingPressure, value, v => _LMWFromCirculatingPressure = v); }
        }

        ////////////////////////////////
        // Drilling Data
        ////////////////////////////////

        [NotMapped, Browsable(false)]
        public CouplingResult LastCoupling { get; private set; }

        /// <summary>
        /// Backing value read directly by CalculatorInitialized. The ROP property below only
        /// converts it under DomainIds.ROP for display and entry.
        /// </summary>
        [Browsable(false)] public double _ROP { get; set; }
        [NotMapped]
        [GreaterThan(0d)]
        [DisplayNameRes(typeof(Resources), nameof(ROP))]
        public double ROP
        {
            get { return GetMeasured(() => _ROP, SimulatorContext.DomainIds.ROP); }
            // The entered value goes through SetMeasured with the ROP domain id, and the lambda
            // writes the result into _ROP. This stored value is what the operation later receives.
            set { SetMeasured(ROP, value, v => _ROP = v, SimulatorContext.DomainIds.ROP); }
        }

        [Browsable(false)] public double _FlowRate { get; set; }
        [NotMapped]
        [GreaterThan(0d)]
        [DisplayNameRes(typeof(Resources), nameof(FlowRate))]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate); }
            // Same pattern as ROP, using the FlowRate domain. The operation's _FlowRate is taken
            // from the backing field.
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate); }
        }

        [Browsable(false)] public double _RPM { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(RPM))]
        public double RPM
        {
            // RPM has no GetMeasured or SetMeasured step, so the stored value and the shown value
            // are the same number.
            get { return _RPM; }
            set { SetValue(RPM, value, v => _RPM = v); }
        }


        ////////////////////////////////
        // Wellbore Data
        ////////////////////////////////

        [Browsable(false)] public double _DifferentialPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(DifferentialPressure))]
        public double DifferentialPressure
        {
            get { return GetMeasured(() => _DifferentialPressure, SimulatorContext.DomainIds.Pressure); }
            // Shares the Pressure domain with BackPressure, so both are entered and shown in the
            // same pressure unit.
            set { SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, SimulatorContext.DomainIds.Pressure); }
        }

        [Browsable(false)] public double _BackPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(BackPressure))]
        public double BackPressure
        {
            get { return GetMeasured(() => _BackPressure, SimulatorContext.DomainIds.Pressure); }
            set { SetMeasured(BackPressure, value, v => _BackPressure = v, SimulatorContext.DomainIds.Pressure); }
        }

        ////////////////////////////////
        // ToString
        ////////////////////////////////

        public override string Recommendations
        {
            get
            {
                // Formats the converted FlowRate and ROP, each followed by a symbol from
                // Domain.GetCurrentOUMSymbol, in the order value, symbol, value, symbol. Changing
                // the resource's placeholders requires keeping this order.
                return string.Format(Resources.UseFlowRateAndROP_F4,
                    FlowRate, Domain.GetCurrentOUMSymbol(null, 17000L),
                    ROP, Domain.GetCurrentOUMSymbol(null, 16000L));
            }
        }


        ////////////////////////////////
        // Calculator initialization
        ////////////////////////////////

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // The simulation starts at the inherited bottom-hole measured depth.
            // CalculatorInitialized later reads the calculator's corrected version of this depth.
            aCalculator._InitialDepth = _BottomHoleMD;
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;
            // Adds the only operation. CalculatorInitialized depends on it being the first entry
            // in Operations.
            aCalculator.Operations.Add<OptDrilling>();
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            // Fetches the OptDrilling added in InternalCalculatorInitialization, so that method
            // must have run on this calculator first.
            var calc = aCalculator.Operations.FirstOrDefault() as OptDrilling;

            // Without an Interval, _DrillingProgress keeps whatever value the operation already
            // holds. Example: top 2000 and bottom 2450 give a progress of 450 in stored units.
            if (Interval != null)
            {
                calc._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            }

            // Uses the calculator's corrected depth rather than _BottomHoleMD itself.
            calc._Depth = aCalculator._CorrectedInitialDepth;

            // Raw backing fields are copied, so no display-unit conversion happens on the way to
            // the operation.
            calc._FlowRate = _FlowRate;
            calc._ROP = _ROP;

            calc._Mode = DrillingMode.Rotary;
            calc._RPM = _RPM;

            calc._DifferentialPressure = _DifferentialPressure;
            calc._BackPressure = _BackPressure;

            // Pressure and ECD calculation
            calculator.ResetCirculatingDensities();

            // Cleared first, so a failed recalculation or a disabled coupling option leaves no
            // stale result from an earlier run.
            LastCoupling = null;
            // The && short-circuits. The false pass runs only if the true pass returned true, and
            // coupling happens only when both return true.
            if (calculator.Recalculate(true) && calculator.Recalculate(false))
            {
                // Perform additional analysis
                if (LMWFromCirculatingPressure == true)
                {
                    // Refines LMW to match CSLP
                    LastCoupling = calculator.CoupleDensityToCirculatingPressure();
                }
            }
        }

        protected override void InitialDataChanged()
        {
            // Rebuilds only when a calculator already exists. Before one is created, changed
            // inputs are just stored.
            if (calculator != null) InitializeSimulationProcess(ref calculator);
        }

    }


    /// <summary>
    /// An EF complex type, so its mapped members are stored as columns of the owning entity rather
    /// than in a table of their own. The public properties are getter-only and convert the nullable
    /// stored densities under the Density domain. Values enter through the underscore setters or
    /// ReadFrom.
    /// </summary>
    [ComplexType]
    public class DensitiesData : CustomEFObject
    {
        [Browsable(false)] public double? _PoreEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(PoreEqDensity))]
        public double? PoreEqDensity
        {
            get { return GetMeasured(_PoreEqDensity, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)] public double? _FractureEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(FractureEqDensity))]
        public double? FractureEqDensity
        {
            get { return GetMeasured(_FractureEqDensity, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)] public double? _LMW { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "LocalMudWeight")]
        public double? LMW
        {
            get { return GetMeasured(_LMW, SimulatorContext.DomainIds.Density); }
        }


        [Browsable(false)] public double? _ESD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "EqStaticDensity")]
        public double? ESD
        {
            get { return GetMeasured(_ESD, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)] public double? _ECD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "EqCirculationDensity")]
        public double? ECD
        {
            get { return GetMeasured(_ECD, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)] public double? _StaticPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(StaticPressure))]
        [DescriptionRes(typeof(Resources), "StaticPressureDesc")]
        public double? StaticPressure
        {
            // The stored value goes through GaugePressure.ToGauge before unit conversion. As a
            // result, the shown pressure differs from the stored one by that step as well as by
            // unit.
            get { return GetMeasured(GaugePressure.ToGauge(_StaticPressure), SimulatorContext.DomainIds.Pressure); }
        }

        [Browsable(false)] public double? _DynamicPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(DynamicPressure))]
        [DescriptionRes(typeof(Resources), "DynamicPressureDesc")]
        public double? DynamicPressure
        {
            // Same gauge-then-convert order as StaticPressure.
            get { return GetMeasured(GaugePressure.ToGauge(_DynamicPressure), SimulatorContext.DomainIds.Pressure); }
        }
    }

    /// <summary>
    /// A complex type holding drilling parameters that TimeRecord copies from its owner through
    /// ReadFrom. Only DifferentialPressure and ColumnEnd have public setters; the others change
    /// only through their underscore members.
    /// </summary>
    [ComplexType]
    public class DrillingParameters : CustomEFObject
    {
        [Browsable(false)] public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(FlowRate))]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate); }
        }

        [Browsable(false)] public double _ROP { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(ROP))]
        public double ROP
        {
            get { return GetMeasured(() => _ROP, SimulatorContext.DomainIds.ROP); }
        }
        

        [Browsable(false)] public double _RPM { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(RPM))]
        public double RPM
        {
            get { return _RPM; }
        }

        [Browsable(false)] public double _BackPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(BackPressure))]
        public double BackPressure
        {
            get { return GetMeasured(() => _BackPressure, SimulatorContext.DomainIds.Pressure); }
        }
        
        [Browsable(false)]
        public double _ColumnSpeed { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RunningSpeed")]
        public double ColumnSpeed
        {
            // Converted under the Velocity domain, while its display name comes from the
            // RunningSpeed resource key.
            get { return GetMeasured(() => _ColumnSpeed, SimulatorContext.DomainIds.Velocity); }
        }

        [Browsable(false)] public double _DifferentialPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(DifferentialPressure))]
        public double DifferentialPressure
        {
            get { return GetMeasured(() => _DifferentialPressure, SimulatorContext.DomainIds.Pressure); }
            set { SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, SimulatorContext.DomainIds.Pressure); }
        }

        [Browsable(false)] public ColumnEndType _ColumnEnd { get; set; }
        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get { return _ColumnEnd; }
            // Passes the backing field as the current value, which is the same value the getter
            // returns. Enum values have no unit conversion.
            set { SetValue(_ColumnEnd, value, v => _ColumnEnd = v); }
        }

    }
}
