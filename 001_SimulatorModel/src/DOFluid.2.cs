/*
 * Holds one fluid in a DisplacementOptimization's pumping list and registers itself with the
 * owner's FluidsToBePumped collection when constructed. Reordering is forwarded to that
 * collection. A Volume change resets the owner's Modes list. The fluids offered for selection are
 * copied from the mud in hole of the owner's own owner.
 */
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    /// <summary>
    /// Флюид
    /// </summary>
    public class DOFluid : CustomFluidInHole<DisplacementOptimization, DOFluid>
    {
        public DOFluid()
            : base()
        {
            // Binds ownership to the owner's FluidsToBePumped list, so both Owner and the
            // reordering in UpdatePosition act on that list.
            _Owner = new EFOwnership<DisplacementOptimization, DOFluid>(this, ownerProperty, t => t.FluidsToBePumped);
        }


        protected override void UpdatePosition(int value)
        {
            Owner.FluidsToBePumped.ChangePosition(this, value);
        }

        public override string ToString()
        {
            // Appends the volume and the current unit symbol from Domain to the base text.
            return string.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(Context, 5000));
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            if (aProperty.PropertyName.Equals("Volume"))
            {
                //Чтобы все время пересчитывался итоговый объем
                Owner.Modes.OnListChanged(ListChangedType.Reset, -1);
            }
        }


        internal override List<FluidProperties> GetAvailableFluids()
        {
            List<FluidProperties> lResult = new List<FluidProperties>();
            // Copies every MudInHole entry of the owner's owner into a new list, so adding to or
            // removing from the returned list leaves MudInHole unchanged.
            Owner.Owner.MudInHole.ToList().ForEach(t =>
            {
                lResult.Add(t);
            });
            return lResult;
        }
    }
}
