/*
 * Holds one row of annulus profile results for an interval drilling map: equivalent circulating
 * density, pore and fracture equivalent densities, transport efficiency, cuttings volume and bed
 * height. Each value is kept in a base-unit backing field that Entity Framework maps, and the
 * matching public property converts to and from the user's units through GetMeasured and
 * SetMeasured with a fixed domain number. ReadData fills the backing fields from a DepthData
 * result. The EFOwnership helper ties each row to its owning map and to that map's
 * _ProfileAtFinalDepth list.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel
{

    public class ProfileData : BaseResult
  {
        public ProfileData()
        {
            // The static ownerProperty and childsListProperty are set before any instance is
            // built, so they are ready when handed to the ownership helper here; every owner
            // access below goes through this object.
            _Owner = new EFOwnership<IntervalDrillingMap, ProfileData>(this, ownerProperty, childsListProperty);
        }

        #region Propeties
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<IntervalDrillingMap, ProfileData> _Owner { get; set; }


        [Browsable(false)]
        public override long? OwnerId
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

        public override IntervalDrillingMap Owner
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
        public Double _ECD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ECD")]
        public Double ECD
        {
            get
            {
                return GetMeasured(() => _ECD, 12000);
            }
            set
            {
                SetMeasured(ECD, value, v => { _ECD = v; }, 12000);
            }
        }

        [Browsable(false)]
        public Double _PoreEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PoreEqDensity")]
        public Double PoreEqDensity
        {
            // Read-only: this value changes only through its backing field, as ReadData does.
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
        public Double _TransportEfficiency { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TransportEfficiency")]
        public Double TransportEfficiency
        {
            get
            {
                return GetMeasured(() => _TransportEfficiency, 25000);
            }
            set
            {
                SetMeasured(TransportEfficiency, value, v => { _TransportEfficiency = v; }, 25000);
            }
        }
        [Browsable(false)]
        public Double _CuttingsVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsVolume")]
        public Double CuttingsVolume
        {
            get
            {
                return GetMeasured(() => _CuttingsVolume, 24000);
            }
            set
            {
                SetMeasured(CuttingsVolume, value, v => { _CuttingsVolume = v; }, 24000);
            }
        }
        [Browsable(false)]
        public Double _BedHeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BedHeight")]
        public Double BedHeight
        {
            get
            {
                return GetMeasured(() => _BedHeight, 7000);
            }
            set
            {
                SetMeasured(BedHeight, value, v => { _BedHeight = v; }, 7000);
            }
        }
        #endregion


        /// <summary>
        /// Copies raw base-unit values straight into the backing fields, so the unit-converting
        /// setters are not used; the shared base fields are filled first from the simulation
        /// process. A null dataSource or a null InsideAnnulas throws a NullReferenceException.
        /// </summary>
        public void ReadData(DepthData dataSource)
        {
            base.ReadData(dataSource.SimulationProcess);

            _HoleDepth = dataSource._MD;
            _ECD = dataSource.InsideAnnulas._ECD;
            _TransportEfficiency = dataSource.InsideAnnulas._TransportEfficiency;
            _CuttingsVolume = dataSource.InsideAnnulas._CuttingsVolume;
            // Bed height comes from the total bed height on the depth record, not from the annulus
            // section like the three values above.
            _BedHeight = dataSource._TotalBedHeight;
            _PoreEqDensity = dataSource._PoreEqDensity;
            _FractureEqDensity = dataSource._FractureEqDensity;
        }

        #region Справочник принадлежности
        protected static System.Linq.Expressions.Expression<Func<ProfileData, IntervalDrillingMap>> ownerProperty = t => t.Owner;
        /// <summary>
        /// Names the owner's list this row belongs to, so the ownership helper can keep that list
        /// in step with Owner.
        /// </summary>
        static Func<IntervalDrillingMap, System.Collections.Generic.IList<ProfileData>> childsListProperty = t => { return t._ProfileAtFinalDepth; };
        #endregion
    }
}
