/*
 * Holds hole-cleaning results as an EF complex type. Maximum bed height and suspended cuttings,
 * minimum flow rate, suspended and bedded cuttings, and extra mud density are stored raw, and each
 * has a getter-only counterpart passed through GetMeasured with its dimension. Total cuttings is
 * derived, not stored, and no value is computed here.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Hydraulic;
using CalcLibrary.PVT;
using EFCore;

namespace SimulatorModel
{
	[ComplexType]
	public class HoleCleaningSummary : CustomEFObject
    {
		#region max case

		/// <summary>
		/// The underscored properties hold the stored values; the visible counterparts have only
		/// getters, so results are assigned through the raw properties.
		/// </summary>
		[Browsable(false)]
        public double _MaxCuttingsBedHeight {get;set;}

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "MaxCuttingsBedHeight")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "MaxCuttingsBedHeightDesc")]
		public double MaxCuttingsBedHeight {get { return GetMeasured(() => _MaxCuttingsBedHeight, (long)Dimensions.Volume); }}

		[Browsable(false)]
        public double _MaxCuttingsSuspended {get;set;}

        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "MaxCuttingsSuspended")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "MaxCuttingsSuspendedDesc")]
		public double MaxCuttingsSuspended {get { return GetMeasured(() => _MaxCuttingsSuspended, (long)Dimensions.Volume); }}
		#endregion

		[Browsable(false)]
		public double _MinFlowRate {get;set;}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "MinFlowRate")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "MinFlowRateDesc")]
		public double MinFlowRate {get { return GetMeasured(_MinFlowRate, (long)Dimensions.FlowRate); }}

		[Browsable(false)]
		public double _SuspendedCuttings { get; set; }

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "SuspendedCuttings")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "SuspendedCuttingsVolDesc")]
		public double SuspendedCuttings { get { return GetMeasured(_SuspendedCuttings, (long)Dimensions.Volume); } }

		[Browsable(false)]
		public double _CuttingsInBed {get;set;}
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CuttingsInBed")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "CuttingsInBedDesc")]
		public double CuttingsInBed {get { return GetMeasured(_CuttingsInBed, (long)Dimensions.Volume); } }

		/// <summary>
		/// Derived on each read: 1.2 in the bed plus 0.3 suspended gives 1.5, and TotalCuttings
		/// measures this sum.
		/// </summary>
		[Browsable(false)]
		public double _TotalCuttings
		{
			get {return _CuttingsInBed + _SuspendedCuttings;}
		}

		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TotalCuttings")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "TotalCuttingsDesc")]
		public double TotalCuttings {get { return GetMeasured(_TotalCuttings, (long)Dimensions.Volume); } }

		/// <summary>
		/// Read with the Density dimension, unlike the volume-based cuttings figures.
		/// </summary>
		[Browsable(false)]
		public double _ExtraMudDensitySUS { get; set; }
		[DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "ExtraMudDensitySUS")]
		[DescriptionRes(typeof(SimulatorModel.Properties.Resources), "ExtraMudDensitySUSDesc")]
		public double ExtraMudDensitySUS { get { return GetMeasured(() => _ExtraMudDensitySUS, (long)Dimensions.Density); } }
	}
}
