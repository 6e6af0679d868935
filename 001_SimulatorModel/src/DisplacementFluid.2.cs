/*
 * Represents one fluid in a displacement's pumping list, owned by a Displacement through its
 * FluidsToBePumped collection. Any property change on a fluid tells the owner that its duration
 * and mode list must refresh, because mode volumes and durations depend on the total fluid volume.
 */
using System.Collections.Generic;
using System.Linq;
using EFCore;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using CalcLibrary;

namespace SimulatorModel
{
    public class DisplacementFluid : CustomFluidInHole<Displacement, DisplacementFluid>
    {
        public DisplacementFluid()
        {
            // Links the ownership to FluidsToBePumped so that assigning an owner places the fluid
            // in that list.
            this._Owner = new EFOwnership<Displacement, DisplacementFluid>(this, ownerProperty, t => t.FluidsToBePumped);
        }

        protected override void UpdatePosition(int value)
        {
            // Reordering is done by the owner's list, since fluid order decides which fluid is
            // pumped first in AddMudData.
            Owner.FluidsToBePumped.ChangePosition(this, value);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(Context, 5000));
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // A fluid not yet attached to a displacement raises nothing on an owner.
            if (Owner != null)
            {
                Owner._PropertyChanged("OperationDuration");
                Owner.Modes.OnListChanged(ListChangedType.Reset, -1);
            }
        }

        internal override List<FluidProperties> GetAvailableFluids()
        {
            List<FluidProperties> lResult = new List<FluidProperties>();
            (Owner.DrillingProcess as ProjectDrillingProcess).Project.MudInHole.ToList().ForEach(t => lResult.Add(t));
            return lResult;
        }
    }
}
