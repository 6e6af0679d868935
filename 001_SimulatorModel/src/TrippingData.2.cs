/*
 * Row of tripping data for an IntervalDrillingMap at one bit depth and mud weight, kept in its
 * _TrippingDataVsBitDepth list. Bit depth and mud weight convert through the fixed domain ids 1000
 * and 12000. ECDMargin is a SetOfValues in domain 12000 whose setter reads into the existing
 * instance. The trip type is stored raw and exposed read-only.
 */
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;

namespace SimulatorModel
{
    public class TrippingData : CustomEFObject
    {
        /// <summary>
        /// Shares domain 12000 with MudWeight, so its four values are converted the same way.
        /// </summary>
        private SetOfValues ecdMargin = new SetOfValues(12000);

        public TrippingData()
        {
            _Owner = new EFOwnership<IntervalDrillingMap, TrippingData>(this, ownerProperty, childsListProperty);
        }

        #region EFCore
        [Browsable(false), NotMapped]
        public EFOwnership<IntervalDrillingMap, TrippingData> _Owner { get; set; }

        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

        [Browsable(false)]
        public IntervalDrillingMap Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        #endregion

        [Browsable(false)]
        public double _BitDepth { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public double BitDepth
        {
            get { return GetMeasured(() => _BitDepth, 1000); }
            set { SetMeasured(BitDepth, value, v => _BitDepth = v, 1000); }
        }

        [Browsable(false)]
        public double _MudWeight { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        public double MudWeight
        {
            get { return GetMeasured(() => _MudWeight, 12000); }
            set { SetMeasured(MudWeight, value, v => _MudWeight = v, 12000); }
        }

        [Browsable(false)]
        public TypeOfTripping _TypeOfTrip { get; set; }

        /// <summary>
        /// Read-only; change the trip type through _TypeOfTrip.
        /// </summary>
        [NotMapped]
        public TypeOfTripping TypeOfTrip { get { return _TypeOfTrip; } }

        public SetOfValues ECDMargin 
        { 
            get { return ecdMargin; }
            // Keeps the domain 12000 instance and reads the incoming values into it.
            set { ecdMargin.ReadFrom(value); }
        }

        protected static new System.Linq.Expressions.Expression<Func<TrippingData, IntervalDrillingMap>> ownerProperty = t => t.Owner;

        private static Func<IntervalDrillingMap, IList<TrippingData>> childsListProperty = t => t._TrippingDataVsBitDepth;
    }


}
