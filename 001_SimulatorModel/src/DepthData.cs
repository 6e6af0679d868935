/*
 * Holds one depth station of a simulated well: stored geometry, survey angles, volumes,
 * cuttings-bed heights and pore/fracture densities, plus a pipe section and an annulus section
 * that carry the flow results. Each stored value sits in an underscore-prefixed mapped property;
 * the matching unprefixed property is NotMapped and goes through GetMeasured/SetMeasured with a
 * numeric code. Through IItem the record exposes the pressure, density and temperature of
 * whichever section the static _PVTMode selects, so fluid-property code can read and write it
 * without knowing the section. The static helpers walk a list of these records in increasing MD
 * order to accumulate hydraulics over a depth range or to interpolate ESD at a depth.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic.MudLoss;
using CalcLibrary.PVT;
using CalcLibrary.WellDesign;
using CalcLibrary.WellSurvey;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using Converter = CalcLibrary.Converter;

namespace SimulatorModel
{
    public class DepthData : CustomEFObject, IItem, ISurvey
    {
        /// <summary>
        /// Picks which section the IItem members read and write; see _PVTMode.
        /// </summary>
        public enum Location
        {
            InsidePipe, InsideAnnulas
        }

        /// <summary>
        /// Each section gets this record as its Owner, and the EFOwnership wrapper ties this record
        /// to its SimulationProcess through ownerProperty and the owner's DataByDepth collection.
        /// </summary>
        public DepthData()
        {
            InsidePipe = new PipeSectionData() { Owner = this };
            InsideAnnulas = new AnnularSectionData() { Owner = this };
            _SimulationProcess = new EFOwnership<SimulationProcess, DepthData>(this, ownerProperty, t => t.DataByDepth);
        }

        #region Measured

        [Browsable(false)]
        public double _MD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "MD")]
        public double MD
        {
            get { return GetMeasured(() => _MD, 1000); }
            set { SetMeasured(MD, value, v => _MD = v, 1000); }
        }

        [Browsable(false)]
        public double _TVD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TVD")]
        public double TVD
        {
            get { return GetMeasured(() => _TVD, 1000); }
            set { SetMeasured(TVD, value, v => _TVD = v, 1000); }
        }

        [Browsable(false)]
        public double _HoleDiameter { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "HoleDiameter")]
        public double HoleDiameter
        {
            get { return GetMeasured(() => _HoleDiameter, 7000); }
            set { SetMeasured(HoleDiameter, value, v => _HoleDiameter = v, 7000); }
        }

        [Browsable(false)]
        public double _PipeOD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PipeOD")]
        public double PipeOD
        {
            get { return GetMeasured(() => _PipeOD, 2000); }
            set { SetMeasured(PipeOD, value, v => _PipeOD = v, 2000); }
        }

        [Browsable(false)]
        public double _PipeID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PipeID")]
        public double PipeID
        {
            get { return GetMeasured(() => _PipeID, 2000); }
            set { SetMeasured(PipeID, value, v => _PipeID = v, 2000); }
        }

        [Browsable(false)]
        public double _TJOD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ToolJointOD")]
        public double TJOD => GetMeasured(() => _TJOD, 2000);

        [Browsable(false)]
        public double _TJID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ToolJointID")]
        public double TJID => GetMeasured(() => _TJID, 2000);

        [Browsable(false)]
        public double _TJLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ToolJointLength")]
        public double TJLength
        {
            get { return GetMeasured(() => _TJLength, 1000); }
            set { SetMeasured(TJLength, value, v => _TJLength = v, 1000); }
        }

        [Browsable(false)]
        public double _VolumeInside { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Volume")]
        public double VolumeInside
        {
            get { return GetMeasured(() => _VolumeInside, 34000); }
            set { SetMeasured(VolumeInside, value, v => _VolumeInside = v, 34000); }
        }

        [Browsable(false)]
        public double _VolumeInsideCum { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "CumulativeVolume")]
        public double VolumeInsideCum
        {
            get { return GetMeasured(() => _VolumeInsideCum, 5000); }
            set { SetMeasured(VolumeInsideCum, value, v => _VolumeInsideCum = v, 5000); }
        }

        [Browsable(false)]
        public double _VolumeAnn { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Volume")]
        public double VolumeAnn
        {
            get { return GetMeasured(() => _VolumeAnn, 34000); }
            set { SetMeasured(VolumeAnn, value, v => _VolumeAnn = v, 34000); }
        }

        [Browsable(false)]
        public double _VolumeAnnCum { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "CumulativeVolume")]
        public double VolumeAnnCum
        {
            get { return GetMeasured(() => _VolumeAnnCum, 5000); }
            set { SetMeasured(VolumeAnnCum, value, v => _VolumeAnnCum = v, 5000); }
        }

        [NotMapped]
        [Browsable(false)]
        public double _VolumeTotal => (InsidePipe?._VolChangeCum ?? 0d) + (InsideAnnulas?._VolChangeCum ?? 0d);
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TotalVolume")]
        public double VolumeTotal => GetMeasured(() => _VolumeTotal, 34000);

        [Browsable(false)]
        public double _Inclination { get; set; }
        [DisplayNameRes(typeof(Resources), "Angle")]
        [NotMapped]
        public double Inclination
        {
            get { return GetMeasured(() => _Inclination, 13000); }
            set { SetMeasured(Inclination, value, v => _Inclination = v, 13000); }
        }

        [Browsable(false)]
        public double _Azimuth { get; set; }
        [DisplayNameRes(typeof(Resources), "Azimuth")]
        [NotMapped]
        public double Azimuth
        {
            get { return GetMeasured(() => _Azimuth, 13000); }
            set { SetMeasured(Azimuth, value, v => _Azimuth = v, 13000); }
        }

        [Browsable(false)]
        public double _Eccentricity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Eccentricity")]
        public double Eccentricity
        {
            get { return GetMeasured(() => _Eccentricity, 25000); }
            set { SetMeasured(Eccentricity, value, v => _Eccentricity = v, 25000); }
        }

        [Browsable(false)]
        public double _StaticBedHeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "StaticBedHeight")]
        public double StaticBedHeight
        {
            get { return GetMeasured(() => _StaticBedHeight, 7000); }
            set { SetMeasured(StaticBedHeight, value, v => _StaticBedHeight = v, 7000); }
        }

        [Browsable(false)]
        public double _RollingBedHeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RollingBedHeight")]
        public double RollingBedHeight
        {
            get { return GetMeasured(() => _RollingBedHeight, 7000); }
            set { SetMeasured(RollingBedHeight, value, v => _RollingBedHeight = v, 7000); }
        }

        /// <summary>
        /// Derived from the two stored bed heights, so it has no column and cannot be set.
        /// </summary>
        [Browsable(false)]
        public double _TotalBedHeight => _StaticBedHeight + _RollingBedHeight;
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TotalBedHeight")]
        public double TotalBedHeight => GetMeasured(() => _TotalBedHeight, 7000);

        [Browsable(false)]
        public WCDetailType _HoleType { get; set; }

        [Browsable(false)]
        public double _PoreEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PoreEqDensity")]
        public double PoreEqDensity => GetMeasured(() => _PoreEqDensity, 12000);

        [Browsable(false)]
        public double _FractureEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FractureEqDensity")]
        public double FractureEqDensity => GetMeasured(_FractureEqDensity, 12000);

        [Browsable(false)]
        public double _OWMin => _PoreEqDensity + SimulationProcess._ECDSafetyMargin;
        [DisplayNameRes(typeof(Resources), "OWMin")]
        public double OWMin => GetMeasured(_OWMin, 12000);

        [Browsable(false)]
        public double _OWMax => _FractureEqDensity - SimulationProcess._ECDSafetyMargin;
        [DisplayNameRes(typeof(Resources), "OWMax")]
        public double OWMax => GetMeasured(_OWMax, 12000);

        [DisplayNameRes(typeof(Resources), "InsidePipe")]
        public PipeSectionData InsidePipe { get; private set; }
        [DisplayNameRes(typeof(Resources), "InsideAnnulus")]
        public AnnularSectionData InsideAnnulas { get; private set; }

        #endregion Measured

        #region SimulationProcess

        private static Expression<Func<DepthData, SimulationProcess>> ownerProperty = t => t.SimulationProcess;
        [Browsable(false)]
        public EFOwnership<SimulationProcess, DepthData> _SimulationProcess { get; private set; }
        [Browsable(false)]
        public System.Int64? SimulationProcessId
        {
            get { return _SimulationProcess.OwnerId; }
            set { _SimulationProcess.OwnerId = value; }
        }
        [Required]
        public SimulationProcess SimulationProcess
        {
            get { return _SimulationProcess.Owner; }
            set { _SimulationProcess.Owner = value; }
        }

        #endregion SimulationProcess

        #region IItem

        /// <summary>
        /// IItem reports vertical depth, while ISurvey below reports measured depth.
        /// </summary>
        double IItem.Depth => _TVD;
        double IItem.Temperature
        {
            get
            {
                // Temperature has no setter; the section is chosen by the static _PVTMode.
                return _PVTMode == Location.InsidePipe ? InsidePipe._Temperature : InsideAnnulas._Temperature;
            }
        }
        /// <summary>
        /// Only the annulus carries cuttings, so in pipe mode this is always 0.
        /// </summary>
        double IItem.CuttingsVol => _PVTMode == Location.InsideAnnulas ? InsideAnnulas._CuttingsVolume : 0;
        double IItem.Pressure
        {
            get
            {
                // Sections store pressure in kPa; IItem works in bar, so the getter converts kPa
                // to bar.
                return Converter.Pressure.kPa_To_Bar(_PVTMode == Location.InsidePipe ? InsidePipe._Pressure : InsideAnnulas._Pressure);
            }
            set
            {
                // Converts the incoming bar value back to kPa before storing it in the selected
                // section.
                value = Converter.Pressure.Bar_To_kPa(value);
                if (_PVTMode == Location.InsidePipe)
                    InsidePipe._Pressure = value;
                else
                    InsideAnnulas._Pressure = value;
            }
        }
        double IItem.Density
        {
            get
            {
                return _PVTMode == Location.InsidePipe ? InsidePipe._LMW : InsideAnnulas._LMW;
            }
            set
            {
                if (_PVTMode == Location.InsidePipe)
                    InsidePipe._LMW = value;
                else
                    InsideAnnulas._LMW = value;
            }
        }
        double IItem.ESD
        {
            get
            {
                return _PVTMode == Location.InsidePipe ? InsidePipe._ESD : InsideAnnulas._ESD;
            }
            set
            {
                if (_PVTMode == Location.InsidePipe)
                    InsidePipe._ESD = value;
                else
                    InsideAnnulas._ESD = value;
            }
        }

        #endregion IItem

        #region ISurvey

        double ISurvey.Depth => _MD;
        /// <summary>
        /// Survey angle and azimuth read and write the stored fields directly, with no GetMeasured
        /// conversion.
        /// </summary>
        double ISurvey.Angle
        {
            get { return _Inclination; }
            set { _Inclination = value; }
        }
        double ISurvey.Azimuth
        {
            get { return _Azimuth; }
            set { _Azimuth = value; }
        }

        #endregion ISurvey

        #region Property

        /// <summary>
        /// Static, so the choice applies to every DepthData at once; callers set it before handing
        /// records to IItem-based calculations.
        /// </summary>
        public static Location _PVTMode { get; set; }
        [Browsable(false)]
        public Byte _BitPosition { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "OutletTemperature")]
        public Boolean BitPosition => _BitPosition > 0;

        #endregion Property

        /// <summary>
        /// Accumulates into aTarget, which is not reset, the hydraulics of one section type over
        /// [aFromDepth, aToDepth]. aList must be sorted by increasing MD, and aDataSource picks the
        /// pipe or annulus section of each record.
        /// </summary>
        public static void FillHydrauilic(List<DepthData> aList, double aFromDepth, double aToDepth,
            Func<DepthData, SectionData> aDataSource, HydraulicsData aTarget)
        {
            // Each step covers the interval from node i-1 to node i and uses the deeper node's
            // values for it.
            for (int i = 1; i < aList.Count; i++)
            {
                if (aList[i]._MD <= aFromDepth)
                    continue;

                // Clips the interval to the requested range. Nodes at MD 0, 100, 200, 300 with
                // range 50 to 250 give intervals of 50, 100 and 50, adding up to 200.
                var fromDepth = Math.Max(aList[i - 1]._MD, aFromDepth);
                var xDepthInterval = Math.Min(aList[i]._MD, aToDepth) - fromDepth;
                // Pressure loss is the gradient times the clipped length, summed.
                aTarget._PressureLoss += xDepthInterval * aDataSource(aList[i])._PLGradient;
                // 0 means not yet set, so the first interval's value is taken as it is; after that
                // the smallest value over the range is kept.
                if (aTarget._CriticalFlowRate == 0)
                    aTarget._CriticalFlowRate = aDataSource(aList[i])._CriticalFlowRate;
                else
                    aTarget._CriticalFlowRate = Math.Min(aTarget._CriticalFlowRate, aDataSource(aList[i])._CriticalFlowRate);
                if (aTarget._CriticalVelocity == 0)
                    aTarget._CriticalVelocity = aDataSource(aList[i])._CriticalVelocity;
                else
                    aTarget._CriticalVelocity = Math.Min(aTarget._CriticalVelocity, aDataSource(aList[i])._CriticalVelocity);
                // The largest mud velocity in the range is kept.
                aTarget._MudVelocity = Math.Max(aTarget._MudVelocity, aDataSource(aList[i])._MudVelocity);
                // If intervals disagree on flow type, the result is marked as mixed
                // Laminar_Turbulent.
                if (aTarget._FlowType == CalcLibrary.Hydraulic.FlowType.Undefined)
                    aTarget._FlowType = aDataSource(aList[i])._FlowType;
                else if (aTarget._FlowType != aDataSource(aList[i])._FlowType)
                    aTarget._FlowType = CalcLibrary.Hydraulic.FlowType.Laminar_Turbulent;

                // Stops once the node reaching aToDepth has been counted; if the range begins at
                // or past the last node, the loop adds nothing.
                if (aList[i]._MD >= aToDepth)
                    break;
            }
        }

        /// <summary>
        /// Returns the ESD of the chosen section at aMD by linear interpolation between the two
        /// nodes that bracket it. aList must be sorted by increasing MD.
        /// </summary>
        public static double GetESDAtDepth(List<DepthData> aList, double aMD, Func<DepthData, SectionData> aDataSource)
        {
            // Falls back to the last node's ESD, or 0 for an empty list.
            var xRet = aList.LastOrDefault() == null ? 0 : aDataSource(aList.LastOrDefault())._ESD;
            // Every index up to Count-1 is tested, so only depths past the last node's MD
            // return the last node's ESD unchanged.
            for (int x = 1; x < aList.Count; x++)
                if (aList[x]._MD >= aMD)
                {
                    var xdataA = aDataSource(aList[x - 1])._ESD;
                    var xdataB = aDataSource(aList[x])._ESD;

                    // E.g. MD 100 with ESD 1.20 and MD 200 with ESD 1.30, at aMD 150, give 1.25.
                    xRet = CalcLibrary.Interpolation.Calculator.Linear(aList[x - 1]._MD, xdataA, aList[x]._MD, xdataB, aMD);
                    break;
                }
            return xRet;
        }

        [NotMapped]
        public double HoleCleaningKPI
        {
            get
            {
                // Radial gap between the hole and the larger of tool joint OD and pipe OD.
                var xOD = _HoleDiameter - Math.Max(_TJOD, _PipeOD);
                // Fraction of the gap left clear of cuttings bed, floored at 0; a zero gap gives 0
                // to avoid dividing by zero.
                var xHH = xOD == 0 ? 0 : (Math.Max(xOD - _TotalBedHeight, 0)) / xOD;
                var xCT = 5d;
                // Product of the two clear fractions as a percentage, rounded to 2 places. Hole
                // 8.5, OD 5, bed 0.7 gives (3.5-0.7)/3.5 = 0.8; cuttings 1 gives (5-1)/5 = 0.8;
                // 0.8*0.8*100 = 64. A cuttings volume of 5 or more gives 0.
                return Math.Round(Math.Max(5 - InsideAnnulas._CuttingsVolume, 0) / xCT * xHH * 100, 2);
            }
        }
        /// <summary>
        /// These three flags are 1 or 0 and recompute the KPI on each read. Their ranges split at
        /// 33 and 66, with both bounds in Middle, so exactly one flag is 1 for any finite KPI.
        /// </summary>
        [NotMapped]
        public Byte HoleCleaningKPI_Good => Convert.ToByte(HoleCleaningKPI > 66);

        [NotMapped]
        public Byte HoleCleaningKPI_Worse => Convert.ToByte(HoleCleaningKPI < 33);

        [NotMapped]
        public Byte HoleCleaningKPI_Middle => Convert.ToByte(HoleCleaningKPI >= 33 && HoleCleaningKPI <= 66);
    }
}
