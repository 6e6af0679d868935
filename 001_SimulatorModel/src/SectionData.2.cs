/*
 * Holds the hydraulic state of one flow section, either inside the pipe or in the annulus, of a
 * DepthData row. It is marked ComplexType, so EF stores its columns inline in the owning row. It
 * adds temperature, pressure, local mud weight, ESD and overbalance to the HydraulicsData results,
 * together with six Fann readings. Plastic viscosity, yield point and low-shear yield point are
 * recomputed from those readings on each read. ReadFannReadings loads the readings from
 * FluidProperties, and the explicit IRPMData members let calculation code read and write the same
 * six fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Hydraulic;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	[ComplexType]
	public class SectionData : HydraulicsData, IRPMData
	{
		#region Input

		/// <summary>
		/// A field rather than a property, set by the DepthData constructor; MudInside depends on
		/// it.
		/// </summary>
		public DepthData Owner;

		#region Mud

		internal MudPortion mudInside;

		[NotMapped, DisplayNameRes( typeof( Resources ), "MudInside" )]
		public MudPortion MudInside
		{
			// On first access it caches the first element of the owner's PumpedMuds. This needs
			// Owner and its SimulationProcess to be set, PumpedMuds to be a List and that list to
			// be non-empty; after that, the cached mud is returned even if the list changes.
			get { return mudInside ?? (mudInside = ((List<MudPortion>)Owner.SimulationProcess.PumpedMuds)[0]); }
		}

		#endregion

		#region FunnelData

		/// <summary>
		/// Explicit implementation gives IRPMData consumers write access, while the public R600..R3
		/// wrappers stay read-only.
		/// </summary>
		double IRPMData.R600 { get { return _R600; } set { _R600 = value; } }

		double IRPMData.R300 { get { return _R300; } set { _R300 = value; } }

		double IRPMData.R200 { get { return _R200; } set { _R200 = value; } }

		double IRPMData.R100 { get { return _R100; } set { _R100 = value; } }

		double IRPMData.R6 { get { return _R6; } set { _R6 = value; } }

		double IRPMData.R3 { get { return _R3; } set { _R3 = value; } }

		#endregion

		#endregion

		#region Input specially for annulus

		#region Temperature

		[Browsable( false )]
		public double _Temperature { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Temperature" )]
		public double Temperature
		{
			get { return GetMeasured(() => _Temperature, 10000); }
		}

		#endregion

		#region Pressure

		[Browsable( false )]
		public double _Pressure { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "Pressure" )]
		public double Pressure
		{
			get { return GetMeasured(() => _Pressure, 9000); }
		}

		#endregion

		#region LocalMudWeight

		[Browsable( false )]
		public double _LMW { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "LocalMudWeight" )]
		public double LMW
		{
			get { return GetMeasured(() => _LMW, 12000); }
			set { SetMeasured(LMW, value, v => { _LMW = v; }, 12000); }
		}

		#endregion

		#region ESD

		[Browsable( false )]
		public double _ESD { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "ESD" )]
		public double ESD
		{
			get { return GetMeasured(() => _ESD, 12000); }
			set { SetMeasured(ESD, value, v => { _ESD = v; }, 12000); }
		}

		#endregion

		#region OverbalancePressure

		[Browsable( false )]
		public double _OverbalancePressure { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "OverbalancePressure" )]
		public double OverbalancePressure
		{
			get { return GetMeasured(() => _OverbalancePressure, 9000); }
		}
		#endregion

		/// <summary>
		/// Overwrites all six readings. PV, YP and LSYP reflect the new values on their next read,
		/// because none of them is cached.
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

		public override void Reset()
		{
			// base.Reset runs first; overbalance pressure is then cleared as well.
			base.Reset();
			_OverbalancePressure = 0;
		}

		#region Rheology 

		[Browsable( false )]
		public double _R600 { get; set; }
		[NotMapped]
		public double R600
		{
			get { return _R600; }
		}

		[Browsable( false )]
		public double _R300 { get; set; }
		[NotMapped]
		public double R300
		{
			get { return _R300; }
		}

		[Browsable( false )]
		public double _R200 { get; set; }
		[NotMapped]
		public double R200
		{
			get { return _R200; }
		}

		[Browsable( false )]
		public double _R100 { get; set; }
		[NotMapped]
		public double R100
		{
			get { return _R100; }
		}

		[Browsable( false )]
		public double _R6 { get; set; }
		[NotMapped]
		public double R6
		{
			get { return _R6; }
		}

		[Browsable( false )]
		public double _R3 { get; set; }
		[NotMapped]
		public double R3
		{
			get { return _R3; }
		}
		#endregion

		#endregion

		#region Input specially for pipes

		#region MudLoadingVolume

		[NotMapped, Browsable( false )]
		public double _PV
		{
			// Computed by CalcLibrary from this section's readings each time it is read, not
			// stored.
			get { return CalcLibrary.Hydraulic.Calculator.Rheology.GetPV(this); }
		}

		[NotMapped, DisplayNameRes( typeof( Resources ), "PlasticViscosity" )]
		public double PV
		{
			get { return GetMeasured(() => _PV, 22000); }
		}

		[NotMapped, Browsable( false )]
		public double _YP
		{
			get { return CalcLibrary.Hydraulic.Calculator.Rheology.GetYP(this); }
		}

		[NotMapped, DisplayNameRes( typeof( Resources ), "YeildPoint" )]
		public double YP
		{
			get { return GetMeasured(() => _YP, 23000); }
		}

		[NotMapped, Browsable( false )]
		public double _LSYP
		{
			// 2·R3 − R6 in lb/100ft², converted to kPa. R3 = 8 and R6 = 10 give 6 lb/100ft², and
			// the result is negative when R6 exceeds twice R3.
			get { return CalcLibrary.Converter.Pressure.lbp100f2_To_kPa( 2*_R3 - _R6); }
		}

		[NotMapped, DisplayNameRes( typeof( Resources ), "LowShearYieldPoint" )]
		public double LSYP
		{
			get { return GetMeasured(() => _LSYP, 23000); }
		}

		[Browsable( false )]
		public double _Compression { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "MudCompression" )]
		public double Compression
		{
			// Shown as a percentage rounded to 4 decimals: 0.012345678 becomes 1.2346.
			get { return System.Math.Round( _Compression*100, 4 ); }
		}

		[Browsable( false )]
		public double _VolChange { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "VolumeChange" )]
		public double VolChange
		{
			get { return GetMeasured(() => _VolChange, 34000); }
		}

		/// <summary>
		/// The cumulative change of both sections is summed by DepthData._VolumeTotal.
		/// </summary>
		[Browsable( false )]
		public double _VolChangeCum { get; set; }
		[NotMapped, DisplayNameRes( typeof( Resources ), "CumulativeChange" )]
		public double VolChangeCum
		{
			get { return GetMeasured(() => _VolChangeCum, 34000); }
		}

		#endregion

		#endregion
	}
}
