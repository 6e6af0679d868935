namespace SimulatorModel
{
    /// <summary>
    /// Where the joint length and joints per stand of a drill string section come from.
    /// </summary>
    public enum DrillStringConnectionParameterSource
    {
        /// <summary>No usable data; connections can't be calculated.</summary>
        Unavailable,
        /// <summary>Values are given explicitly on the section.</summary>
        Explicit,
        /// <summary>Values are derived from legacy data.</summary>
        LegacyDerived
    }

    /// <summary>
    /// How the connection count of a drill string report was obtained.
    /// </summary>
    public enum DrillStringConnectionCalculationMode
    {
        /// <summary>At least one section has no usable data.</summary>
        Unavailable,
        /// <summary>All sections have explicit values.</summary>
        Explicit,
        /// <summary>All sections use values derived from legacy data.</summary>
        LegacyDerived,
        /// <summary>Explicit and legacy-derived sections are mixed.</summary>
        Mixed
    }
}
