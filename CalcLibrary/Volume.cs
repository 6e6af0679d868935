namespace CalcLibrary
{
	/// <summary>
	/// Volumes of solids; the result is in the cube of the input length unit.
	/// </summary>
	public static class Volume
	{
		/// <summary>Volume of a cylinder of diameter <paramref name="aDiameter"/> and length <paramref name="aLength"/>.</summary>
		public static double Cilinder(double aDiameter, double aLength)
		{
			return Area.Disk(aDiameter) * aLength;
		}

		/// <summary>Volume of a hollow cylinder (pipe wall) between an outer and an inner diameter.</summary>
		public static double Cilinder(double aOuterDiameter, double aInnerDiameter, double aLength)
		{
			return Area.Annulus(aOuterDiameter, aInnerDiameter) * aLength;
		}
	}
}
