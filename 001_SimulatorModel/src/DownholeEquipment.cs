/*
 * Models downhole equipment items. Each one is named and holds exactly one pressure-loss converter
 * as a single child. The abstract base builds the child holder in its constructor and, when
 * filling a new object, attaches a check-point converter by default. The converter's
 * back-reference is set through a static setter. RefDownholeEquipment adds nothing, while
 * DSDownholeEquipment also belongs to a DrillString and registers in that string's
 * _DownholeEquipment list.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Properties = SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.DownholeEquipment))]
    public abstract class DownholeEquipment : CustomEFObject
    {
        public DownholeEquipment()
        {
            _Converter = new EFSingleChild<DownholeEquipment, CustomPressureLossConverter>(
                this, convertorProperty, ownerSetter, false);
        }

        [Browsable(false)]
        [MaxLength(450)]
        public string _Name { get; set; }
        /// <summary>
        /// A name is required by validation.
        /// </summary>
        [NotMapped]
        [EFCore.ValidationExt.Required]
        public string Name { get { return _Name; } set { SetValue(Name, value, v => _Name = v); } }

        [Browsable(false)]
        public EFSingleChild<DownholeEquipment, CustomPressureLossConverter> _Converter { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Converter")]
        [EFCore.ValidationExt.Required]
        public CustomPressureLossConverter Converter { get { return _Converter.Child; } }

        /// <summary>
        /// Adds a saved CheckPointsConverter as the default, so Converter is not empty after a new
        /// item is filled.
        /// </summary>
        public override void FillNew()
        {
            _Converter.AddChild(typeof(CheckPointsConverter), saveChanges: true);
        }

        /// <summary>
        /// The single child is exposed as a collection here; CustomPressureLossConverter's
        /// childsListProperty reads the same _Converter as a list.
        /// </summary>
        private static Expression<Func<DownholeEquipment, System.Collections.Generic.ICollection<CustomPressureLossConverter>>>
                   convertorProperty = t => t._Converter;

        private static Action<CustomPressureLossConverter, DownholeEquipment> ownerSetter = (t, v) => { t.Owner = v; };
    }

    public class RefDownholeEquipment : DownholeEquipment
    {
        public RefDownholeEquipment() { }
    }

    public class DSDownholeEquipment : DownholeEquipment
    {
        public DSDownholeEquipment()
        {
            _Owner = new EFOwnership<DrillString, DSDownholeEquipment>(this, ownerProperty, childsListProperty);
        }

        /// <summary>
        /// Persisted in the DrillStringId column with a non-unique index, so many items can share
        /// one drill string.
        /// </summary>
        [Browsable(false)]
        [Column("DrillStringId")]
        [System.ComponentModel.DataAnnotations.Schema.Index("IX_DownholeEquipment_DrillStringId", 1, IsUnique = false)]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        [NotMapped]
        [Browsable(false)]
        public EFOwnership<DrillString, DSDownholeEquipment> _Owner { get; private set; }

        public DrillString Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        private static Expression<Func<DSDownholeEquipment, DrillString>>
                   ownerProperty = t => t.Owner;

        private static Func<DrillString, System.Collections.Generic.IList<DSDownholeEquipment>>
                                   childsListProperty = t => t._DownholeEquipment;
    }
}
