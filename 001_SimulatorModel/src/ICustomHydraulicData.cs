/*
 * One void method, so AddData can act only through its arguments or implementer state.
 */
using System;

namespace SimulatorModel
{
    public interface ICustomHydraulicData
    {
        void AddData(Double aMudWeight, CalcLibrary.Hydraulic.IRPMData aFannReadings,
            SimulationProcess aSP, HydraulicsData aTo);
    }
}
