/*
 * Validates flow-rate/ROP rows against limits kept on their ECDOptimization owner. The base
 * validator applies only to whole-object validation, where the member name is empty, and passes
 * only when every entry in PropertyValidators passes. Each subclass narrows isApplicable to one
 * member and overrides IsValid with a single comparison. Validator is the shared whole-row
 * instance with a generic criteria message.
 */
using EFCore;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SimulatorModel
{
   public class FRvsROPValidator : ChildValidator<ECDOptimization>
   {
      public static FRvsROPValidator[] PropertyValidators = new FRvsROPValidator[]{
            new MaxBedHeight(),
            new MaxSPP(),
            new ECDShoeInOW(),
            new ECDBottomInOW(),
            new MaxCuttVolume(),
         };

      public static FRvsROPValidator Validator = new FRvsROPValidator(Properties.Resources.NotMeetSpecifiedCriteria);

      public FRvsROPValidator(string aErrorMessage)
         : base(null, null, aErrorMessage)
      {
         // The owner reaches IsValid as o, while the row comes from the validation context's
         // instance.
         this.isValid = (o, vc) => this.IsValid(o, vc.ObjectInstance as BaseFlowRateVsROP);

         this.isApplicable = vc => vc.ObjectInstance is BaseFlowRateVsROP && string.IsNullOrEmpty(vc.MemberName);
      }

      public virtual bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFRvsROP)
      {
         return PropertyValidators.All(t => t.IsValid(aOwner, aFRvsROP));
      }
   }

   public class MaxBedHeight : FRvsROPValidator
   {
      public MaxBedHeight()
         : base(Properties.Resources.ValueExceedsMaximumAllowed)
      {
         this.isApplicable = (vc) => vc.ObjectInstance is BaseFlowRateVsROP && vc.MemberName == "MaxCuttingsBed";
      }

      public override bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFTvsROP)
      {
         // Equality passes: with an owner limit of 0.5, a row bed of 0.5 is valid and 0.6 is not.
         return aOwner._MaxCuttingsBed >= aFTvsROP._MaxCuttingsBed;
      }
   }

   public class MaxSPP : FRvsROPValidator
   {
      public MaxSPP()
         : base(Properties.Resources.ValueExceedsMaximumAllowed)
      {
         // Runs on the summary's own StandPipePressure member rather than on the row.
         this.isApplicable = (vc) => vc.ObjectInstance is HydraulicsSummary && vc.MemberName == "StandPipePressure";
         // Recovers the row through the summary's dataSource, which CustomFlowRateVsROP sets to
         // the row itself.
         this.isValid = (o, vc) => IsValid(o, (vc.ObjectInstance as HydraulicsSummary).dataSource as BaseFlowRateVsROP);
      }

      public override bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFTvsROP)
      {
         // The limit comes from the rig of the optimization's owner.
         return aOwner.Owner.Rig._MaxStandPipePressure >= aFTvsROP.HydraulicsSummary._StandPipePressure;
      }
   }

   public class ECDShoeInOW : FRvsROPValidator
   {
      public ECDShoeInOW()
         : base(Properties.Resources.ValueOutOfRange)
      {
         this.isApplicable = (vc) => vc.ObjectInstance is BaseFlowRateVsROP && vc.MemberName == "ECDAtShoe";
      }

      public override bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFTvsROP)
      {
         // A row with no shoe ECD yet is treated as valid; otherwise the value must fall inside
         // the owner's shoe window.
         return aFTvsROP.ECDAtShoe.HasValue ? aOwner.OWatShoe.ValueInsideRange(aFTvsROP._ECDAtShoe.Value) : true;
      }
   }

   public class ECDBottomInOW : FRvsROPValidator
   {
      public ECDBottomInOW()
         : base(Properties.Resources.ValueOutOfRange)
      {
         this.isApplicable = (vc) => vc.ObjectInstance is BaseFlowRateVsROP && vc.MemberName == "ECDAtBottom";
      }

      public override bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFTvsROP)
      {
         return aFTvsROP.ECDAtBottom.HasValue ? aOwner.OWatBottom.ValueInsideRange(aFTvsROP._ECDAtBottom.Value) : true;
      }
   }

   public class MaxCuttVolume : FRvsROPValidator
   {
      public MaxCuttVolume()
         : base(Properties.Resources.ValueExceedsMaximumAllowed)
      {
         this.isApplicable = (vc) => vc.ObjectInstance is BaseFlowRateVsROP && vc.MemberName == "MaxCuttingsVolume";
      }

      public override bool IsValid(ECDOptimization aOwner, BaseFlowRateVsROP aFTvsROP)
      {
         // As with bed height, a volume equal to the owner's maximum passes.
         return aOwner._MaxCuttingsVolume >= aFTvsROP._MaxCuttingsVolume;
      }
   }
}
