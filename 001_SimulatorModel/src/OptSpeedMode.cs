/*
 * A tripping-speed mode owned by a TrippingOptimization that pushes its own property changes up to
 * the owner, so durations, the mode list and ECD data refresh.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class OptSpeedMode : CustomTrippingMode<TrippingOptimization, OptSpeedMode>
    {
        public OptSpeedMode()
        {
            _Owner = new EFOwnership<TrippingOptimization, OptSpeedMode>(this, ownerProperty, t => t.Modes);
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (Owner == null) return;
            string propName = aProperty.PropertyName;

            if (propName.Equals("Bottom") || propName.Equals("Velocity") || propName.Equals("FlowRate"))
            {
                Owner._PropertyChanged("EstimatedDuration");
                Owner._PropertyChanged("Modes");
                Owner.RefreshECDData(null, null);
            }

            // When Bottom moves on any mode other than the last, an ItemChanged event is raised
            // for the last mode's index so that bindings redraw that item as well.
            if (propName.Equals("Bottom") && this != Owner.Modes.LastOrDefault())
            {
                Owner.Modes.OnListChanged(ListChangedType.ItemChanged, Owner.Modes.Count - 1);
            }
        }
    }
}
