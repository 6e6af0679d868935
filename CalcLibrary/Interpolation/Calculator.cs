namespace CalcLibrary.Interpolation
{
	/// <summary>
	/// Linear and bilinear interpolation.
	/// </summary>
	public static class Calculator
	{
		/// <summary>Value at <paramref name="aX"/> on the line through (<paramref name="aX1"/>, <paramref name="aY1"/>) and (<paramref name="aX2"/>, <paramref name="aY2"/>); equal abscissas give <paramref name="aY1"/>.</summary>
		public static double Linear(double aX1, double aY1, double aX2, double aY2, double aX)
		{
			if (aX2 == aX1)
				return aY1;
			return aY1 + (aY2 - aY1) * (aX - aX1) / (aX2 - aX1);
		}

		/// <summary>
		/// Bilinear interpolation on the rectangle [<paramref name="aX1"/>, <paramref name="aX2"/>] × [<paramref name="aY1"/>, <paramref name="aY2"/>]
		/// with corner values f(x1,y1), f(x2,y1), f(x1,y2), f(x2,y2).
		/// </summary>
		public static double Bilinear(double aX1, double aX2, double aY1, double aY2,
									  double aF11, double aF21, double aF12, double aF22,
									  double aX, double aY)
		{
			double lAtY1 = Linear(aX1, aF11, aX2, aF21, aX);
			double lAtY2 = Linear(aX1, aF12, aX2, aF22, aX);
			return Linear(aY1, lAtY1, aY2, lAtY2, aY);
		}
	}
}
