namespace SimulatorModel
{
	/// <summary>The fluid values that <see cref="ReferenceFluids.Apply"/> fills from a reference fluid.</summary>
	public interface IReferenceFluidTarget
	{
		double SpecificGravity { get; set; }
		double SpecificHeatCapacity { get; set; }
		double ThermalConductivity { get; set; }
		/// <summary>The expansion factors A to G, or null when the fluid has none.</summary>
		double[] GetFactors();
		void SetFactors(double[] aFactors);
	}
}
