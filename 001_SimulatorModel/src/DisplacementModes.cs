/*
 * Holds a displacement's pumping modes. After every list change it forces the first mode to start
 * at zero volume and tells the owner that its duration and modes changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
	public class DisplacementModes : EFList<Displacement, PumpingMode>
	{
		public DisplacementModes(Displacement aOwner, Expression<Func<Displacement, System.Collections.Generic.ICollection<PumpingMode>>>
		                                        aChildProperty, Action<PumpingMode, Displacement> aSetter) : base(aOwner, aChildProperty, aSetter)
		{
		}
		
		public override void OnListChanged(ListChangedType aChangedType, int aIndex)
		{
			base.OnListChanged(aChangedType, aIndex);
			// Goes through the TurnOnAfter setter so that the reset is itself notified; a first
			// start at or below zero is left unchanged.
			if (this.FirstOrDefault() != null && this.FirstOrDefault()._TurnOnAfter > 0) this.FirstOrDefault().TurnOnAfter = 0;
			Owner._PropertyChanged("OperationDuration");
			Owner._PropertyChanged("Modes");
		}

		protected override void FillNew(PumpingMode aChild)
		{
			base.FillNew(aChild);
			// With more than one mode, a new mode starts one displayed volume unit above the
			// highest existing start, e.g. starts of 0 and 20 give 21.
			if (Owner.Modes.Count > 1) aChild._TurnOnAfter = Owner.Modes.Max(t => t._TurnOnAfter) + UnitSystem.ToSource(1d, 5000L);
		}
	}
}
