using EFCore;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorModel
{
	/// <summary>
	/// The link from fluid properties to a high-pressure high-temperature test: it may only take
	/// one of the tests of the fluid type the properties have.
	/// </summary>
	public class MPPVTTest : EFLink<FluidProperties, FluidPVTTest>
	{
		public MPPVTTest(FluidProperties aOwner) : base(aOwner, t => t._PVTTest)
		{
		}

		/// <summary>The tests of the fluid type of the owner; none without a fluid type.</summary>
		public override List<FluidPVTTest> AvailableEntities
		{
			get { return Owner._FluidType?.PVTTests.ToList() ?? new List<FluidPVTTest>(); }
		}
	}
}
