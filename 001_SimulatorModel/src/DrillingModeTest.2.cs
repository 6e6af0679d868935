/*
 * Persisted optimization scenario, stored in table OD_DrillingTest, that holds drilling inputs and
 * feeds them to a SimulationProcess. The inputs are flow rate, ROP, RPM, differential pressure and
 * back pressure. Each input is stored in an underscore-prefixed mapped property in source units,
 * and its public NotMapped twin converts to and from the current display unit. Set-up takes two
 * steps: InternalCalculatorInitialization configures the process and adds an OptDrilling
 * operation, then CalculatorInitialized copies the stored inputs into that operation and
 * recalculates. InitialDataChanged repeats the set-up when a calculator already exists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Resources), "HydraulicCalculationsForDrilling")]
	[DescriptionRes(typeof(Resources), "HydraulicCalculationsForDrillingDesc")]
	[Table("OD_DrillingTest")]
	public class DrillingModeTest : CustomOptimization
	{
		#region Constructors (1) 

		public DrillingModeTest()
		{
			// Registers the names of the inputs in the inherited InitialDataProperties list,
			// including names that are inherited rather than declared here, such as Interval.
			InitialDataProperties.AddRange(new string[] { "FlowRate", "ROP", "RPM", "Interval", "DrillString", "FluidsInHole",
                "BackPressure", "DifferentialPressure" });
		}
		#endregion Constructors 

        #region Mapped fields

        [Browsable(false)]
        public double _ROP { get; set; }

        #endregion

        #region Property

        /// <summary>
        /// Поступательная скорость бурения, м/час
        /// </summary>
        [NotMapped]
        [GreaterThan(0.0), DisplayNameRes(typeof(Resources), "ROP")]
        public double ROP
        {
            // The getter converts stored _ROP into the current unit for UnitMeasured.ROP, and the
            // setter converts a display value back before storing it.
            get { return GetMeasured(() => _ROP, (int)UnitMeasured.ROP); }
            set { SetMeasured(ROP, value, v => _ROP = v, (int)UnitMeasured.ROP); }
        }
        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped, DisplayNameRes(typeof(Resources), "FlowRate"), GreaterThan(0.0)]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, (int)UnitMeasured.FlowRate); }
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, (int)UnitMeasured.FlowRate); }
        }
        /// <summary>
        /// Обороты бурильного инструмента, об/мин
        /// </summary>
        [Browsable(false)]
        public double _RPM { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RPM")]
        public double RPM
        {
            // RPM is stored and shown as is, with no unit conversion, so it uses SetValue rather
            // than SetMeasured.
            get { return _RPM; }
            set { SetValue(RPM, value, v => _RPM = v); }
        }
        [Browsable(false)]
        public double _DifferentialPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DifferentialPressure")]
        public double DifferentialPressure
        {
            get { return GetMeasured(() => _DifferentialPressure, (int)UnitMeasured.DifferentialPressure); }
            set { SetMeasured(DifferentialPressure, value, v => _DifferentialPressure = v, (int)UnitMeasured.DifferentialPressure); }
        }

        [Browsable(false)]
        public double _BackPressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "BackPressure")]
        public double BackPressure
        {
            // Back pressure uses the DifferentialPressure unit code, so both pressures always
            // display in the same pressure unit.
            get { return GetMeasured(() => _BackPressure, (int)UnitMeasured.DifferentialPressure); }
            set { SetMeasured(BackPressure, value, v => _BackPressure = v, (int)UnitMeasured.DifferentialPressure); }
        }
        #endregion

        #region Методы Calculator (1) 

		public override string Recommendations
		{
			get
			{
                // Shows the chosen flow rate and ROP in display units, each followed by its
                // current unit symbol.
                return string.Format(Resources.UseFlowRateAndROP_F4, FlowRate, Domain.GetCurrentOUMSymbol(null, (long)UnitMeasured.FlowRate),
                    ROP, Domain.GetCurrentOUMSymbol(null, (long)UnitMeasured.ROP));
			}
		}
        protected override void InternalCalculatorInitialization(ref SimulationProcess aCalculator)
        {
            // The calculation starts at the stored bottom-hole depth, uses a static cuttings
            // concentration and does not accumulate errors.
            aCalculator._InitialDepth = _BottomHoleMD;
            aCalculator.UseStaticCuttingsConcentration = true;
            aCalculator._AccumulateErrors = false;
            // Exactly one OptDrilling operation is added here, and CalculatorInitialized later
            // retrieves it as the first operation.
            aCalculator.Operations.Add<OptDrilling>();
        }
        protected override void CalculatorInitialized(ref SimulationProcess aCalculator)
        {
            // Relies on the OptDrilling added in InternalCalculatorInitialization being first in
            // Operations; the as-cast yields null for any other type.
            var lOperation = aCalculator.Operations.FirstOrDefault() as OptDrilling;
            // Drilling progress is the interval length; for example, top 1000 and bottom 1250 give
            // 250 in source units. Without an Interval, _DrillingProgress keeps whatever value it
            // had.
            if (Interval != null)
                lOperation._DrillingProgress = Interval._BottomMD - Interval._TopMD;
            // Uses the process's corrected initial depth rather than _BottomHoleMD, because the
            // process may adjust the requested depth, as InitialDepthController reports.
            lOperation._Depth = aCalculator._CorrectedInitialDepth;
            // Raw source-unit values are copied, not the display properties, so no unit conversion
            // happens on the way into the operation.
            lOperation._FlowRate = _FlowRate;
            lOperation._ROP = _ROP;
            // The drilling mode is fixed to rotary for this test.
            lOperation._Mode = DrillingMode.Rotary;
            lOperation._RPM = _RPM;
            lOperation._DifferentialPressure = _DifferentialPressure;
            lOperation._BackPressure = _BackPressure;

            // The second pass, Recalculate(false), runs only when the first pass,
            // Recalculate(true), returns true. Both calls go through the calculator field rather
            // than the aCalculator parameter.
            if (calculator.Recalculate(true))
                calculator.Recalculate(false);
        }
        protected override void InitialDataChanged()
        {
            // Before a calculator has been created there is nothing to refresh, so input changes
            // are ignored until then.
            if (calculator != null)
                InitializeSimulationProcess(ref calculator);
        }
        #endregion Методы Calculator
    }
}
