/*
 * Models a fluid queued for pumping in a displacement optimization. Each instance registers itself
 * in its owner's FluidsToBePumped list and moves within that list when its position changes. The
 * fluids it offers as choices are the muds currently in the hole of its owner's owner. Its text
 * shows the base text, then the volume with the current volume unit symbol.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    public class DOFluid : CustomFluidInHole<DisplacementOptimization, DOFluid>
    {
        public DOFluid()
        {
            _Owner = new EFOwnership<DisplacementOptimization, DOFluid>(this, CustomFluidInHole<DisplacementOptimization, DOFluid>.ownerProperty, t => t.FluidsToBePumped);
        }
        protected override void UpdatePosition(int value)
        {
            Owner.FluidsToBePumped.ChangePosition(this, value);
        }
        public override string ToString()
        {
            return string.Format("{0} - {1} {2}", base.ToString(),
                Volume, Domain.GetCurrentOUMSymbol(base.Context, (long)OilUnitsManager.Parameter.Volume));
        }
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Only a Volume change resets the owner's Modes list; Reset with index -1 tells
            // listeners to reread the whole list.
            if (aProperty.PropertyName.Equals(nameof(Volume)))
                Owner.Modes.OnListChanged(ListChangedType.Reset, -1);
        }
        internal override System.Collections.Generic.List<FluidProperties> GetAvailableFluids()
        {
            System.Collections.Generic.List<FluidProperties> lResult = new System.Collections.Generic.List<FluidProperties>();
            Owner.Owner.MudInHole.ToList().ForEach(t => lResult.Add(t));
            return lResult;
        }
    }
}
