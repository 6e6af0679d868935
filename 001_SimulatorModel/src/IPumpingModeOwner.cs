/*
 * Read-only _PumpsOutputPerStroke and _VolumeToBePumped values for an implementing owner.
 */
using System;

namespace SimulatorModel
{
    public interface IPumpingModeOwner
    {
        Double _PumpsOutputPerStroke { get; }
        Double _VolumeToBePumped { get; }
    }
}
