/*
 * Generic base for a flow-rate/ROP row owned by an ECDOptimization, with U the concrete row type
 * so the ownership helper is typed correctly. The constructor registers the row as its hydraulics
 * summary's data source. The summary then pulls TFA, mud weight, hole size and downhole losses
 * from the owner through the explicit interface members. ReadData copies one simulation process's
 * results into the row. Subclasses must assign _Owner in their constructors, since Owner and
 * OwnerId dereference it.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
   public abstract class CustomFlowRateVsROP<U> : BaseFlowRateVsROP, IHydraulicsSummaryOwner where U : CustomFlowRateVsROP<U>, new()
   {
      protected static Expression<Func<U, ECDOptimization>> ownerProperty;

      static CustomFlowRateVsROP()
      {
         ownerProperty = t => t.Owner;
      }

      public CustomFlowRateVsROP() : base()
      {
         this.HydraulicsSummary.dataSource = this as IHydraulicsSummaryOwner;
      }

      #region Owner

      [Browsable(false)]
      [NotMapped]
      public EFOwnership<ECDOptimization, U> _Owner { get; set; }

      [Browsable(false)]
      public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

      [Browsable(false)]
      public ECDOptimization Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

      #endregion Owner

      #region IHydraulicsSummaryOwner Members

      double IHydraulicsSummaryOwner._TFA
      { get { return Owner.DrillString == null ? 0 : Owner.DrillString._TFA; } }

      /// <summary>
      /// Uses the first fluid in the owner's list; with no fluids the weight is 0.
      /// </summary>
      double IHydraulicsSummaryOwner._MudWeight
      { get { var fluidInHole = Owner.FluidsInHole.FirstOrDefault(); return fluidInHole == null ? 0 : fluidInHole.Fluid._MudWeight; } }

      /// <summary>
      /// A missing bit size gives 0 through GetValueOrDefault.
      /// </summary>
      double IHydraulicsSummaryOwner._HoleSize
      { get { return DrillString._GetBitSize(Owner.DrillString, Owner.Interval, true).GetValueOrDefault(); } }

      double IHydraulicsSummaryOwner._DHEPressureLosses => HydraulicsSummary._DownholeEquipmentPressureLosses;

      #endregion

      public void ReadData(SimulationProcess aSP)
      {
         this._FlowRate = aSP.DrillingParameters._FlowRate;
         this._ROP = aSP.DrillingParameters._ROP;
         this._ECDAtBottom = aSP.DensitiesAtBottom._ECD;
         this._ECDAtShoe = aSP.DensitiesAtShoe._ECD;

         // Max over an empty sequence of doubles throws, so when there is no depth data the
         // previous maxima are kept.
         if (aSP.DataByDepth.Count > 0)
         {
            this._MaxCuttingsBed = aSP.DataByDepth.Max(t => t._TotalBedHeight);
            this._MaxCuttingsVolume = aSP.DataByDepth.Max(t => t.InsideAnnulas._CuttingsVolume);
         }

         this.HydraulicsSummary.ReadFrom(aSP.HydraulicsSummary);
      }

      [Browsable(false)]
      [NotMapped]
      public String ModeAsString
      {
         // Shows ROP and flow rate, each followed by the current unit symbol for its domain id.
         get { return String.Format(Properties.Resources.ROPFlowRate_F4, ROP, Domain.GetCurrentOUMSymbol(null, 16000), FlowRate, Domain.GetCurrentOUMSymbol(null, 17000)); }
      }

      public override CustomEFObject GetOwner()
      {
         return Owner;
      }
   }
}
