namespace CalcLibrary.HoleCleaning.Clark
{
	/// <summary>
	/// Drilling parameters for the Clark &amp; Bickham hole-cleaning model.
	/// </summary>
	public class OperationMode
	{
		/// <summary>Mud flow rate, m³/s.</summary>
		public double FlowRate { get; set; }

		/// <summary>Rate of penetration, m/s.</summary>
		public double ROP { get; set; }

		/// <summary>Bit (hole) diameter that produces the cuttings, m.</summary>
		public double BitSize { get; set; }

		/// <summary>String rotation, rpm. The Clark &amp; Bickham model does not include rotation.</summary>
		public double RPM { get; set; }
	}
}
