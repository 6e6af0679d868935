/*
 * Read-only _AirGap and _Top; a class's single _Top can serve several interfaces.
 */
using System;

namespace SimulatorModel
{
    public interface IPressureGradientOwner
    {
        Double _AirGap { get; }
        Double _Top { get; }
    }
}
