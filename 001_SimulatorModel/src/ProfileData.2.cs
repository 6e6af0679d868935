/*
 * Result row for the profile at final depth of an IntervalDrillingMap, kept in its
 * _ProfileAtFinalDepth list. ReadData copies raw values from a DepthData sample. The base fields
 * come from its SimulationProcess; the rest are hole depth, annulus ECD, transport efficiency and
 * cuttings volume, total bed height, and pore and fracture equivalent densities. The NotMapped
 * properties convert these raw fields by domain, and pore and fracture densities are read-only
 * there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary;
using EFCore;

namespace SimulatorModel
{
    public class ProfileData : BaseResult
    {
        public ProfileData()
        {
            // Created first because the OwnerId and Owner overrides below forward to it.
            _Owner = new EFOwnership<IntervalDrillingMap, ProfileData>(this, ownerProperty, childsListProperty);
        }

        #region EFCore
        [Browsable(false), NotMapped]
        public EFOwnership<IntervalDrillingMap, ProfileData> _Owner { get; set; }

        [Browsable(false)]
        public override long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public override IntervalDrillingMap Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        #endregion

        [Browsable(false)]
        public double _ECD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ECD")]
        public double ECD
        {
            get { return GetMeasured(() => _ECD, SimulatorContext.DomainIds.Density); }
            set { SetMeasured(ECD, value, v => _ECD = v, SimulatorContext.DomainIds.Density); }
        }


        [Browsable(false)]
        public double _PoreEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PoreEqDensity")]
        public double PoreEqDensity
        {
            get { return GetMeasured(() => _PoreEqDensity, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)]
        public double _FractureEqDensity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FractureEqDensity")]
        public double FractureEqDensity
        {
            get { return GetMeasured(_FractureEqDensity, SimulatorContext.DomainIds.Density); }
        }

        [Browsable(false)]
        public double _TransportEfficiency { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TransportEfficiency")]
        public double TransportEfficiency
        {
            get { return GetMeasured(() => _TransportEfficiency, SimulatorContext.DomainIds.PercentageRatio); }
            set { SetMeasured(TransportEfficiency, value, v => _TransportEfficiency = v, SimulatorContext.DomainIds.PercentageRatio); }
        }

        [Browsable(false)]
        public double _CuttingsVolume { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CuttingsVolume")]
        public double CuttingsVolume
        {
            get { return GetMeasured(() => _CuttingsVolume, SimulatorContext.DomainIds.SolidsConcentration); }
            set { SetMeasured(CuttingsVolume, value, v => _CuttingsVolume = v, SimulatorContext.DomainIds.SolidsConcentration); }
        }

        [Browsable(false)]
        public double _BedHeight { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BedHeight")]
        public double BedHeight
        {
            get { return GetMeasured(() => _BedHeight, SimulatorContext.DomainIds.HoleSize); }
            set { SetMeasured(BedHeight, value, v => _BedHeight = v, SimulatorContext.DomainIds.HoleSize); }
        }

        #region Read value
        /// <summary>
        /// Assigns raw fields directly, so no unit conversion or SetMeasured call takes place;
        /// dataSource and its InsideAnnulas must be non-null.
        /// </summary>
        public void ReadData(DepthData dataSource)
        {
            // Fills the BaseResult fields from the sample's simulation process before the
            // depth-specific fields.
            base.ReadData(dataSource.SimulationProcess);
            // The sample's measured depth becomes this row's hole depth.
            _HoleDepth = dataSource._MD;
            _ECD = dataSource.InsideAnnulas._ECD;
            _TransportEfficiency = dataSource.InsideAnnulas._TransportEfficiency;
            _CuttingsVolume = dataSource.InsideAnnulas._CuttingsVolume;
            // Bed height comes from the sample's total, not from the annulus as the three values
            // above do.
            _BedHeight = dataSource._TotalBedHeight;
            _PoreEqDensity = dataSource._PoreEqDensity;
            _FractureEqDensity = dataSource._FractureEqDensity;
        }
        #endregion

        /// <summary>
        /// Hides an inherited ownerProperty; the constructor pairs it with childsListProperty when
        /// building the ownership.
        /// </summary>
        protected static new System.Linq.Expressions.Expression<Func<ProfileData, IntervalDrillingMap>> ownerProperty = t => t.Owner;   
     
        private static Func<IntervalDrillingMap, IList<ProfileData>> childsListProperty = t => t._ProfileAtFinalDepth;
    }
}
