/*
 * Defines the shared data row for one flow-rate/ROP combination. Each quantity is stored raw in an
 * underscore property that is persisted. Its public NotMapped twin reads and writes that value
 * through GetMeasured/SetMeasured with a domain id. The two ECD values are nullable and have no
 * public setter, so they are filled only through their raw fields, and null means there is no
 * result. The embedded hydraulics summary is created once here and kept for the object's life.
 * ClearResults resets the computed outputs before a new calculation.
 */
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
   public abstract class BaseFlowRateVsROP : CustomEFObject
   {
      public BaseFlowRateVsROP() : base()
      {
         // Created eagerly because the HydraulicsSummary getter and ClearResults dereference this
         // field without a null check.
         hydraulicsSummary = new HydraulicsSummary();
      }
	  
      [Browsable(false)]
      public double _ROP { get; set; }
	  
      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "ROP")]
      public double ROP
      {
         get { return GetMeasured(_ROP, SimulatorContext.DomainIds.ROP); }
         set { SetMeasured(ROP, value, (v) => _ROP = v, SimulatorContext.DomainIds.ROP); }
      }
	  
	  [Browsable(false)]
      public double _FlowRate { get; set; }
	  
      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
      public double FlowRate
      {
         get { return GetMeasured(_FlowRate, SimulatorContext.DomainIds.FlowRate); }
         set { SetMeasured(FlowRate, value, (v) => _FlowRate = v, SimulatorContext.DomainIds.FlowRate); }
      }

      [Browsable(false)]
      public double? _ECDAtBottom { get; set; }

      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "ECDatBottom")]
      public double? ECDAtBottom
      {
         get { return GetMeasured(_ECDAtBottom, SimulatorContext.DomainIds.Density); }
      }
      #region ECDAtShoe

      [Browsable(false)]
      public double? _ECDAtShoe { get; set; }

      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "ECDatShoe")]
      public double? ECDAtShoe
      {
         get { return GetMeasured(_ECDAtShoe, SimulatorContext.DomainIds.Density); }
      }
	  
      #endregion ECDAtShoe

      #region HydraulicsSummary

      private HydraulicsSummary hydraulicsSummary;

      [DisplayNameRes(typeof(Properties.Resources), "BitHydraulicsPressureLosses")]
      public HydraulicsSummary HydraulicsSummary
      {
         get { return hydraulicsSummary; }
         // Copies values into the existing instance instead of replacing it, so any object still
         // holding the summary, such as one whose dataSource points back here, keeps seeing
         // current data.
         private set { hydraulicsSummary.ReadFrom(value); }
      }

      #endregion HydraulicsSummary

      public void ClearResults()
      {
			// Resets both ECD values to null and the four pressure-loss parts to zero; flow rate,
			// ROP and the max-cuttings values are left as they are.
			this._ECDAtBottom = null;
			this._ECDAtShoe = null;
			this.HydraulicsSummary._AnnulusPressureLoss = 0;
			this.HydraulicsSummary._DrillStringPressureLoss = 0;
			this.HydraulicsSummary._SurfaceEquipmentPressureLoss = 0;
			this.hydraulicsSummary._DownholeEquipmentPressureLosses = 0;
      }
	  
      #region MaxCuttings

      [Browsable(false)]
      public double _MaxCuttingsBed { get; set; }

      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "MaxBedHeight")]
      [DescriptionRes(typeof(Properties.Resources), "MaxBedHeightDesc")]
      public double MaxCuttingsBed
      {
         get { return GetMeasured(() => _MaxCuttingsBed, SimulatorContext.DomainIds.HoleSize); }
         set { SetMeasured(MaxCuttingsBed, value, (v) => _MaxCuttingsBed = v, SimulatorContext.DomainIds.HoleSize); }
      }

      [Browsable(false)]
      public double _MaxCuttingsVolume { get; set; }

      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "MaxCuttingsContent")]
      public double MaxCuttingsVolume
      {
         get { return GetMeasured(_MaxCuttingsVolume, SimulatorContext.DomainIds.SolidsConcentration); }
         set { SetMeasured(MaxCuttingsVolume, value, (v) => _MaxCuttingsVolume = v, SimulatorContext.DomainIds.SolidsConcentration); }
      }
      #endregion MaxCuttings

   }
}
