/*
 * Models tripping results for an interval drilling map. IDMCasingLink lets the map pick its casing
 * from the drill strings of the map's own owner. TrippingSpeed keeps one set of speeds per type of
 * trip, and TrippingData keeps an ECD margin set for one bit depth, mud weight and trip type.
 * TrippingSummary is not stored; its Read method groups the map's TrippingData rows by bit depth
 * and mud weight, so each group shows the running in, pulling out and both casing running results
 * side by side.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.Linq;
using System.Collections.Generic;
using CalcLibrary;

namespace SimulatorModel
{
    public class IDMCasingLink : EFLink<IntervalDrillingMap, DrillString>
    {
        public IDMCasingLink(IntervalDrillingMap aOwner) : base(aOwner, dsProperty) { }

        public override List<DrillString> AvailableEntities
        {
            get
            {
                // Builds a fresh list on each read from the owner's owner and keeps only strings
                // whose column type is casing; it throws if either owner is not set.
                return Owner.Owner.DrillStrings.Where(t => t._ColumnType == ColumnType.CasingString).ToList();
            }
        }

        /// <summary>
        /// Tells the link base which property of the map holds the chosen casing.
        /// </summary>
        static System.Linq.Expressions.Expression<Func<IntervalDrillingMap, DrillString>> dsProperty = t => t._Casing;
    }

    public class TrippingSpeed : CustomEFObject
    {
        /// <summary>
        /// The field is created with its domain number and never replaced; the Values setter copies
        /// into it.
        /// </summary>
        SetOfValues values = new SetOfValues(SimulatorContext.DomainIds.Velocity);

        public TrippingSpeed()
        {
            _Owner = new EFOwnership<IntervalDrillingMap, TrippingSpeed>(this, ownerProperty, childsListProperty);
        }

        #region Propeties
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, TrippingSpeed> _Owner { get; set; }

        [Browsable(false)]
        public Nullable<long> OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }

        [Browsable(false)]
        public IntervalDrillingMap Owner
        {
            get
            {
                return _Owner.Owner;
            }
            set
            {
                _Owner.Owner = value;
            }
        }

        [Browsable(false)]
        public TypeOfTripping _TypeOfTrip { get; set; }

        [NotMapped]
        public TypeOfTripping TypeOfTrip { get { return _TypeOfTrip; } }

        public SetOfValues Values { get { return values; } set { values.ReadFrom(value); } }
        #endregion

        public override string ToString()
        {
            // The shown text comes from the trip type's GetName, so lists of speeds are labelled
            // by trip type.
            return TypeOfTrip.GetName();
        }

        #region Справочник принадлежности
        protected static System.Linq.Expressions.Expression<Func<TrippingSpeed, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        static Func<IntervalDrillingMap, System.Collections.Generic.IList<TrippingSpeed>> childsListProperty = t => { return t._TrippingSpeeds; };
        #endregion
    }

    public class TrippingData : CustomEFObject
    {
        /// <summary>
        /// Holds the ECD margins for this bit depth and trip type, under a different domain number
        /// from the speed sets.
        /// </summary>
        SetOfValues ecdMargin = new SetOfValues(SimulatorContext.DomainIds.Density);

        public TrippingData()
        {
            _Owner = new EFOwnership<IntervalDrillingMap, TrippingData>(this, ownerProperty, childsListProperty);
        }

        #region Propeties
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, TrippingData> _Owner { get; set; }

        [Browsable(false)]
        public Nullable<long> OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }

        [Browsable(false)]
        public IntervalDrillingMap Owner
        {
            get
            {
                return _Owner.Owner;
            }
            set
            {
                _Owner.Owner = value;
            }
        }

        [Browsable(false)]
        public Double _BitDepth { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public Double BitDepth
        {
            get
            {
                return GetMeasured(() => _BitDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(BitDepth, value, v => { _BitDepth = v; }, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public Double _MudWeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        public Double MudWeight
        {
            get
            {
                return GetMeasured(() => _MudWeight, SimulatorContext.DomainIds.Density);
            }
            set
            {
                SetMeasured(MudWeight, value, v => { _MudWeight = v; }, SimulatorContext.DomainIds.Density);
            }
        }

        [Browsable(false)]
        public TypeOfTripping _TypeOfTrip { get; set; }

        [NotMapped]
        public TypeOfTripping TypeOfTrip { get { return _TypeOfTrip; } }

        public SetOfValues ECDMargin { get { return ecdMargin; } set { ecdMargin.ReadFrom(value); } }
        #endregion

        #region Справочник принадлежности
        protected static System.Linq.Expressions.Expression<Func<TrippingData, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        /// <summary>
        /// Rows join the owner's _TrippingDataVsBitDepth list, which TrippingSummary.Read walks.
        /// </summary>
        static Func<IntervalDrillingMap, System.Collections.Generic.IList<TrippingData>> childsListProperty = t => { return t._TrippingDataVsBitDepth; };
        #endregion
    }

    /// <summary>
    /// Not mapped: summaries are built on demand from stored TrippingData rows and never saved.
    /// </summary>
    [NotMapped]
    public class TrippingSummary : CustomEFObject
    {
        [Browsable(false)]
        public Double _BitDepth { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public Double BitDepth
        {
            get
            {
                return GetMeasured(() => _BitDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
            set
            {
                SetMeasured(BitDepth, value, v => { _BitDepth = v; }, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public Double _MudWeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        public Double MudWeight
        {
            get
            {
                return GetMeasured(() => _MudWeight, SimulatorContext.DomainIds.Density);
            }
            set
            {
                SetMeasured(MudWeight, value, v => { _MudWeight = v; }, SimulatorContext.DomainIds.Density);
            }
        }

        /// <summary>
        /// Each slot holds the TrippingData for one trip type in this group, or null when the map
        /// has no row of that type for it.
        /// </summary>
        public TrippingData RIH { get; private set; }
        public TrippingData POOH { get; private set; }
        public TrippingData CasingRunning { get; private set; }
        public TrippingData CasingRunning_OE { get; private set; }

        /// <summary>
        /// Walks the rows in order and searches the result list for a summary with exactly equal
        /// base-unit bit depth and mud weight, adding one the first time a pair is seen. The output
        /// keeps first-appearance order, and the search makes the work grow with the square of the
        /// row count. For example, rows (1000, 1.2, RIH), (1000, 1.2, POOH) and (1500, 1.2, RIH)
        /// give two summaries, the first with RIH and POOH set. A later row of the same type
        /// overwrites the earlier one, and values that differ only by rounding form separate
        /// groups.
        /// </summary>
        public static IList<TrippingSummary> Read(IntervalDrillingMap dataSource)
        {
            var result = new List<TrippingSummary>();

            foreach (var item in dataSource.TrippingDataVsBitDepth)
            {
                var existItem = result.FirstOrDefault(t => t._BitDepth == item._BitDepth && t._MudWeight == item._MudWeight);

                if (existItem == null)
                {
                    existItem = new TrippingSummary();
                    existItem._BitDepth = item._BitDepth;
                    existItem._MudWeight = item._MudWeight;
                    result.Add(existItem);
                }

                // A row of any other trip type is ignored, though its group has already been
                // created.
                switch (item._TypeOfTrip)
                {
                    case TypeOfTripping.RIH:
                        existItem.RIH = item;
                        break;
                    case TypeOfTripping.POOH:
                        existItem.POOH = item;
                        break;
                    case TypeOfTripping.CasingRun:
                        existItem.CasingRunning = item;
                        break;
                    case TypeOfTripping.CasingRun_OE:
                        existItem.CasingRunning_OE = item;
                        break;
                }
            }
            return result;
        }
    }
}
