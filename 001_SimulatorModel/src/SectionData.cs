/*
 * Holds the hydraulic state of one well section for the simulator. Each quantity is stored raw in
 * an underscored field hidden from browsing, and a matching display property converts it through
 * GetMeasured with a SimulatorContext domain id. HasFluidColumn decides whether the nullable fluid
 * properties show a value or null. PV, YP and LSYP are recomputed on every read from the six Fann
 * readings that ReadFannReadings copies in. AnnularSectionData adds hole-cleaning quantities whose
 * geometry comes from the owning DepthData.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using CalcLibrary.HoleCleaning.Clark;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.WellSurvey;

namespace SimulatorModel
{
    /// <summary>
    /// The section data, can be pipe or well.
    /// </summary>
    [ComplexType]
    public class SectionData : HydraulicsData, IRPMData
    {
        /// <summary>
        /// The depth record this section belongs to. It supplies the simulation process, bit
        /// position and annulus geometry. Some getters check it for null first, but MudInside,
        /// _LMWWithCuttings and the annular geometry getters read it directly.
        /// </summary>
        public DepthData Owner;

        /// <summary>
        /// These explicit IRPMData members read and write the same backing fields as the public
        /// R600…R3. Code holding the interface can therefore set readings, while the public
        /// properties stay read-only.
        /// </summary>
        double IRPMData.R600 { get => _R600; set => _R600 = value; }
        double IRPMData.R300 { get => _R300; set => _R300 = value; }
        double IRPMData.R200 { get => _R200; set => _R200 = value; }
        double IRPMData.R100 { get => _R100; set => _R100 = value; }
        double IRPMData.R6 { get => _R6; set => _R6 = value; }
        double IRPMData.R3 { get => _R3; set => _R3 = value; }

        /// <summary>
        /// On first read this caches the first pumped mud of the owner's process in mudInside and
        /// returns it after that. Internal code can assign mudInside to replace it. The first read
        /// needs Owner, its process and at least one pumped mud.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudInside")]
        public MudPortion MudInside { get => mudInside ?? (mudInside = Owner.SimulationProcess.PumpedMuds[0]); }
        internal MudPortion mudInside;

        [Browsable(false)]
        public double _Temperature { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Temperature")]
        public double Temperature { get => GetMeasured(() => _Temperature, SimulatorContext.DomainIds.Temperature); }
        /// <summary>
        /// Non-pipe sections always have a fluid column, and so does a pipe section without an
        /// Owner. A pipe section with an Owner has one only when CirculatingPressure.PipeExists is
        /// true at the owner's bit position. Otherwise Pressure, DynamicPressure, LMW, ESD and
        /// Compression return null.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public bool HasFluidColumn { get => !(this is PipeSectionData) || Owner == null || CirculatingPressure.PipeExists(Owner._BitPosition); }

        [Browsable(false)]
        public double _Pressure { get; set; }
        /// <summary>
        /// The raw _Pressure goes through GaugePressure.ToGauge first, and is then converted to the
        /// display unit.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Pressure")]
        public double? Pressure { get => HasFluidColumn ? (double?)GetMeasured(() => GaugePressure.ToGauge(_Pressure), SimulatorContext.DomainIds.Pressure) : null; }
        /// <summary>
        /// With no Owner or no process this falls back to the static _Pressure. Otherwise it asks
        /// the process for this section's dynamic value.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public double _DynamicPressure { get {
                var vOwner = Owner?.SimulationProcess;
                if (vOwner == null)
                    return _Pressure;
                return vOwner.GetDynamicPressure(this);
            }
        }
        /// <summary>
        /// Returns null when there is no fluid column, or when a process exists and reports no
        /// dynamic pressure for this section. Without a process it shows the static pressure,
        /// converted to gauge.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DynamicPressure")]
        public double? DynamicPressure { get {
                var vOwner = Owner?.SimulationProcess;
                return (!HasFluidColumn || vOwner != null && !vOwner.HasDynamicPressure(this)) ? null : (double?)GetMeasured(() => GaugePressure.ToGauge(_DynamicPressure), SimulatorContext.DomainIds.Pressure);
            }
        }

        [Browsable(false)]
        public double _LMW { get; set; }
        /// <summary>
        /// A null assignment is ignored. Otherwise the current displayed value is passed as the old
        /// value, and SetMeasured converts the new value back into _LMW. ESD below follows the same
        /// pattern.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "LocalMudWeight")]
        public double? LMW { get => HasFluidColumn ? (double?)GetMeasured(() => _LMW, SimulatorContext.DomainIds.Density) : null; set { if (value != null) SetMeasured(GetMeasured(() => _LMW, SimulatorContext.DomainIds.Density), value.Value, v => _LMW = v, SimulatorContext.DomainIds.Density); }}
        [Browsable(false)]
        public double _ESD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ESD")]
        public double? ESD { get => HasFluidColumn ? (double?)GetMeasured(() => _ESD, SimulatorContext.DomainIds.Density) : null; set { if (value != null) SetMeasured(GetMeasured(() => _ESD, SimulatorContext.DomainIds.Density), value.Value, v => _ESD = v, SimulatorContext.DomainIds.Density); }}

        [Browsable(false)]
        public double _OverbalancePressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OverbalancePressure")]
        public double OverbalancePressure { get => GetMeasured(() => _OverbalancePressure, SimulatorContext.DomainIds.Pressure); }

        [Browsable(false)]
        public double _R600 { get; set; }
        [NotMapped]
        public double R600 { get => _R600; }
        [Browsable(false)]
        public double _R300 { get; set; }
        [NotMapped]
        public double R300 { get => _R300; }
        [Browsable(false)]
        public double _R200 { get; set; }
        [NotMapped]
        public double R200 { get => _R200; }
        [Browsable(false)]
        public double _R100 { get; set; }
        [NotMapped]
        public double R100 { get => _R100; }
        [Browsable(false)]
        public double _R6 { get; set; }
        [NotMapped]
        public double R6 { get => _R6; }
        [Browsable(false)]
        public double _R3 { get; set; }
        [NotMapped]
        public double R3 { get => _R3; }

        /// <summary>
        /// The rheology calculator gets this object as IRPMData and derives PV from the stored dial
        /// readings on each read. _YP below is computed the same way.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public double _PV { get => CalcLibrary.Hydraulic.Calculator.Rheology.GetPV(this); }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PlasticViscosity")]
        public double PV { get => GetMeasured(() => _PV, SimulatorContext.DomainIds.PlasticViscosity); }
        [Browsable(false)]
        [NotMapped]
        public double _YP { get => CalcLibrary.Hydraulic.Calculator.Rheology.GetYP(this); }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "YeildPoint")]
        public double YP { get => GetMeasured(() => _YP, SimulatorContext.DomainIds.YieldPoint); }
        /// <summary>
        /// The low-shear value is 2·R3 − R6, converted with Converter.Pressure.lbp100f2_To_kPa. For
        /// example, R3 = 6 and R6 = 8 gives 4 before conversion. The result goes negative whenever
        /// R6 exceeds twice R3.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public double _LSYP { get => CalcLibrary.Converter.Pressure.lbp100f2_To_kPa(2 * _R3 - _R6); }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "LowShearYieldPoint")]
        public double LSYP { get => GetMeasured(() => _LSYP, SimulatorContext.DomainIds.YieldPoint); }

        [Browsable(false)]
        public double _Compression { get; set; }
        /// <summary>
        /// The stored fraction is shown as a percentage rounded to four decimals, with no
        /// unit-system conversion. For example, 0.012345678 is shown as 1.2346.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudCompression")]
        public double? Compression { get => HasFluidColumn ? (double?)Math.Round(_Compression * 100, 4) : null; }

        [Browsable(false)]
        public double _VolChange { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "VolumeChange")]
        public double VolChange { get => GetMeasured(() => _VolChange, SimulatorContext.DomainIds.VolumeChange); }
        [Browsable(false)]
        public double _VolChangeCum { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CumulativeChange")]
        public double VolChangeCum { get => GetMeasured(() => _VolChangeCum, SimulatorContext.DomainIds.VolumeChange); }

        /// <summary>
        /// Copies the six viscometer readings from the fluid properties. PV, YP and LSYP follow
        /// automatically, since they are derived on read.
        /// </summary>
        public void ReadFannReadings(FluidProperties aDataSource)
        {
            _R600 = aDataSource._rpm600;
            _R300 = aDataSource._rpm300;
            _R200 = aDataSource._rpm200;
            _R100 = aDataSource._rpm100;
            _R6 = aDataSource._rpm6;
            _R3 = aDataSource._rpm3;
        }

        /// <summary>
        /// Runs the base reset and then clears _OverbalancePressure. Every other field is left to
        /// the base class.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            _OverbalancePressure = 0;
        }
    }

    /// <summary>
    /// The section data within a pipe.
    /// </summary>
    public class PipeSectionData : SectionData
    {
    }

    /// <summary>
    /// The section data with an annular section.
    /// </summary>
    public class AnnularSectionData : SectionData
    {
        /// <summary>
        /// Adds the extra density from suspended cuttings, taken from the process's hole-cleaning
        /// model, to the local mud weight. Both values stay raw and unconverted.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public double _LMWWithCuttings { get => _LMW + Owner.SimulationProcess.HoleCleaning._ExtraMudDensitySUS; }

        [Browsable(false)]
        public double _ECD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ECD")]
        public double ECD { get => GetMeasured(() => _ECD, SimulatorContext.DomainIds.Density); set => SetMeasured(ECD, value, v => _ECD = v, SimulatorContext.DomainIds.Density); }

        [Browsable(false)]
        public double _SettlingVelocity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SettlingVelocity")]
        public double SettlingVelocity { get => GetMeasured(() => _SettlingVelocity, SimulatorContext.DomainIds.Velocity); set => SetMeasured(SettlingVelocity, value, v => _SettlingVelocity = v, SimulatorContext.DomainIds.Velocity); }

        [Browsable(false)]
        public double _TransportEfficiency { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TransportEfficiency")]
        public double TransportEfficiency { get => GetMeasured(() => _TransportEfficiency, SimulatorContext.DomainIds.PercentageRatio); set => SetMeasured(TransportEfficiency, value, v => _TransportEfficiency = v, SimulatorContext.DomainIds.PercentageRatio); }

        [Browsable(false)]
        public double _CuttingsVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsVolume")]
        public double CuttingsVolume { get => GetMeasured(() => _CuttingsVolume, SimulatorContext.DomainIds.SolidsConcentration); set => SetMeasured(CuttingsVolume, value, v => _CuttingsVolume = v, SimulatorContext.DomainIds.SolidsConcentration); }

        [Browsable(false)]
        public double _CCI { get; set; }
        /// <summary>
        /// Unlike its neighbours, CCI is stored and shown as is, through SetValue, with no unit
        /// conversion.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CCI")]
        public double CCI { get => _CCI; set => SetValue(CCI, value, v => _CCI = v); }

        /// <summary>
        /// The owner's eccentricity is stored as a percentage and divided by 100 to give Clark a
        /// fraction, so 50 becomes 0.5. Bed height is passed so that settled cuttings reduce the
        /// open area. The WithTJ variants swap pipe OD for tool-joint OD.
        /// </summary>
        [Browsable(false)]
        public double _FlowArea { get => Clark.FlowArea(Owner._HoleDiameter, Owner._PipeOD, Owner._Eccentricity / 100, Owner._TotalBedHeight); }
        [Browsable(false)]
        public double _FlowAreaWithTJ { get => Clark.FlowArea(Owner._HoleDiameter, Owner._TJOD, Owner._Eccentricity / 100, Owner._TotalBedHeight); }
        [Browsable(false)]
        public double _HydraulicDiameter { get => Clark.HydraulicDiameter(Owner._HoleDiameter, Owner._PipeOD, Owner._Eccentricity / 100, Owner._TotalBedHeight); }
        [Browsable(false)]
        public double _HydraulicDiameterWithTJ { get => Clark.HydraulicDiameter(Owner._HoleDiameter, Owner._TJOD, 1, Owner._TotalBedHeight); }


        [Browsable(false)]
        public double _MinFlowRate { get; set; }
        /// <summary>
        /// Read-only for display. It uses the GetMeasured overload that takes the raw value
        /// directly, so it changes only when _MinFlowRate is assigned.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "MinFlowRate")]
        [DescriptionRes(typeof(Properties.Resources), "MinFlowRateDesc")]
        public double MinFlowRate { get => GetMeasured(_MinFlowRate, SimulatorContext.DomainIds.FlowRate); }
    }
}
