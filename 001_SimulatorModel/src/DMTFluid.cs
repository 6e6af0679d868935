/*
 * Fluid entry in a DisplacementModeTest's pumping list: ownership binds it to FluidsToBePumped,
 * position changes reorder that list, and the fluids it may choose from are the mud in hole of the
 * test's own Owner.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulatorModel
{
    public class DMTFluid : CustomFluidInHole<DisplacementModeTest, DMTFluid>
    {
        public DMTFluid()
            : base()
        {
            _Owner = new EFOwnership<DisplacementModeTest, DMTFluid>(this, ownerProperty, (t) => t.FluidsToBePumped);
        }

        protected override void UpdatePosition(int value)
        {
            Owner.FluidsToBePumped.ChangePosition(this, value);
        }

        public override string ToString()
        {
            // Adds the volume and the current unit symbol after the base text.
            return String.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(Context, 5000L));
        }

        internal override List<FluidProperties> GetAvailableFluids()
        {
            List<FluidProperties> lResult = new List<FluidProperties>();
            // Items are copied into a new list, so changes to the returned list do not touch
            // MudInHole.
            Owner.Owner.MudInHole.ToList().ForEach(t => lResult.Add(t));
            return lResult;
        }
    }
}
