/*
 * Defines a displacement step driven by state set on the object rather than by time: progress, bit
 * position, pumped volume and flow rate are returned unchanged for any requested time. Writing
 * drilling parameters copies the flow rate and sets RPM and ROP to zero. Mud data is built by
 * walking FluidsToBePumped in order and adding portions until the pumped volume is used up. The
 * operation duration is a fixed one hour, and hole cleaning updates do nothing.
 */
using CalcLibrary;
using EFCore;
using MathNet.Numerics.LinearAlgebra.Double;
using SimulatorModel.Properties;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;

namespace SimulatorModel
{
    [NotMapped]
    public class OptDisplacement : Displacement
    {
        /// <summary>
        /// Текущее проработанное растояние
        /// </summary>
        public double _Progress { get; set; }

        public double _BitPosition { get; set; }

        public double _PumpedVolume { get; set; }

        public double _FlowRate { get; set; }

        /// <summary>
        /// Объем закачанной с начала вспомогательной оперции жидкости
        /// </summary>
        public double PumpedVolume
        {
            get
            {
                return GetMeasured(_PumpedVolume, SimulatorContext.DomainIds.Volume);
            }
            set
            {
                SetMeasured(PumpedVolume, value, v => _PumpedVolume = v, SimulatorContext.DomainIds.Volume);
            }
        }

        /// <summary>
        /// Максимальная продолжительность закачки строки промывки.
        /// </summary>
        public override TimeSpan _OperationDuration
        {
            get
            {
                return TimeSpan.FromHours(1);
            }
        }

        internal override void Write(DrillingParameters aDrillingParameters)
        {
            // Only the flow rate is taken from this step; pipe rotation and penetration are set to
            // zero.
            aDrillingParameters._FlowRate = this._FlowRate;
            aDrillingParameters._RPM = 0;
            aDrillingParameters._ROP = 0;
        }

        public override double GetDrillingProgress(TimeSpan aAtTime)
        {
            // aAtTime is ignored; the value held in _Progress is returned.
            return _Progress;
        }


        public override double GetBitPosition(TimeSpan aAtTime)
        {
            // aAtTime is ignored; the value held in _BitPosition is returned.
            return _BitPosition;
        }


        /// <summary>
        /// Добавляет данные о закачке исходя из заранее определенного объема закачки
        /// </summary>
        /// <param name="aAtTime"></param>
        /// <param name="aSP"></param>
        public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
            // With _PumpedVolume 5 and fluids of 3 and 4, portions of 3 and 2 are added, and the
            // loop ends before any third fluid.
            var lLeftVolume = this._PumpedVolume;

            foreach (var item in FluidsToBePumped)
            {
                // Stops once the volume is used up, so no zero or negative portion is added; with
                // _PumpedVolume 0 nothing is added.
                if (lLeftVolume <= 0)
                    return;

                MudPortion lMud = aSP.PumpedMuds.Add(true);          
                // The last portion is cut down to the volume that remains.
                lMud._Volume = Math.Min(item._Volume, lLeftVolume);
                lMud.ReadFrom(item.Fluid, new ReadContext(item.Fluid, aSP.Project.Context));
                lMud._Name = item.Fluid.FluidType.Name;
                // Subtracts the fluid's full volume rather than the portion's, so lLeftVolume can
                // drop below zero, which ends the loop on the next pass.
                lLeftVolume -= item._Volume;
            }
        }


        public override void UpdateHoleCleaning(DepthData aData, SimulationProcess aSimulationProcess)
        {

        }
    }
}
