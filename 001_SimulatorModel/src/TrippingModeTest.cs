/*
 * Sets up a tripping hydraulics test that moves the drill string at constant speed from a user-set
 * bit depth, with an optional flow rate, through one OptTripping operation.
 * InternalCalculatorInitialization registers a BitDepthController pre-check and adds the operation
 * in ConstantSpeed mode. CalculatorInitialized then takes the first entry in Operations as that
 * operation and copies the stored inputs into it. It chooses the start and end depths from
 * Direction and runs Recalculate(false).
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

using EFCore;
using EFCore.ValidationExt;

using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "HydraulicCalculationsForTripping")]
    [DescriptionRes(typeof(Resources), "HydraulicCalculationsForTrippingDesc")]
    [Table("OD_TrippingTest")]
    public class TrippingModeTest : CustomOptimization
    {

        public TrippingModeTest()
        {
            // Registers the tripping inputs, including inherited ones, in the base
            // InitialDataProperties list.
            InitialDataProperties.AddRange(new string[] {
                nameof(RunningVelocity),
                nameof(Direction),
                nameof(BitDepth),
                nameof(Interval),
                nameof(DrillString),
                nameof(FluidsInHole),
                nameof(FlowRate),
                nameof(ColumnEnd)
            });
        }


        ////////////////////////////////
        // Data Control
        ////////////////////////////////

        [Browsable(false)] public double _BitDepth { get; set; }
        /// <summary>
        /// Checked by BitDepthController.BitDepthValidation during validation. The same controller
        /// type also runs as a calculator pre-check before simulation.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(BitDepth))]
        [CustomValidation(typeof(BitDepthController), nameof(BitDepthController.BitDepthValidation))]
        public double BitDepth
        {
            get { return GetMeasured(_BitDepth, 1000L); }
            set { SetMeasured(BitDepth, value, v => _BitDepth = v, 1000L); }
        }

        [Browsable(false)] public double _RunningVelocity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RunningSpeed")]
        public double RunningVelocity
        {
            get { return GetMeasured(_RunningVelocity, 19000L); }
            set { SetMeasured(RunningVelocity, value, v => _RunningVelocity = v, 19000L); }
        }

        [Browsable(false)] public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(FlowRate))]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, 17000L); }
            // Negative entries are clamped before conversion. For example, -5 becomes 0, while 0
            // and positive values pass through unchanged.
            set { value = Math.Max(0, value); SetMeasured(FlowRate, value, v => _FlowRate = v, 17000L); }
        }

        /// <summary>
        /// Unlike the other underscore members, this one is [NotMapped], so the direction is not
        /// stored with the entity.
        /// </summary>
        [NotMapped]
        public TrippingDirection _Direction { get; set; }
        [NotMapped]
        public TrippingDirection Direction
        {
            get { return _Direction; }
            set { SetValue(Direction, value, v => _Direction = v); }
        }

        [Browsable(false)] public ColumnEndType _ColumnEnd { get; set; }
        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get { return _ColumnEnd; }
            // Passes the backing field as the current value, which for this getter equals
            // ColumnEnd.
            set { SetValue(_ColumnEnd, value, v => _ColumnEnd = v); }
        }


        ////////////////////////////////
        // ToString
        ////////////////////////////////

        public override string Recommendations
        {
            get
            {
                return string.Format(Resources.DrillStringSpeed_F2, _RunningVelocity, Domain.GetCurrentOUMSymbol(null, 19000L));
            }
        }


        ////////////////////////////////
        // Calculator initialization
        ////////////////////////////////

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // Sets the same starting depth and options as the drilling test.
            aCalculator._InitialDepth = _BottomHoleMD;
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;

            // Before all, validate bit depth
            aCalculator.PreCheck.Add(new BitDepthController(this, () => _BitDepth, v => ((Calculator.Operations.FirstOrDefault() as OptTripping)._BitPosition = v)));

            // Create operation
            var calc = aCalculator.Operations.Add<OptTripping>();
            // The pre-check's setter lambda, added just before this, looks up the first
            // OptTripping only when it runs. That lets it reach the operation created here.
            calc._Mode = TrippingMode.ConstantSpeed;
        }



        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {

            // Expects the OptTripping added in InternalCalculatorInitialization to be the first
            // entry in Operations.
            var calc = aCalculator.Operations.FirstOrDefault() as OptTripping;

            // Set variables
            calc.internalFromDepth = calc._BitPosition = _BitDepth;

            calc._RunningSpeed = _RunningVelocity;
            calc._FlowRate = _FlowRate;
            calc._ColumnEnd = _ColumnEnd;

            // For lowering, the run starts one unit above the bit depth and ends at it. Example: a
            // bit depth of 2000 gives a run from 1999 to 2000.
            if (Direction == TrippingDirection.Lowering)
            {
                calc.internalFromDepth -= 1;
                calc._ToDepth = _BitDepth;
            }
            else
            {
                // Any other direction pulls the string from the bit depth up to depth 0.
                calc._ToDepth = 0;
            }

            // Pressure and ECD calculation
            Calculator.Recalculate(false);
        }

        protected override void InitialDataChanged()
        {
            // Rebuilds only when a calculator already exists.
            if (calculator != null) InitializeSimulationProcess(ref calculator);
        }

    }
}
