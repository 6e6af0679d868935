/*
 * Pumping mode owned by a Displacement: its constructor binds ownership to the owner's Modes
 * collection, and changes to TurnOnAfter or FlowRate are passed up as OperationDuration and Modes
 * notices on that owner.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.ComponentModel;

namespace SimulatorModel
{
    public class PumpingMode : CustomPumpingMode<Displacement, PumpingMode>
    {
        public PumpingMode() : base() 
        {
            _Owner = new EFOwnership<Displacement, PumpingMode>(this, ownerProperty, (t) => t.Modes);
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (!notificationsLocked)
            {
                if (aProperty.PropertyName.Equals("TurnOnAfter") || aProperty.PropertyName.Equals("FlowRate"))
                {
                    if (Owner != null)
                    {
                        Owner._PropertyChanged(new SkipItemChanged("OperationDuration"));
                        Owner._PropertyChanged(new SkipItemChanged("Modes"));
                    }
                }
            }
        }
    }
}
