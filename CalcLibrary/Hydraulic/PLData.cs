namespace CalcLibrary.Hydraulic
{
	/// <summary>
	/// Result of a pressure-loss calculation for one flow path.
	/// </summary>
	public struct PLData
	{
		/// <summary>Pressure-loss gradient, kPa/m.</summary>
		public double PLGradient { get; set; }
		/// <summary>Generalized (Metzner–Reed) Reynolds number.</summary>
		public double ReinoldsNumber { get; set; }
		/// <summary>Mean velocity at the end of laminar flow, m/min.</summary>
		public double CriticalVelocity { get; set; }
		public FlowType FlowType { get; set; }
		/// <summary>Mean velocity the loss was calculated for, m/min.</summary>
		public double Velocity { get; set; }
		/// <summary>Local flow-behaviour index n at the wall shear rate.</summary>
		public double FlowIndex { get; set; }
	}
}
