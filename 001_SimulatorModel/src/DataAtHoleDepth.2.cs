/*
 * Entity holding values at one hole depth for an IntervalDrillingMap, stored in its
 * _DataVsHoleDepth list through EFOwnership. The underscored fields are the stored raw values, and
 * the NotMapped properties convert them with GetMeasured and SetMeasured for a given domain id.
 * OWMin and OWMax derive a density window from pore and fracture equivalent density, narrowed on
 * each side by the owner's _ECDSafetyMargin. Four SetOfValues groups are created in the
 * constructor, and their setters read into those instances.
 */
using System;
using EFCore;
using System.ComponentModel;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;
using System.Collections.Generic;
namespace SimulatorModel
{
    public class DataAtHoleDepth : CustomEFObject, IComparable<DeviationSurvey>
    {
        public DataAtHoleDepth()
        {
            // Passing childsListProperty ties this row to the owner's _DataVsHoleDepth list.
            _Owner = new EFOwnership<IntervalDrillingMap, DataAtHoleDepth>(this, ownerProperty, childsListProperty);
            // Each group is built with the Velocity domain so its Value1 to Value4 are converted
            // as velocities.
            ds_POOH = new SetOfValues(SimulatorContext.DomainIds.Velocity);
            ds_RIH = new SetOfValues(SimulatorContext.DomainIds.Velocity);
            casing_Running_CE = new SetOfValues(SimulatorContext.DomainIds.Velocity);
            casing_Running_OE = new SetOfValues(SimulatorContext.DomainIds.Velocity);
        }

        #region EFCore
        [Browsable(false), NotMapped]
        public EFOwnership<IntervalDrillingMap, DataAtHoleDepth> _Owner { get; set; }

        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

        [Browsable(false)]
        public IntervalDrillingMap Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        [Browsable(false)]
        public double _MD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "MD")]
        public double MD
        {
            get { return GetMeasured(() => _MD, SimulatorContext.DomainIds.DepthAndLength); }
            set { SetMeasured(MD, value, v => _MD = v, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double _TVD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "TVD")]
        public double TVD
        {
            get { return GetMeasured(() => _TVD, SimulatorContext.DomainIds.DepthAndLength); }
            set { SetMeasured(TVD, value, v => _TVD = v, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double _PoreEqDensity { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PoreEqDensity")]
        public double PoreEqDensity
        {
            // Read-only in display units; the stored value is written through _PoreEqDensity.
            get { return GetMeasured(() => _PoreEqDensity, SimulatorContext.DomainIds.Density); }
        }
        
        [Browsable(false)]
        public double _FractureEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FractureEqDensity")]
        public double FractureEqDensity
        {
            get { return GetMeasured(_FractureEqDensity, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)]
        public double _OWMin
        {
            // Lower bound in stored units, and it needs Owner set; e.g. pore 1.10 plus margin 0.05
            // gives 1.15.
            get { return _PoreEqDensity + Owner._ECDSafetyMargin; }
        }

        [DisplayNameRes(typeof(Resources), "OWMin")]
        public double OWMin
        {
            get { return GetMeasured(_OWMin, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)]
        public double _OWMax
        {
            // Upper bound, fracture density minus the margin; e.g. 1.60 - 0.05 = 1.55. A large
            // enough margin puts it below _OWMin.
            get { return _FractureEqDensity - Owner._ECDSafetyMargin; }
        }

        [DisplayNameRes(typeof(Resources), "OWMax")]
        public double OWMax
        {
            get { return GetMeasured(_OWMax, SimulatorContext.DomainIds.Density); }
        }

        SetOfValues ds_RIH;
        public SetOfValues DS_RIH
        {
            get { return ds_RIH; }
            // Keeps the instance built in the constructor and reads the incoming values into it.
            set { ds_RIH.ReadFrom(value); }
        }

        SetOfValues ds_POOH;
        public SetOfValues DS_POOH
        {
            get { return ds_POOH; }
            set { ds_POOH.ReadFrom(value); }
        }

        SetOfValues casing_Running_CE;
        public SetOfValues Casing_Running_CE
        {
            get { return casing_Running_CE; }
            set { casing_Running_CE.ReadFrom(value); }
        }

        SetOfValues casing_Running_OE;
        public SetOfValues Casing_Running_OE
        {
            get { return casing_Running_OE; }
            set { casing_Running_OE.ReadFrom(value); }
        }

        
        #endregion

        #region IComparable
        /// <summary>
        /// Orders by stored measured depth against a DeviationSurvey rather than another
        /// DataAtHoleDepth; other must be non-null.
        /// </summary>
        public int CompareTo(DeviationSurvey other)
        {
            return _MD.CompareTo(other._MD);
        }
        #endregion

        /// <summary>
        /// Hides an inherited ownerProperty with this type's owner selector, which the constructor
        /// passes to EFOwnership.
        /// </summary>
        protected static new System.Linq.Expressions.Expression<Func<DataAtHoleDepth, IntervalDrillingMap>> ownerProperty = t => t.Owner;
             
        private static Func<IntervalDrillingMap, IList<DataAtHoleDepth>> childsListProperty = t => t._DataVsHoleDepth;
    }
}
