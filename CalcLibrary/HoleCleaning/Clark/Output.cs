namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Result of the Clark &amp; Bickham hole-cleaning model at one depth.
	/// </summary>
	public class Output
	{
		/// <summary>Mean mud velocity over the open flow area, m/s.</summary>
		public double MudVelocity { get; set; }

		/// <summary>Cuttings volume fraction of the annulus, bed included.</summary>
		public double Concentration { get; set; }

		/// <summary>Cuttings slip (settling) velocity, m/s.</summary>
		public double SettlingVelocity { get; set; }

		/// <summary>Transport ratio, percent.</summary>
		public double TransportRatio { get; set; }

		/// <summary>Lowest flow rate that keeps the annulus clean, m³/s.</summary>
		public double MinFlowRate { get; set; }

		/// <summary>Equilibrium cuttings bed height, m.</summary>
		public double BedHeight { get; set; }
	}
}
