namespace CalcLibrary.WellDesign
{
	/// <summary>
	/// An element of a well construction between two measured depths.
	/// </summary>
	public interface IWCDetail
	{
		/// <summary>Top measured depth.</summary>
		double Top { get; }

		/// <summary>Bottom measured depth.</summary>
		double Bottom { get; }

		/// <summary>Inner diameter (for a hole, its diameter).</summary>
		double ID { get; }

		/// <summary>Outer diameter.</summary>
		double OD { get; }

		/// <summary>The kind of element.</summary>
		WCDetailType DetailType { get; }
	}
}
