/*
 * Holds the speed modes of a Tripping and is bound to its _Modes collection; a setter gives each
 * added mode its owner. A new mode starts with its bottom at the deeper of the trip's start and
 * end depths. Every list change first raises OperationDuration, since that duration sums the
 * modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using System.Collections;

namespace SimulatorModel
{
    public class SpeedModes : EFList<Tripping, SpeedMode>
    {
        private static Expression<Func<Tripping, ICollection<SpeedMode>>> tsProperty = (t => t._Modes);
 
        public SpeedModes(Tripping aOwner)
            : base(aOwner, tsProperty, (t, v) => { t.Owner = v; })
        { }
 
        protected override void FillNew(SpeedMode aChild)
        {
            aChild._Bottom = Math.Max(Owner._ToDepth, Owner._FromDepth);
        }
 
        public override void OnListChanged(System.ComponentModel.ListChangedType aChangedType, int aIndex)
        {
            Owner._PropertyChanged("OperationDuration");
            base.OnListChanged(aChangedType, aIndex);
        }
    }
}
