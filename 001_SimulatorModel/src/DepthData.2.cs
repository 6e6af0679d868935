/*
 * Holds one depth station of a well simulation. Each value is kept twice: a persisted underscore
 * property with the raw number, and a NotMapped wrapper that goes through GetMeasured/SetMeasured
 * with a SimulatorContext domain id. Each row owns a pipe section and an annulus section and
 * belongs to a SimulationProcess through EFOwnership. The IItem members let PVT code read and
 * write one section chosen by the static _PVTMode, so that mode must be set before a list of rows
 * is handed over. ISurvey exposes MD and angles to survey code. The static FillHydrauilic and
 * GetESDAtDepth walk a row list that they expect in ascending _MD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary.Hydraulic;
using CalcLibrary.PVT;
using CalcLibrary.WellDesign;
using CalcLibrary.WellSurvey;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class DepthData : CustomEFObject, IItem, ISurvey
	{
		#region Input

		/// <summary>
		/// Both sections get Owner = this, because SectionData.MudInside reaches the mud list
		/// through Owner.SimulationProcess. The static ownerProperty is already set when this runs,
		/// so EFOwnership gets the owner navigation together with the inverse collection
		/// DataByDepth.
		/// </summary>
		public DepthData( )
		{
			InsidePipe = new PipeSectionData() { Owner = this };
			InsideAnnulas = new AnnularSectionData() { Owner = this };
			_SimulationProcess = new EFOwnership<SimulationProcess, DepthData>(this, ownerProperty, t => t.DataByDepth);
		}

		#region MD

		/// <summary>
		/// The underscore property is the mapped storage and is hidden from property grids. The
		/// NotMapped wrapper below it is the one shown, under a resource display name.
		/// </summary>
		[Browsable( false )]
		public double _MD { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "MD" )]
		public double MD
		{
			get { return GetMeasured(() => _MD, SimulatorContext.DomainIds.DepthAndLength); }
			// SetMeasured gets the current wrapped value, the new value and a lambda that writes
			// the raw field, so only the raw _MD is ever stored.
			set { SetMeasured(MD, value, v => { _MD = v; }, SimulatorContext.DomainIds.DepthAndLength); }
		}

		#endregion

		#region TVD

		[Browsable( false )]
		public double _TVD { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "TVD" )]
		public double TVD
		{
			get { return GetMeasured(() => _TVD, SimulatorContext.DomainIds.DepthAndLength); }
			set { SetMeasured(TVD, value, v => { _TVD = v; }, SimulatorContext.DomainIds.DepthAndLength); }
		}

		#endregion

		#region HoleDiameter

		[Browsable( false )]
		public double _HoleDiameter { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "HoleDiameter" )]
		public double HoleDiameter
		{
			get { return GetMeasured(() => _HoleDiameter, SimulatorContext.DomainIds.HoleSize); }
			set { SetMeasured(HoleDiameter, value, v => { _HoleDiameter = v; }, SimulatorContext.DomainIds.HoleSize); }
		}

		#endregion

		#region PipeOD

		[Browsable( false )]
		public double _PipeOD { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "PipeOD" )]
		public double PipeOD
		{
			get { return GetMeasured(() => _PipeOD, SimulatorContext.DomainIds.PipeSize); }
			set { SetMeasured(PipeOD, value, v => { _PipeOD = v; }, SimulatorContext.DomainIds.PipeSize); }
		}

		#endregion

		#region PipeID

		[Browsable( false )]
		public double _PipeID { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "PipeID" )]
		public double PipeID
		{
			get { return GetMeasured(() => _PipeID, SimulatorContext.DomainIds.PipeSize); }
			set { SetMeasured(PipeID, value, v => { _PipeID = v; }, SimulatorContext.DomainIds.PipeSize); }
		}

		#endregion

		#region TJOD

		[Browsable( false )]
		public double _TJOD { get; set; }
		/// <summary>
		/// Read-only wrapper; the tool joint size can only be changed through _TJOD.
		/// </summary>
		[NotMapped, DisplayNameRes( typeof( Resources ), "ToolJointOD" )]
		public double TJOD
		{
			get { return GetMeasured(() => _TJOD, SimulatorContext.DomainIds.PipeSize); }
		}

		#endregion

		#region TJID

		[Browsable( false )]
		public double _TJID { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "ToolJointID" )]
		public double TJID
		{
			get { return GetMeasured(() => _TJID, SimulatorContext.DomainIds.PipeSize); }
		}

		#endregion

		#region TJLength

		[Browsable( false )]
		public double _TJLength { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "ToolJointLength" )]
		public double TJLength
		{
			get { return GetMeasured(() => _TJLength, SimulatorContext.DomainIds.DepthAndLength); }
			set { SetMeasured(TJLength, value, v => { _TJLength = v; }, SimulatorContext.DomainIds.DepthAndLength); }
		}

		#endregion

		#region VolumeInside

		[Browsable( false )]
		public double _VolumeInside { get; set; }
		/// <summary>
		/// The per-row volumes use the VolumeChange domain, while the cumulative ones below use the
		/// Volume domain.
		/// </summary>
		[NotMapped, DisplayNameRes( typeof( Resources ), "Volume" )]
		public double VolumeInside
		{
			get { return GetMeasured(() => _VolumeInside, SimulatorContext.DomainIds.VolumeChange); }
			set { SetMeasured(VolumeInside, value, v => { _VolumeInside = v; }, SimulatorContext.DomainIds.VolumeChange); }
		}

		#endregion

		#region VolumeInsideCum

		[Browsable( false )]
		public double _VolumeInsideCum { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "CumulativeVolume" )]
		public double VolumeInsideCum
		{
			get { return GetMeasured(() => _VolumeInsideCum, SimulatorContext.DomainIds.Volume); }
			set { SetMeasured(VolumeInsideCum, value, v => { _VolumeInsideCum = v; }, SimulatorContext.DomainIds.Volume); }
		}

		#endregion

		#region VolumeAnn

		[Browsable( false )]
		public double _VolumeAnn { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Volume" )]
		public double VolumeAnn
		{
			get { return GetMeasured(() => _VolumeAnn, SimulatorContext.DomainIds.VolumeChange); }
			set { SetMeasured(VolumeAnn, value, v => { _VolumeAnn = v; }, SimulatorContext.DomainIds.VolumeChange); }
		}

		#endregion

		#region VolumeAnnCum

		[Browsable( false )]
		public double _VolumeAnnCum { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "CumulativeVolume" )]
		public double VolumeAnnCum
		{
			get { return GetMeasured(() => _VolumeAnnCum, SimulatorContext.DomainIds.Volume); }
			set { SetMeasured(VolumeAnnCum, value, v => { _VolumeAnnCum = v; }, SimulatorContext.DomainIds.Volume); }
		}

		#endregion

		#region VolumeTotal
		
		/// <summary>
		/// Not stored; it is summed on each read from the cumulative volume changes of both
		/// sections, and a null section counts as 0. For example, pipe 1.5 plus annulus 2.0 gives
		/// 3.5.
		/// </summary>
		[NotMapped, Browsable( false )]
		public double _VolumeTotal
		{
			get {
					var result = (InsidePipe?._VolChangeCum ?? 0) + (InsideAnnulas?._VolChangeCum ?? 0);
					return result;
				}
		}
		
		[NotMapped, DisplayNameRes( typeof( Resources ), "TotalVolume" )]
		public double VolumeTotal
		{
			get { return GetMeasured(() => _VolumeTotal, SimulatorContext.DomainIds.VolumeChange); }
		}

		#endregion

		#region Inclination

		[Browsable( false )]
		public double _Inclination { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Angle" )]
		public double Inclination
		{
			get { return GetMeasured(() => _Inclination, SimulatorContext.DomainIds.AzimuthInclination); }
			set { SetMeasured(Inclination, value, v => { _Inclination = v; }, SimulatorContext.DomainIds.AzimuthInclination); }
		}

		#endregion

		#region Azimuth

		[Browsable( false )]
		public double _Azimuth { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Azimuth" )]
		public double Azimuth
		{
			get { return GetMeasured(() => _Azimuth, SimulatorContext.DomainIds.AzimuthInclination); }
			set { SetMeasured(Azimuth, value, v => { _Azimuth = v; }, SimulatorContext.DomainIds.AzimuthInclination); }
		}

		#endregion

		#region Eccentricity

		[Browsable( false )]
		public double _Eccentricity { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Eccentricity" )]
		public double Eccentricity
		{
			get { return GetMeasured(() => _Eccentricity, SimulatorContext.DomainIds.PercentageRatio); }
			set { SetMeasured(Eccentricity, value, v => { _Eccentricity = v; }, SimulatorContext.DomainIds.PercentageRatio); }
		}

		#endregion

		#region StaticBedHeight

		[Browsable( false )]
		public double _StaticBedHeight { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "StaticBedHeight" )]
		public double StaticBedHeight
		{
			get { return GetMeasured(() => _StaticBedHeight, SimulatorContext.DomainIds.HoleSize); }
			set { SetMeasured(StaticBedHeight, value, v => { _StaticBedHeight = v; }, SimulatorContext.DomainIds.HoleSize); }
		}

		#endregion

		#region RollingBedHeight

		[Browsable( false )]
		public double _RollingBedHeight { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "RollingBedHeight" )]
		public double RollingBedHeight
		{
			get { return GetMeasured(() => _RollingBedHeight, SimulatorContext.DomainIds.HoleSize); }
			set { SetMeasured(RollingBedHeight, value, v => { _RollingBedHeight = v; }, SimulatorContext.DomainIds.HoleSize); }
		}

		#endregion

		#region TotalBedHeight

		/// <summary>
		/// Derived on each read, so it always matches its two parts; static 0.02 plus rolling 0.01
		/// gives 0.03.
		/// </summary>
		[Browsable( false )]
		public double _TotalBedHeight
		{
			get { return _StaticBedHeight + _RollingBedHeight;}
		}
		
		[NotMapped, DisplayNameRes( typeof( Resources ), "TotalBedHeight" )]
		public double TotalBedHeight
		{
			get { return GetMeasured(() => _TotalBedHeight, SimulatorContext.DomainIds.HoleSize); }
		}

		#endregion

		#region HoleType

		/// <summary>
		/// Raw value only; no measured wrapper is exposed.
		/// </summary>
		[Browsable( false )]
		public WCDetailType _HoleType { get; set; }

		#endregion

		#region PoreEqDensity

		[Browsable( false )]
		public double _PoreEqDensity { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "PoreEqDensity" )]
		public double PoreEqDensity
		{
			get { return GetMeasured(() => _PoreEqDensity, SimulatorContext.DomainIds.Density); }
		}

		#endregion

		#region FractureEqDensity

		[Browsable( false )]
		public double _FractureEqDensity { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "FractureEqDensity" )]
		public double FractureEqDensity
		{
			get { return GetMeasured(_FractureEqDensity, SimulatorContext.DomainIds.Density); }
		}

		#endregion

		#region OWMin

		/// <summary>
		/// Lower bound of the mud-weight window: pore equivalent density plus the process safety
		/// margin. It needs SimulationProcess to be set. Pore 1.20 with margin 0.05 gives 1.25.
		/// </summary>
		[Browsable( false )]
		public double _OWMin
		{
			get { return _PoreEqDensity + SimulationProcess._ECDSafetyMargin; }
		}
		[DisplayNameRes( typeof( Resources ), "OWMin" )]
		public double OWMin
		{
			get { return GetMeasured(_OWMin, SimulatorContext.DomainIds.Density); }
		}

		#endregion

		#region OWMax

		/// <summary>
		/// Upper bound: fracture equivalent density minus the same margin, so fracture 1.60 with
		/// margin 0.05 gives 1.55. The window narrows by twice the margin.
		/// </summary>
		[Browsable( false )]
		public double _OWMax
		{
			get { return _FractureEqDensity - SimulationProcess._ECDSafetyMargin; }
		}
		[DisplayNameRes( typeof( Resources ), "OWMax" )]
		public double OWMax
		{
			get { return GetMeasured(_OWMax, SimulatorContext.DomainIds.Density); }
		}

		#endregion

		#region HoldingData

		[DisplayNameRes( typeof( Resources ), "InsidePipe" )]
		public PipeSectionData InsidePipe { get; private set; }

		[DisplayNameRes( typeof( Resources ), "InsideAnnulus" )]
		public AnnularSectionData InsideAnnulas { get; private set; }

		#endregion

		#region SimulationProcess

		[Browsable( false )]
		public EFOwnership<SimulationProcess, DepthData> _SimulationProcess { get; private set; }
		/// <summary>
		/// Static expression naming the owner navigation, which EFOwnership uses together with the
		/// inverse collection.
		/// </summary>
		private static Expression<Func<DepthData, SimulationProcess>> ownerProperty = t => t.SimulationProcess;
		[Browsable( false )]
		public long? SimulationProcessId { get { return _SimulationProcess.OwnerId; } set { _SimulationProcess.OwnerId = value; } }

		/// <summary>
		/// Get and set both go through _SimulationProcess, so the Id above and this navigation stay
		/// in one place.
		/// </summary>
		[Required]
		public SimulationProcess SimulationProcess { get { return _SimulationProcess.Owner; } set { _SimulationProcess.Owner = value; } }

		#endregion

		#endregion

		#region PVT Info

		/// <summary>
		/// PVT depth is vertical (_TVD), while ISurvey.Depth below is measured depth.
		/// </summary>
		double IItem.Depth { get { return _TVD; } }

		/// <summary>
		/// Every IItem member reads or writes whichever section _PVTMode names. Cuttings volume is
		/// always 0 in pipe mode.
		/// </summary>
		double IItem.Temperature { get { return _PVTMode == Location.InsidePipe ? InsidePipe._Temperature : InsideAnnulas._Temperature; } }

		double IItem.CuttingsVol { get { return _PVTMode == Location.InsidePipe ? 0 : InsideAnnulas._CuttingsVolume; } }

		/// <summary>
		/// The sections store pressure in kPa and IItem works in bar. A stored 10000 kPa is read as
		/// 100 bar, and a bar value written here is turned back into kPa before it is stored.
		/// </summary>
		double IItem.Pressure
		{
			get
			{
				return CalcLibrary.Converter.Pressure.kPa_To_Bar(_PVTMode == Location.InsidePipe ? InsidePipe._Pressure : InsideAnnulas._Pressure);
			}
			set
			{
				value = CalcLibrary.Converter.Pressure.Bar_To_kPa(value);
				if (_PVTMode == Location.InsidePipe)
					InsidePipe._Pressure = value;
				else
					InsideAnnulas._Pressure = value;
			}
		}

		/// <summary>
		/// Density and ESD pass through with no unit change.
		/// </summary>
		double IItem.Density { get { return _PVTMode == Location.InsidePipe ? InsidePipe._LMW : InsideAnnulas._LMW; }
			set {
				if (_PVTMode == Location.InsidePipe)
					InsidePipe._LMW = value;
				else
					InsideAnnulas._LMW = value;
			}
		}

		double IItem.ESD { get { return _PVTMode == Location.InsidePipe ? InsidePipe._ESD : InsideAnnulas._ESD; }
			set {
				if (_PVTMode == Location.InsidePipe)
					InsidePipe._ESD = value;
				else
					InsideAnnulas._ESD = value;
			}
		}

		public enum Location
		{
			InsidePipe,
			InsideAnnulas
		}

		/// <summary>
		/// Static, so one mode is shared by every DepthData instance. It keeps its value until it
		/// is set again, and its default is InsidePipe, the first enum value.
		/// </summary>
		public static Location _PVTMode { get; set; }

		#endregion

		#region Survey

		double ISurvey.Depth { get { return _MD; } }

		double ISurvey.Angle { get { return _Inclination; } set { _Inclination = value; } }

		double ISurvey.Azimuth { get { return _Azimuth; } set { _Azimuth = value; } }

		#endregion

		#region BitPosition

		/// <summary>
		/// Any nonzero byte reads as true.
		/// </summary>
		[Browsable( false )]
		public byte _BitPosition { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "OutletTemperature" )]
		public bool BitPosition
		{
			get { return _BitPosition > 0; }
		}

		#endregion

		#region Methods

		// Подсчет потерь на каждом отрезке с помощью делегата
		public static void FillHydrauilic(List<DepthData> aList, double aFromDepth, double aToDepth, Func<DepthData, SectionData> aDataSource, HydraulicsData aTarget)
		{
			// The interval from row i-1 to row i takes the values of row i, clipped to
			// [aFromDepth, aToDepth]. With MDs 0, 100, 200, 300, from 150 to 250: row 1 is
			// skipped; row 2 adds 50 (from 150 to 200); row 3 adds 50 (from 200 to 250), and then
			// the loop stops because 300 >= 250. Results are added to what aTarget already holds,
			// so the caller resets it first.
			for (var i = 1; i < aList.Count; i++)
			{
				if (aList[i]._MD > aFromDepth)
				{
					double start = Math.Max(aList[i - 1]._MD, aFromDepth);
					double mdDiff = Math.Min(aList[i]._MD, aToDepth) - start;
					aTarget._PressureLoss += mdDiff * aDataSource(aList[i])._PLGradient;
					// A zero critical rate or velocity on aTarget means no value yet; after the
					// first row, the smallest value over the interval is kept.
					if (aTarget._CriticalFlowRate == 0)
						aTarget._CriticalFlowRate = aDataSource(aList[i])._CriticalFlowRate;
					else 
						aTarget._CriticalFlowRate = Math.Min(aTarget._CriticalFlowRate, aDataSource(aList[i])._CriticalFlowRate);
					if (aTarget._CriticalVelocity == 0)
						aTarget._CriticalVelocity = aDataSource(aList[i])._CriticalVelocity;
					else 
						aTarget._CriticalVelocity = Math.Min(aTarget._CriticalVelocity, aDataSource(aList[i])._CriticalVelocity);
					// Mud velocity keeps the largest value. FlowType.Start on aTarget means no
					// value yet, and the result becomes UnCertan once two rows disagree.
					aTarget._MudVelocity = Math.Max(aTarget._MudVelocity, aDataSource(aList[i])._MudVelocity);
					if (aTarget._FlowType == FlowType.Start)
						aTarget._FlowType = aDataSource(aList[i])._FlowType;
					else if (aTarget._FlowType != aDataSource(aList[i])._FlowType)
						aTarget._FlowType = FlowType.UnCertan;
					if (aList[i]._MD >= aToDepth) break;
				}
			}
		}

		// Возвращает значение на глубине
		public static double GetESDAtDepth(List<DepthData> aList, double aMD, Func<DepthData, SectionData> aDataSource)
		{
			// Default for an aMD past the last row, or for a list with only one row, is the last
			// row's ESD; an empty list gives 0.
			var result = aList.LastOrDefault() != null ? aDataSource(aList.LastOrDefault())._ESD : 0;
			for (var i = 1; i < aList.Count; i++)
			{
				// Interpolates between the first row at or below aMD and the row before it. With
				// MD 1000 at ESD 1.2 and MD 2000 at ESD 1.4, aMD 1500 gives 1.3.
				if (aList[i]._MD >= aMD)
				{
					var v1 = aDataSource(aList[i - 1])._ESD;
					var v2 = aDataSource(aList[i])._ESD;
					result = CalcLibrary.Interpolation.Calculator.Linear(aList[i - 1]._MD, v1, aList[i]._MD, v2, aMD);
					break;
				}
			}
			return result;
		}

		#endregion

		#region KPI

		[NotMapped]
		public double HoleCleaningKPI
		{
			get
			{
				// md is the annular clearance between the hole and the larger of tool joint OD and
				// pipe OD. hDelts is the share of that clearance left open by the cuttings bed,
				// floored at 0, and a zero clearance gives 0.
				var md = _HoleDiameter - Math.Max(_TJOD, _PipeOD);
				var hDelts = md == 0 ? 0 : (Math.Max(md - _TotalBedHeight, 0) / md);
				// A cuttings factor of (5 - volume) / 5, floored at 0, scales the open share to a
				// percentage. For hole 10 with TJOD 6, clearance is 4; bed 1 gives 0.75; cuttings
				// 2 gives 0.6; the result is 45.00. With non-negative bed and cuttings, the result
				// stays within 0..100.
				return Math.Round(Math.Max(5 - InsideAnnulas._CuttingsVolume, 0)/5 * hDelts*100, 2);
			}
		}

		[NotMapped]
		public byte HoleCleaningKPI_Good
		{
			// The three flags split the scale at 33 and 66, both inclusive in Middle, so exactly
			// one of them is 1. A score of 45 sets only Middle, and each flag recomputes the KPI.
			get { return Convert.ToByte(HoleCleaningKPI > 66); }
		}

		[NotMapped]
		public byte HoleCleaningKPI_Worse
		{
			get { return Convert.ToByte(HoleCleaningKPI < 33); }
		}

		[NotMapped]
		public byte HoleCleaningKPI_Middle
		{
			get { return Convert.ToByte(HoleCleaningKPI >= 33 && HoleCleaningKPI <= 66); }
		}
		#endregion
	}
}
