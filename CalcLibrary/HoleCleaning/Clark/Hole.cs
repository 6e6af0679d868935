namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Annulus geometry at one depth for the Clark &amp; Bickham hole-cleaning model.
	/// </summary>
	public class Hole
	{
		/// <summary>Inclination from vertical, degrees.</summary>
		public double Angle { get; set; }

		/// <summary>Pipe eccentricity towards the low side, fraction (0 concentric, 1 lying on the wall).</summary>
		public double Eccentricity { get; set; }

		/// <summary>Hole diameter, m.</summary>
		public double OD { get; set; }

		/// <summary>Pipe outer diameter, m.</summary>
		public double ID { get; set; }

		/// <summary>Cuttings bed height on the low side, m.</summary>
		public double BedHeight { get; set; }
	}
}
