using SimulatorModel;
using SimulatorModel.Migrations;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>The seeded in-process store the model's tests share, made once as the program's start makes it.</summary>
	public class Store
	{
		public Store()
		{
			Effort.Provider.EffortProviderConfiguration.RegisterProvider();
			using (var context = new SimulatorContext())
				new Configuration().CreateAndSeed(context);
		}
	}

	[CollectionDefinition(nameof(Store))]
	public class StoreCollection : ICollectionFixture<Store>
	{
	}
}
