namespace CalcLibrary.WellDesign
{
	/// <summary>
	/// A well construction element: an interval with its diameters, kind and the object it was made from.
	/// </summary>
	public class WCDetail : IWCDetail
	{
		/// <summary>Creates an empty element (all depths and diameters zero).</summary>
		public WCDetail()
		{
		}

		/// <summary>Creates an element.</summary>
		/// <param name="aTop">Top measured depth.</param>
		/// <param name="aBottom">Bottom measured depth.</param>
		/// <param name="aOD">Outer diameter.</param>
		/// <param name="aID">Inner diameter.</param>
		/// <param name="aSource">The object the element stands for (an interval, a casing string, a name), or null.</param>
		/// <param name="aDetailType">The kind of element.</param>
		public WCDetail(double aTop, double aBottom, double aOD, double aID, object aSource, WCDetailType aDetailType)
		{
			Top = aTop;
			Bottom = aBottom;
			OD = aOD;
			ID = aID;
			Source = aSource;
			DetailType = aDetailType;
		}

		/// <summary>Top measured depth.</summary>
		public double Top { get; set; }

		/// <summary>Bottom measured depth.</summary>
		public double Bottom { get; set; }

		/// <summary>Outer diameter.</summary>
		public double OD { get; set; }

		/// <summary>Inner diameter.</summary>
		public double ID { get; set; }

		/// <summary>The object the element stands for, or null.</summary>
		public object Source { get; set; }

		/// <summary>The kind of element.</summary>
		public WCDetailType DetailType { get; set; }
	}
}
