/*
 * Models a pumping mode of a displacement optimization and registers it in its owner's Modes list.
 * A change to its volume or flow rate tells the owner that EstimatedDuration and Modes changed,
 * then asks it to recompute ECD data.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.Linq;

namespace SimulatorModel
{
    public class DOPumpingMode : CustomPumpingMode<DisplacementOptimization, DOPumpingMode>
    {
        public DOPumpingMode()
        {
            _Owner = new EFOwnership<DisplacementOptimization, DOPumpingMode>(this,
                CustomPumpingMode<DisplacementOptimization, DOPumpingMode>.ownerProperty, (t) => t.Modes);
        }
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            switch (aProperty.PropertyName)
            {
                case nameof(Volume):
                case nameof(FlowRate):
                    Owner._PropertyChanged("EstimatedDuration");
                    Owner._PropertyChanged("Modes");
                    Owner.RefreshECDData(null, null);
                    break;
            }
            // For any mode except the last one, a volume change also raises ItemChanged at the
            // last index, so listeners reread the final mode.
            if (aProperty.PropertyName.Equals(nameof(Volume)) && !ReferenceEquals(this, Owner.Modes.LastOrDefault()))
                Owner.Modes.OnListChanged(ListChangedType.ItemChanged, Owner.Modes.Count - 1);
        }
    }
}
