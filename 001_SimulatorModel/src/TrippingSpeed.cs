/*
 * Speed values for one trip type of an IntervalDrillingMap, held in its _TrippingSpeeds list. The
 * four numbers sit in a SetOfValues built with domain id 19000, and the Values setter reads into
 * that instance instead of replacing it. ToString shows the trip type's name.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;

namespace SimulatorModel
{
    public class TrippingSpeed : CustomEFObject
    {
        /// <summary>
        /// Created with the field, so Values has an instance from construction on.
        /// </summary>
        private SetOfValues values = new SetOfValues(19000);

        public TrippingSpeed()
        {
            // The ownership pairs the Owner selector with the owner's _TrippingSpeeds list.
            _Owner = new EFOwnership<IntervalDrillingMap, TrippingSpeed>(this, ownerProperty, childsListProperty);
        }

        #region EFCore
        [Browsable(false), NotMapped]
        public EFOwnership<IntervalDrillingMap, TrippingSpeed> _Owner { get; set; }

        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

        [Browsable(false)]
        public IntervalDrillingMap Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        #endregion

        [Browsable(false)]
        public TypeOfTripping _TypeOfTrip { get; set; }

        /// <summary>
        /// Read-only view; assign _TypeOfTrip to change it.
        /// </summary>
        [NotMapped]
        public TypeOfTripping TypeOfTrip { get { return _TypeOfTrip; } }

        public SetOfValues Values
        {
            get { return values; }
            set { values.ReadFrom(value); }
        }

        #region Object methods
        public override string ToString()
        {
            return _TypeOfTrip.GetName();
        }
        
        #endregion

        protected static new System.Linq.Expressions.Expression<Func<TrippingSpeed, IntervalDrillingMap>> ownerProperty = t => t.Owner;

        private static Func<IntervalDrillingMap, IList<TrippingSpeed>> childsListProperty = t => t._TrippingSpeeds;
    }


}
