namespace CalcLibrary
{
	/// <summary>
	/// Areas of plane figures; the result is in the square of the input length unit.
	/// </summary>
	public static class Area
	{
		/// <summary>Area of a disk of diameter <paramref name="aDiameter"/>.</summary>
		public static double Disk(double aDiameter)
		{
			return System.Math.PI * aDiameter * aDiameter / 4.0;
		}

		/// <summary>Area of the annulus between an outer and an inner diameter.</summary>
		public static double Annulus(double aOuterDiameter, double aInnerDiameter)
		{
			return Disk(aOuterDiameter) - Disk(aInnerDiameter);
		}
	}
}
