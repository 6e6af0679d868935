namespace CalcLibrary
{
	/// <summary>
	/// Flow geometry of a pipe or an annulus: diameters in mm, areas in mm², velocities in m/min and flow rates in m³/min.
	/// </summary>
	public static class AnnularSection
	{
		/// <summary>Flow area (mm²) between an outer and an inner diameter (mm); an inner diameter of 0 gives the bore of a pipe.</summary>
		public static double Area(double aOuterDiameter, double aInnerDiameter = 0.0)
		{
			return CalcLibrary.Area.Annulus(aOuterDiameter, aInnerDiameter);
		}

		/// <summary>Flow rate (m³/min) through a flow area (mm²) at a mean velocity (m/min).</summary>
		public static double FlowRate(double aFlowArea, double aVelocity)
		{
			return aVelocity * aFlowArea / 1e6;
		}
	}
}
