/*
 * Checks that the seeded store holds exactly two unit systems, each listing every domain (more
 * than 30), and at least one fluid, of which at least one has expansion factors.
 */
using System.Linq;
using SimulatorModel;
using Xunit;

namespace Simulator.Tests
{
	[Collection(nameof(Store))]
	public class StoreTests
	{
		[Fact]
		public void SeededStoreHoldsTheCataloguesTheModelReads()
		{
			using (var context = new SimulatorContext())
			{
				var unitSystems = context._UnitSystems.ToList();
				Assert.Equal(2, unitSystems.Count);
				int domains = context._Domains.Count();
				Assert.True(domains > 30);
				Assert.All(unitSystems, t => Assert.Equal(domains, t.Domains.Count));

				var fluids = context._Fluids.ToList();
				Assert.NotEmpty(fluids);
				Assert.Contains(fluids, t => t.ExpansionFactors.Count > 0);
			}
		}
	}
}
