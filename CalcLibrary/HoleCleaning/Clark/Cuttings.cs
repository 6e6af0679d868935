namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Drilled cuttings for the Clark &amp; Bickham hole-cleaning model.
	/// </summary>
	public class Cuttings
	{
		/// <summary>Creates the cuttings description.</summary>
		/// <param name="aSize">Equivalent diameter, m.</param>
		/// <param name="aDensity">Density, kg/m³.</param>
		/// <param name="aSphericity">Sphericity, fraction (1 for a sphere).</param>
		/// <param name="aBedPorosity">Porosity of a cuttings bed, fraction.</param>
		public Cuttings(double aSize, double aDensity, double aSphericity, double aBedPorosity)
		{
			Size = aSize;
			Density = aDensity;
			Sphericity = aSphericity;
			BedPorosity = aBedPorosity;
		}

		/// <summary>Equivalent diameter, m.</summary>
		public double Size { get; }

		/// <summary>Density, kg/m³.</summary>
		public double Density { get; }

		/// <summary>Sphericity, fraction.</summary>
		public double Sphericity { get; }

		/// <summary>Porosity of a cuttings bed, fraction.</summary>
		public double BedPorosity { get; }
	}
}
