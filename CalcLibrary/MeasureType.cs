namespace CalcLibrary
{
	/// <summary>
	/// The measured quantities, valued as the identifiers of the unit domains that show them
	/// (the values of SimulatorContext.DomainIds), as the entities' GetMeasured/SetMeasured expect.
	/// </summary>
	public static class MeasureType
	{
		public const long Undefined = 0;
		public const long Length = 1000;
		public const long Depth = 1000;
		public const long Diameter = 2000;
		public const long Volume = 5000;
		public const long HoleDiameter = 7000;
		public const long Pressure = 9000;
		public const long Density = 12000;
		public const long Deg = 13000;
		public const long FlowRate = 17000;
		public const long CirculationRate = 17000;
		public const long Speed = 19000;
		public const long MPS = 19000;
		public const long PressureLossGradient = 27000;
	}
}
