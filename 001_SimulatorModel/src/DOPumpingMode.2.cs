/*
 * Holds one pumping mode of a DisplacementOptimization and keeps the owner's derived data in step
 * with edits. A change to Volume or FlowRate raises change notices for the owner's
 * EstimatedDuration and Modes and refreshes its ECD data. A Volume change on any mode except the
 * last also signals an item change for the last index of Modes.
 */
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    /// <summary>
    /// Режим промывки - закачка собственно жидкости
    /// </summary>
    public class DOPumpingMode : CustomPumpingMode<DisplacementOptimization, DOPumpingMode>
    {
        public DOPumpingMode()
        {
            _Owner = new EFOwnership<DisplacementOptimization, DOPumpingMode>(this, ownerProperty, t => t.Modes);
        }


        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Until an owner is attached there is nothing to refresh, and every call below goes
            // through Owner.
            if (Owner == null) return;

            switch (aProperty.PropertyName)
            {
                case "Volume":
                case "FlowRate":
                    Owner._PropertyChanged("EstimatedDuration");
                    Owner._PropertyChanged("Modes");

                    Owner.RefreshECDData(null, null);
                    break;
            }

            // Only the last index is reported, and nothing fires when the edited mode is itself
            // last; with three modes, editing the first raises ItemChanged for index 2.
            if (aProperty.PropertyName.Equals("Volume") && this != Owner.Modes.LastOrDefault())
            {
                //Значение изменилось - пусть обновятся последующие
                Owner.Modes.OnListChanged(ListChangedType.ItemChanged, Owner.Modes.Count - 1);
            }
        }
    }
}
