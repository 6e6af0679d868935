namespace SimulatorModel
{
	/// <summary>
	/// State of the coupling between the simulation process and the circulating densities
	/// calculation (shown by SimulationProcess.LMWCouplingStateText).
	/// </summary>
	public enum CouplingState
	{
		/// <summary>Coupling is switched off; no circulating densities are used.</summary>
		Off,
		/// <summary>Coupling is active.</summary>
		On,
		/// <summary>Coupling is active but there is no flow.</summary>
		NoFlow,
		/// <summary>The calculation fell back to the uncoupled result.</summary>
		FellBack
	}
}
