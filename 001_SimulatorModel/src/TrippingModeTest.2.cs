/*
 * Sets up a hydraulic calculation for tripping as a CustomOptimization stored in table
 * OD_TrippingTest. User inputs are kept in raw fields behind measured public properties. The
 * constructor registers their names as initial data, and InitialDataChanged rebuilds an existing
 * calculator when they change. InternalCalculatorInitialization configures the SimulationProcess
 * and adds one constant-speed OptTripping operation. CalculatorInitialized then copies the inputs
 * into that operation and recalculates.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using TimeProcess;
using System.Data.Entity;
using CalcLibrary;

namespace SimulatorModel
{
    [TableAttribute("OD_TrippingTest")]
    [DisplayNameRes(typeof(Properties.Resources), "HydraulicCalculationsForTripping")]
    [DescriptionRes(typeof(Properties.Resources), "HydraulicCalculationsForTrippingDesc")]
    public class TrippingModeTest : CustomOptimization
    {
        public TrippingModeTest()
        {
            InitialDataProperties.AddRange(new[] { "RunningVelocity", "Direction", "BitDepth", "Interval", "DrillString", "FluidsInHole", "FlowRate", "ColumnEnd" });
        }

        [Browsable(false)]
        public Double _BitDepth { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        [CustomValidation(typeof(BitDepthController), "BitDepthValidation")]
        public Double BitDepth
        {
            get
            {
                return GetMeasured(_BitDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(() => BitDepth, value, v => _BitDepth = v, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public double _RunningVelocity { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "RunningSpeed")]
        public double RunningVelocity
        {
            get
            {
                return GetMeasured(_RunningVelocity, SimulatorContext.DomainIds.Velocity);
            }
            set
            {
                SetMeasured(() => RunningVelocity, value, v => _RunningVelocity = v, SimulatorContext.DomainIds.Velocity);
            }
        }

        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        public double FlowRate
        {
            get
            {
                return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate);
            }
            set
            {
                // Negative input is clamped before SetMeasured is called: setting -20 stores 0, so
                // _FlowRate is never negative when it is set through this property.
                value = Math.Max(0, value);
                SetMeasured(() => FlowRate, value, v => _FlowRate = v, SimulatorContext.DomainIds.FlowRate);
            }
        }

        /// <summary>
        /// The raw field is also NotMapped, so the direction is not persisted and starts at the
        /// enum default on a new instance.
        /// </summary>
        [NotMapped]
        public TrippingDirection _Direction { get; set; }

        [NotMapped]
        public TrippingDirection Direction
        {
            get
            {
                return _Direction;
            }
            set
            {
                SetValue(() => Direction, value, v => _Direction = v);
            }
        }

        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get
            {
                return _ColumnEnd;
            }
            set
            {
                SetValue(() => ColumnEnd, value, v => _ColumnEnd = v);
            }
        }

        public override string Recommendations
        {
            get
            {
                // Formats the stored _RunningVelocity together with the current unit symbol that
                // Domain returns for id 19000.
                return string.Format(Properties.Resources.DrillStringSpeed_F2, _RunningVelocity, Domain.GetCurrentOUMSymbol(null, 19000));
            }
        }

        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            aCalculator._InitialDepth = _BottomHoleMD;
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;
            // The setter lambda looks up the first operation through Calculator only when it is
            // invoked. It therefore works even though OptTripping is added on the next line, but
            // it relies on that operation staying first.
            aCalculator.PreCheck.Add(new BitDepthController(this, () => _BitDepth, v => (Calculator.Operations.FirstOrDefault() as OptTripping)._BitPosition = v));
            aCalculator.Operations.Add<OptTripping>()._Mode = TrippingMode.ConstantSpeed;
        }

        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            // The as cast yields null if the first operation is not an OptTripping, and the
            // assignments below would then throw.
            var optTripping = aCalculator.Operations.FirstOrDefault() as OptTripping;

		    optTripping.internalFromDepth = optTripping._BitPosition = _BitDepth;

            optTripping._RunningSpeed = _RunningVelocity;
            optTripping._FlowRate = _FlowRate;

            optTripping._ColumnEnd = _ColumnEnd;

            if (this.Direction == TrippingDirection.Lowering)
            {  
                // Lowering starts 1.0 shallower than the given bit depth and ends at it: for a
                // BitDepth of 2500, the trip runs from 2499 to 2500.
                optTripping.internalFromDepth -= 1.0;
                optTripping._ToDepth = _BitDepth;
            }
            else
            {  
                // Any other direction trips from the bit depth to depth 0.0.
                optTripping._ToDepth = 0.0;
            }

            // Runs only after every field of the operation above has been set.
            Calculator.Recalculate(false);
        }

        protected override void InitialDataChanged()
        {
            // Nothing is rebuilt until a calculator exists; from then on, each change to the
            // initial data reinitializes it.
            if (calculator != null)
            {
                InitializeSimulationProcess(ref calculator);
            }
        }
    }
}
