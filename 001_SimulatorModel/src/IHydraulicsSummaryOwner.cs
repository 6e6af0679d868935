/*
 * Five read-only Double inputs an owner supplies, from _TFA to _DHEPressureLosses.
 */
using System;

namespace SimulatorModel
{
    public interface IHydraulicsSummaryOwner
    {
        Double _TFA { get; }
        Double _FlowRate { get; }
        Double _MudWeight { get; }
        Double _HoleSize { get; }
        Double _DHEPressureLosses { get; }
    }
}
