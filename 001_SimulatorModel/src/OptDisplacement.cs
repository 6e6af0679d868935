/*
 * Models a displacement whose state is stored directly and is not mapped. Progress, bit position,
 * flow rate and pumped volume are fields returned whatever time is asked for. Only the flow rate
 * is written into drilling parameters, and RPM and ROP are forced to zero. The duration is always
 * one hour, and hole cleaning is left unchanged.
 */
using CalcLibrary;
using EFCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [NotMapped]
    public class OptDisplacement : Displacement
    {
        internal override void Write(DrillingParameters aDrillingParameters)
        {
            aDrillingParameters._FlowRate = _FlowRate;
            aDrillingParameters._RPM = 0;
            aDrillingParameters._ROP = 0;
        }
        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            return _Progress;
        }
        public override double GetBitPosition(TimeSpan aAtTime)
        {
            return _BitPosition;
        }
        public double _Progress { get; set; }
        public double _BitPosition { get; set; }

        public double _PumpedVolume { get; set; }
        public double _FlowRate { get; set; }
        public double PumpedVolume
        {
            get { return GetMeasured(_PumpedVolume, (long)OilUnitsManager.Parameter.Volume); }
            set { SetMeasured(PumpedVolume, value, v => _PumpedVolume = v, (long)OilUnitsManager.Parameter.Volume); }
        }
        public override TimeSpan _OperationDuration
        {
            get { return TimeSpan.FromHours(1.0); }
        }
        public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
            // Walks the fluids in order and adds a saved mud portion for each until the stored
            // pumped volume runs out. For example, fluids of 10 and 20 with 25 pumped give
            // portions of 10 and 15: the running total falls to 15, then to -5, and the loop stops
            // before a third fluid.
            double lPumpedVolume = _PumpedVolume;
            foreach (DisplacementFluid lFluid in FluidsToBePumped)
            {
                if (lPumpedVolume <= 0)
                    break;
                MudPortion lPortion = aSP.PumpedMuds.Add(saveChanges: true);
                lPortion._Volume = Math.Min(lFluid._Volume, lPumpedVolume);
                lPortion.ReadFrom(lFluid.Fluid, new ReadContext(lFluid.Fluid, aSP.Project.Context));
                lPortion._Name = lFluid.Fluid.FluidType.Name;
                lPumpedVolume -= lFluid._Volume;
            }
        }
        public override void UpdateHoleCleaning(DepthData aData, SimulationProcess aSimulationProcess)
        {
        }
    }
}
