/*
 * Stores the results at one measured hole depth of an interval drilling map: measured and true
 * vertical depth, pore and fracture equivalent densities, the operating window derived from them,
 * and four sets of values for running drill string and casing. Backing fields hold base units for
 * Entity Framework, and the public properties convert through GetMeasured and SetMeasured. The
 * four SetOfValues objects are created once in the constructor with one domain number and are
 * filled in place by their setters. Rows belong to the owning map's _DataVsHoleDepth list through
 * EFOwnership and compare against deviation surveys by measured depth.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;


namespace SimulatorModel
{

    public class DataAtHoleDepth : CustomEFObject, IComparable<DeviationSurvey>
  {
        public DataAtHoleDepth()
        {
            _Owner = new EFOwnership<IntervalDrillingMap, DataAtHoleDepth>( this, ownerProperty, childsListProperty);
            // These objects are created here, not left null, so the property getters never return
            // null and the setters have an object to copy into.
            ds_POOH = new SetOfValues(19000);
            ds_RIH = new SetOfValues(19000);
            casing_Running_CE = new SetOfValues(19000);
            casing_Running_OE = new SetOfValues(19000);
        }

        #region Output
        SetOfValues ds_RIH;
        SetOfValues ds_POOH;
        SetOfValues casing_Running_CE;
        SetOfValues casing_Running_OE;
        #endregion

        #region Propeties
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, DataAtHoleDepth> _Owner { get; set; }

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
        public Double _MD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MD")]
        public Double MD
        {
            get
            {
                return GetMeasured(() => _MD, 1000);
            }
            set
            {
                SetMeasured(MD, value, v => { _MD = v; }, 1000);
            }
        }

        [Browsable(false)]
        public Double _TVD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TVD")]
        public Double TVD
        {
            get
            {
                return GetMeasured(() => _TVD, 1000);
            }
            set
            {
                SetMeasured(TVD, value, v => { _TVD = v; }, 1000);
            }
        }

        [Browsable(false)]
        public Double _PoreEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PoreEqDensity")]
        public Double PoreEqDensity
        {
            get
            {
                return GetMeasured(() => _PoreEqDensity, 12000);
            }
        }

        [Browsable(false)]
        public Double _FractureEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FractureEqDensity")]
        public Double FractureEqDensity
        {
            get
            {
                return GetMeasured(_FractureEqDensity, 12000);
            }
        }

        [Browsable(false)]
        public Double _OWMin { get { return _PoreEqDensity + Owner._ECDSafetyMargin; } }
        [DisplayNameRes(typeof(Properties.Resources), "OWMin")]
        public Double OWMin { get { return GetMeasured(_OWMin, 12000); } }

        [Browsable(false)]
        public Double _OWMax { get { return _FractureEqDensity - Owner._ECDSafetyMargin; } }
        [DisplayNameRes(typeof(Properties.Resources), "OWMax")]
        public Double OWMax { get { return GetMeasured(_OWMax, 12000); } }


        #region Output
        public SetOfValues DS_RIH
        {
            get { return ds_RIH; }
            // ReadFrom copies into the existing object instead of swapping the reference, so the
            // instance made in the constructor stays in place.
            set { ds_RIH.ReadFrom(value); }
        }
        public SetOfValues DS_POOH
        {
            get { return ds_POOH; }
            set { ds_POOH.ReadFrom(value); }
        }

        public SetOfValues Casing_Running_CE
        {
            get
            {
                return casing_Running_CE;
            }

            set { casing_Running_CE.ReadFrom(value); }
        }

        public SetOfValues Casing_Running_OE
        {
            get
            {
                return casing_Running_OE;
            }
            set { casing_Running_OE.ReadFrom(value); }
        }
        #endregion

        #endregion

        #region Справочник принадлежности
        protected static System.Linq.Expressions.Expression<Func<DataAtHoleDepth, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        static Func<IntervalDrillingMap, System.Collections.Generic.IList<DataAtHoleDepth>> childsListProperty = t => { return t._DataVsHoleDepth; };
        #endregion

        #region IComparable<DeviationSurvey> Members

        public int CompareTo(DeviationSurvey other)
        {
      // Orders by base-unit measured depth only; a null other throws.
      return _MD.CompareTo(other._MD);
        }

        #endregion
    }
}
