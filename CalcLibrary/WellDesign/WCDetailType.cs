namespace CalcLibrary.WellDesign
{
	/// <summary>
	/// The kind of a well construction element or of the space a depth lies in.
	/// </summary>
	public enum WCDetailType
	{
		/// <summary>Drilled hole with no casing in it.</summary>
		OpenHole,
		/// <summary>Cased hole.</summary>
		Casing,
		/// <summary>Cement behind a casing.</summary>
		Cement,
		/// <summary>Marine riser.</summary>
		Riser,
		/// <summary>A pipe inside the well (drill string section).</summary>
		Pipe,
		/// <summary>Annulus between a pipe and the hole.</summary>
		Annulas,
		/// <summary>Sea water above the well.</summary>
		SeaWater,
		/// <summary>Deep water above the well.</summary>
		DeepWater
	}
}
