namespace EFCore
{
	/// <summary>
	/// Physical dimensions, valued as the identifiers of the unit domains (the values of
	/// SimulatorContext.DomainIds); cast to long where a domain id is expected.
	/// </summary>
	public enum Dimensions : long
	{
		Depth = 1000,
		Volume = 5000,
		BitSize = 7000,
		Pressure = 9000,
		Density = 12000,
		FlowRate = 17000,
		Force = 18000,
		Velocity = 19000,
		Percentage = 25000,
		Power = 28000,
		HydraulicPowerPerArea = 30000,
	}

	/// <summary>Domain ids (the values of SimulatorContext.DomainIds) of the drilling quantities.</summary>
	public static class SystemUnit
	{
		public const long Length = 1000;
		public const long Pressure = 9000;
		public const long ROP = 16000;
		public const long FlowRate = 17000;
		public const long Load = 18000;
	}

	/// <summary>Domain ids (the values of SimulatorContext.DomainIds) of lengths and diameters.</summary>
	public static class MeasX
	{
		public const long Length = 1000;
		public const long Diameter = 2000;
	}
}

namespace EFCore
{
	/// <summary>Measured quantities, valued as the identifiers of their unit domains (the values of SimulatorContext.DomainIds).</summary>
	public enum UnitMeasured : long
	{
		MD = 1000,
		D = 2000,
		DifferentialPressure = 9000,
		Temperature = 10000,
		TemperatureGradient = 11000,
		ROP = 16000,
		FlowRate = 17000,
		Percentage = 25000,
	}
}
