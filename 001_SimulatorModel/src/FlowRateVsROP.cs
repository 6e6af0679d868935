/*
 * Two concrete flow-rate/ROP rows that differ in which list of their ECDOptimization owner holds
 * them: FlowRateVsROP goes to DataSet and ActiveFlowRateVsROP to _Results. The active row also
 * carries a calculation error text and pushes ROP or flow-rate edits back to its owner.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
   public class FlowRateVsROP : CustomFlowRateVsROP<FlowRateVsROP>
   {
      public FlowRateVsROP()
         : base()
      {
         _Owner = new EFOwnership<ECDOptimization, FlowRateVsROP>(this, ownerProperty, t => t.DataSet);
      }
   }

   public class ActiveFlowRateVsROP : CustomFlowRateVsROP<ActiveFlowRateVsROP>
   {
      #region this

      public ActiveFlowRateVsROP()
         : base()
      {
         _Owner = new EFOwnership<ECDOptimization, ActiveFlowRateVsROP>(this, ownerProperty, childsListProperty);
      }

      #endregion this

      #region OptimizationResultData

      [Browsable(false)]
      public String _ModeError { get; set; }

      [NotMapped]
      [DisplayNameRes(typeof(Properties.Resources), "ModeError")]
      public String ModeError { get { return String.IsNullOrEmpty(_ModeError) ? null : String.Format("{0}. {1}", Properties.Resources.FailedCalculationsForMode, _ModeError); } }

      public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
      {
         base._PropertyChanged(aProperty);
         if (aProperty.PropertyName.Equals("ROP") || aProperty.PropertyName.Equals("FlowRate"))
         {
            // Runs after the base handler and passes the raw stored values, not the measured ones.
            this.Owner.SetActiveMode(_ROP, _FlowRate);
         }
      }
      #endregion OptimizationResultData

      private static Func<ECDOptimization, IList<ActiveFlowRateVsROP>> childsListProperty =
         t => t._Results;
   }
}
