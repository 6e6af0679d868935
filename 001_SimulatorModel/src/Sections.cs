/*
 * Holds per-section result data for the simulation: PipeSectionData adds nothing to SectionData,
 * while AnnularSectionData stores hole-cleaning results for an annular section and derives flow
 * geometry from its Owner. Stored results live in underscore properties and are exposed through
 * GetMeasured and SetMeasured with a unit id, except CCI, which is read and set without a unit.
 * Geometry values are computed on every read by the Clark routines. They use the owner's hole
 * diameter, pipe or tool-joint outer diameter, eccentricity and cuttings bed height, so they
 * follow the owner's current values.
 */
using CalcLibrary.HoleCleaning;
using System.Data.SqlClient;
using CalcLibrary;
using System.Data.Entity;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary.PressureLoss;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.HoleCleaning.Clark;
using CalcLibrary.HoleCleaning.Clark.UnitChecking;

namespace SimulatorModel
{
    public class PipeSectionData : SectionData
    {
        public PipeSectionData()
        {
        }
    }

    public class AnnularSectionData : SectionData
    {
        [Browsable(false)]
        [NotMapped]
        public double _LMWWithCuttings
        {
            // Mud density plus the extra density that cuttings add, as reported by the owner's
            // hole-cleaning process; this needs Owner and its SimulationProcess to be set.
            get
            {
                return _LMW + Owner.SimulationProcess.HoleCleaning._ExtraMudDensitySUS;
            }
        }

        [Browsable(false)]
        public double _ECD
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "ECD")]
        public double ECD
        {
            get
            {
                return GetMeasured(() => _ECD, (ushort)(UM.MASS_VOLUME));
            }
            set
            {
                SetMeasured(ECD, value, (v) => _ECD = v, (ushort)(UM.MASS_VOLUME));
            }
        }

        [Browsable(false)]
        public double _SettlingVelocity
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "SettlingVelocity")]
        public double SettlingVelocity
        {
            get
            {
                return GetMeasured(() => _SettlingVelocity, (ushort)(UM.LINEAR_VELOCITY));
            }
            set
            {
                SetMeasured(SettlingVelocity, value, (v) => _SettlingVelocity = v, (ushort)(UM.LINEAR_VELOCITY));
            }
        }

        [Browsable(false)]
        public double _TransportEfficiency
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TransportEfficiency")]
        public double TransportEfficiency
        {
            get
            {
                return GetMeasured(() => _TransportEfficiency, (ushort)(UM.SCALAR));
            }
            set
            {
                SetMeasured(TransportEfficiency, value, (v) => _TransportEfficiency = v, (ushort)(UM.SCALAR));
            }
        }

        [Browsable(false)]
        public double _CuttingsVolume
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CuttingsVolume")]
        public double CuttingsVolume
        {
            get
            {
                return GetMeasured(() => _CuttingsVolume, (ushort)(UM.VOLUME_PER_VOLUME));
            }
            set
            {
                SetMeasured(CuttingsVolume, value, (v) => _CuttingsVolume = v, (ushort)(UM.VOLUME_PER_VOLUME));
            }
        }

        [Browsable(false)]
        public double _CCI
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CCI")]
        public double CCI
        {
            get
            {
                return _CCI;
            }
            // CCI goes through SetValue rather than SetMeasured, and the getter returns _CCI as
            // is, so the stored and shown numbers are the same.
            set
            {
                SetValue(CCI, value, (v) => _CCI = v);
            }
        }

        [Browsable(false)]
        public double _FlowArea
        {
            get
            {
                // Eccentricity is divided by 100 before the call; for example, an owner value of
                // 50 is passed as 0.5.
                return Clark.FlowArea(Owner._HoleDiameter, Owner._PipeOD, Owner._Eccentricity / 100, Owner._TotalBedHeight);
            }
        }

        [Browsable(false)]
        public double _FlowAreaWithTJ
        {
            get
            {
                // Same as _FlowArea, but with the tool-joint outer diameter in place of the pipe
                // outer diameter.
                return Clark.FlowArea(Owner._HoleDiameter, Owner._TJOD, Owner._Eccentricity / 100, Owner._TotalBedHeight);
            }
        }

        [Browsable(false)]
        public double _HydraulicDiameter
        {
            get
            {
                return Clark.HydraulicDiameter(Owner._HoleDiameter, Owner._PipeOD, Owner._Eccentricity / 100, Owner._TotalBedHeight);
            }
        }

        [Browsable(false)]
        public double _HydraulicDiameterWithTJ
        {
            get
            {
                // Unlike _HydraulicDiameter, this passes a fixed eccentricity of 1 instead of the
                // owner's value.
                return Clark.HydraulicDiameter(Owner._HoleDiameter, Owner._TJOD, 1, Owner._TotalBedHeight);
            }
        }

        [Browsable(false)]
        public double _MinFlowRate
        {
            get;
            set;
        }

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "MinFlowRate")]
        [DescriptionRes(typeof(SimulatorModel.Properties.Resources), "MinFlowRateDesc")]
        public double MinFlowRate
        {
            // Read-only in measured units, so it changes only through _MinFlowRate. It uses the
            // GetMeasured overload that takes the value itself rather than a lambda.
            get
            {
                return GetMeasured(_MinFlowRate, (ushort)(UM.VOLUME_PER_TIME));
            }
        }
    }
}
