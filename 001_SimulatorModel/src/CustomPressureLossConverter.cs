/*
 * Base pressure-loss converter owned by one DownholeEquipment and linked through EFOwnership to
 * that equipment's _Converter holder. Here GetPressureLoss always returns zero and Description is
 * empty, so equipment using this exact class adds no loss. Subclasses override both to work from
 * flow rate, rheology model, mud weight and Fann readings.
 */
using CalcLibrary.Hydraulic;
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class CustomPressureLossConverter : CustomEFObject
    {
        public CustomPressureLossConverter()
        {
            _Owner = new EFOwnership<DownholeEquipment, CustomPressureLossConverter>(this, ownerProperty, childsListProperty);
        }

        /// <summary>
        /// Not marked NotMapped, unlike _Owner, so this is the persisted owner id; the value itself
        /// lives in _Owner.
        /// </summary>
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DownholeEquipment, CustomPressureLossConverter> _Owner { get; private set; }

        public DownholeEquipment Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        private static Expression<Func<CustomPressureLossConverter, DownholeEquipment>>
            ownerProperty = t => t.Owner;

        private static Func<DownholeEquipment, System.Collections.Generic.IList<CustomPressureLossConverter>>
            childsListProperty = t => t._Converter;

        public virtual double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight, IRPMData aFannReadings)
        {
            return 0;
        }
        public virtual string Description { get { return string.Empty; } }
    }
}
