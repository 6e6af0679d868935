/*
 * Holds a displacement's pumping modes and keeps them consistent when the list changes. After
 * every change, the first mode is forced to start at zero pumped volume and the owner is told that
 * its duration and modes changed. New modes get a start volume past the current largest one.
 */
using System;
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
    public class DisplacementModes : EFCore.EFList<Displacement, PumpingMode>
    {
        public DisplacementModes(Displacement aOwner, Expression<Func<Displacement, ICollection<PumpingMode>>> aChildProperty, Action<PumpingMode, Displacement> aSetter)
            : base(aOwner, aChildProperty, aSetter)
        { }
        public override void OnListChanged(System.ComponentModel.ListChangedType aChangedType, int aIndex)
        {
            base.OnListChanged(aChangedType, aIndex);
            // Forcing the first stage to start at 0 means pumping always begins with a defined
            // mode. It goes through the public setter, so the usual change notifications fire.
            if (this.FirstOrDefault() != null && this.FirstOrDefault()._TurnOnAfter > 0)
            {
                this.FirstOrDefault().TurnOnAfter = 0;
            }
            Owner._PropertyChanged("OperationDuration");
            Owner._PropertyChanged("Modes");
        }

        protected override void FillNew(PumpingMode aChild)
        {
            base.FillNew(aChild);
            // Only when more than one mode is listed, the new start is one volume unit, converted
            // by UnitSystem.ToSource, above the largest existing start, so that starts stay
            // distinct.
            if (Owner.Modes.Count > 1)
                aChild._TurnOnAfter = Owner.Modes.Max(t => t._TurnOnAfter) + UnitSystem.ToSource(1, SimulatorContext.DomainIds.Volume);
        }
    }
}
