/*
 * Warning-level rule, code 125 and id "IDC", that checks whether the simulation process kept the
 * requested initial depth. Check returns true only when _InitialDepth equals
 * _CorrectedInitialDepth. When it fails, Description gives the allowed interval range and the
 * depth that will be used instead, both with the current MD unit symbol.
 */
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class InitialDepthController : CustomDPDataController
	{
		#region Constructors (1) 

		public InitialDepthController(SimulationProcess aSimulationProcess)
			: base(aSimulationProcess)
		{}
		#endregion Constructors 

		#region Properties (4) 

		public override int Code
		{
			get { return 125; }
		}
		public override string Description
		{
			get {
				// The range comes from the interval's display values TopMD and BottomMD, while the
				// corrected depth is converted from source units through GetMeasured, so all
				// numbers appear in the same unit.
				return string.Format(Resources.ValueOfFIeldInsideRange_F4, Resources.InitialHoleDepth, SimulationProcess.Interval.TopMD, SimulationProcess.Interval.BottomMD, Domain.GetCurrentOUMSymbol(null, (int)UnitMeasured.MD)) + ". "
				+ string.Format(Resources.InsteadWillBeUsed_F2, SimulationProcess.GetMeasured(SimulationProcess._CorrectedInitialDepth, (int)UnitMeasured.MD), Domain.GetCurrentOUMSymbol(null, (int)UnitMeasured.MD));
			}
		}
		public override SEType ErrorType
		{
			get { return SEType.Warning; }
		}
		public override string Id
		{
			get { return "IDC"; }
		}
		#endregion Properties 

		#region Methods (1) 

		// Public Methods (1) 

		public override bool Check()
		{
			// Exact double equality is used, so any correction, however small, raises the warning.
			return SimulationProcess._InitialDepth == SimulationProcess._CorrectedInitialDepth;
		}
		#endregion Methods 
	}
}
