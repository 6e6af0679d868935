namespace EFCore
{
	/// <summary>An entity that stands at a position (1-based) in its owner's list.</summary>
	public interface IPositional
	{
		int Position { get; set; }
	}

	/// <summary>A catalogue entity that the system supplies, known by its fixed system id.</summary>
	public interface ISystem
	{
		long _SystemId { get; set; }
	}
}
