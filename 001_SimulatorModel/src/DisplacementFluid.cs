/*
 * A fluid entry in a displacement's pumping list, owned through the owner's FluidsToBePumped. Any
 * property change on it makes the owner re-announce its duration and reset its mode list, because
 * mode volumes and durations depend on the total of the fluid volumes. Its text adds the volume
 * with the current unit symbol.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	public class DisplacementFluid : CustomFluidInHole<Displacement, DisplacementFluid>
	{
		public DisplacementFluid()
		{
			_Owner = new EFOwnership<Displacement, DisplacementFluid>(this, ownerProperty, t => t.FluidsToBePumped);
		}

		protected override void UpdatePosition(int value)
		{
			// Reordering is delegated to the owner's list, which holds the positions.
			Owner.FluidsToBePumped.ChangePosition(this, value);
		}

		public override string ToString()
		{
			return string.Format("{0} - {1} {2}", base.ToString(), Volume, Domain.GetCurrentOUMSymbol(Context, 5000L));
		}

		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			base._PropertyChanged(aProperty);
			if (Owner != null)
			{
				Owner._PropertyChanged("OperationDuration");
				Owner.Modes.OnListChanged(ListChangedType.Reset, -1);
			}
		}

		/// <summary>
		/// Requires the owner's process to be a ProjectDrillingProcess, because the cast throws
		/// otherwise; the choices offered are the project's muds in hole.
		/// </summary>
		internal override List<FluidProperties> GetAvailableFluids()
		{
			var lResult = new List<FluidProperties>();
			((ProjectDrillingProcess)Owner.DrillingProcess).Project.MudInHole.ToList().ForEach(t => lResult.Add(t));
			return lResult;
		}
	}
}
