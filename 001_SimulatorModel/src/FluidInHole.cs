/*
 * Concrete fluid-in-hole entries for two owners: FluidInHole sits in an optimization's
 * FluidsInHole list and SPFluidInHole in a simulation process's InitialFluids. Each offers as
 * fluid choices a MudInHole set one level further up. Each moves itself by asking its owner's list
 * to change its position.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
   public class FluidInHole : CustomFluidInHole<CustomOptimization, FluidInHole>
   {
      public FluidInHole()
         : base()
      {
         _Owner = new EFOwnership<CustomOptimization, FluidInHole>(this, ownerProperty, t => t.FluidsInHole);
      }

      internal override List<FluidProperties> GetAvailableFluids()
      {
         // Returns a new list on each call, so callers can change it without touching MudInHole.
         List<FluidProperties> lResult = new List<FluidProperties>();
         Owner.Owner.MudInHole.ToList().ForEach(t => lResult.Add(t));
         return lResult;
      }

      protected override void UpdatePosition(int value)
      {
         Owner.FluidsInHole.ChangePosition(this, value);
      }

      public override string ToString()
      {
         // The first slot shows only the fluid name; later slots add volume and unit, such as
         // "name - 25 unit".
         return this.Position == 1 ? base.ToString() : String.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(base.Context, 5000));
      }
   }

   public class SPFluidInHole : CustomFluidInHole<SimulationProcess, SPFluidInHole>
   {

      public SPFluidInHole()
         : base()
      {
         // Kept in the process's InitialFluids list, and its position changes go through
         // that list too.
         _Owner = new EFOwnership<SimulationProcess, SPFluidInHole>(this, ownerProperty, t => t.InitialFluids);
      }

      protected override void UpdatePosition(int value)
      {
         Owner.InitialFluids.ChangePosition(this, value);
      }

      public override string ToString()
      {
         return this.Position == 1 ? base.ToString() : String.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(base.Context, 5000));
      }

      internal override List<FluidProperties> GetAvailableFluids()
      {
         List<FluidProperties> lResult = new List<FluidProperties>();
         // Choices come from the process's project rather than from an owner's owner.
         Owner.Project.MudInHole.ToList().ForEach(t => lResult.Add(t));
         return lResult;
      }
   }
}
