/*
 * Validation rule for a simulation process, reported as a critical error with code 130 and id
 * "DSR". Check returns true when the rate of penetration is zero or negative, or when the column
 * is a drill string.
 */
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class ColumnTypeController : CustomDPDataController
	{
		#region Constructors (1) 

		public ColumnTypeController(SimulationProcess aSimulationProcess)
			: base(aSimulationProcess)
		{}
		#endregion Constructors 

		#region Properties (4) 

		public override int Code
		{
			get { return 130; }
		}
		public override string Description
		{
			get { return Resources.DSRequiredForDrilling; }
		}
		public override SEType ErrorType
		{
			get { return SEType.Critical; }
		}
		public override string Id
		{
			get { return "DSR"; }
		}
		#endregion Properties 

		#region Methods (1) 

		// Public Methods (1) 

		public override bool Check()
		{
			// A non-positive _ROP means no drilling takes place, so any column type passes; with a
			// positive ROP only ColumnType.DrillString passes.
			return SimulationProcess.DrillingParameters._ROP <= 0 || SimulationProcess.Column._ColumnType == ColumnType.DrillString;
		}
		#endregion Methods 
	}
}
