/*
 * Combinable option bits; for example ToolJoint | Eccentricity is 5, and None is 0.
 */
using System;

namespace SimulatorModel
{
    [Flags]
    public enum HydraulicCalculationOptions
    {
        None = 0,
        ToolJoint = 1,
        RPM = 2,
        Eccentricity = 4,
        Cuttings = 8
    }
}
