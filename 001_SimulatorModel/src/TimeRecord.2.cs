/*
 * Records one snapshot of a running SimulationProcess for that process's TimeLog. The constructor
 * creates every nested object up front. ReadData later copies the owner's current values into the
 * raw fields and nested objects, so a record can be filled only after Owner is set. Public
 * properties are read-only views that pass the raw values to GetMeasured with domain ids. The
 * class also implements IHydraulicsSummaryOwner, answering some inputs from its own snapshot and
 * forwarding the rest to the owning process.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EFCore;
using System.Linq.Expressions;
using System.Data.Entity.ModelConfiguration;
using TimeProcess;
using System.Data.Entity;
using CalcLibrary;
using System.ComponentModel.DataAnnotations.Schema;
using MathNet.Numerics;

namespace SimulatorModel
{
    public class TimeRecord : CustomEFObject, IHydraulicsSummaryOwner
    {
        public TimeRecord()
        {
            // Ownership lives in an EFOwnership helper built from this record, the static Owner
            // expression and the owner's TimeLog collection. OwnerId and Owner only forward to it,
            // so it must exist before EF or any caller touches either one.
            _Owner = new EFOwnership<SimulationProcess, TimeRecord>(this, ownerProperty, t => t.TimeLog);
            DensitiesAtShoe = new DensitiesData();
            DensitiesAtBottom = new DensitiesData();
            DrillingParameters = new DrillingParameters();
            // The summary is constructed with this record, which implements
            // IHydraulicsSummaryOwner through the members at the end of the class.
            hydraulicsSummary = new HydraulicsSummary(this);
        }

        /// <summary>
        /// Static, so a single expression object is shared by every record's ownership helper.
        /// </summary>
        static Expression<Func<TimeRecord, SimulationProcess>> ownerProperty = t => t.Owner;

        [Browsable(false)]
        [NotMapped]
        public EFOwnership<SimulationProcess, TimeRecord> _Owner { get; set; }

        [Browsable(false)]
        public long? OwnerId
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
        public SimulationProcess Owner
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
        public string _Activity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Activity")]
        public string Activity
        {
            get
            {
                return _Activity;
            }
        }

        /// <summary>
        /// Stored as ticks: a Time of 1.5 seconds is kept as 15,000,000, and the getter converts it
        /// back with TimeSpan.FromTicks.
        /// </summary>
        [Browsable(false)]
        public long _Time { get; set; }

        [DisplayNameRes(typeof(Properties.Resources), "Time")]
        [NotMapped]
        public TimeSpan Time
        {
            get
            {
                return TimeSpan.FromTicks(_Time);
            }
            set
            {
                SetValue(() => Time, value, v => _Time = v.Ticks);
            }
        }

        [Browsable(false)]
        public double _HoleMD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleMD")]
        public double HoleMD
        {
            get
            {
                return GetMeasured(() => _HoleMD, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public double _HoleTVD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleTVD")]
        public double HoleTVD
        {
            get
            {
                return GetMeasured(() => _HoleTVD, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        [Browsable(false)]
        public double _BitMD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitMD")]
        public double BitMD
        {
            get
            {
                return GetMeasured(() => _BitMD, SimulatorContext.DomainIds.DepthAndLength);
            }
        }


        [Browsable(false)]
        public double _BitTVD { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BitTVD")]
        public double BitTVD
        {
            get
            {
                return GetMeasured(() => _BitTVD, SimulatorContext.DomainIds.DepthAndLength);
            }
        }

        /// <summary>
        /// Only this class can replace this object; ReadData fills the instance made by the
        /// constructor in place through ReadFrom.
        /// </summary>
        [DisplayNameRes(typeof(Properties.Resources), "DrillingParameters")]
        public DrillingParameters DrillingParameters { get; private set; }

        [Browsable(false)]
        public double _InletTemperature { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InletTemperature")]
        public double InletTemperature
        {
            get
            {
                return GetMeasured(() => _InletTemperature, SimulatorContext.DomainIds.Temperature);
            }
        }

        [Browsable(false)]
        public double _OutletTemperature { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OutletTemperature")]
        public double OutletTemperature
        {
            get
            {
                return GetMeasured(() => _OutletTemperature, SimulatorContext.DomainIds.Temperature);
            }
        }

        [Browsable(false)]
        public double _BottomTemperature { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BottomHoleTemperature")]
        public double BottomTemperature
        {
            get
            {
                return GetMeasured(() => _BottomTemperature, SimulatorContext.DomainIds.Temperature);
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "DensitiesAtShoe")]
        public DensitiesData DensitiesAtShoe { get; private set; }

        [DisplayNameRes(typeof(Properties.Resources), "DensitiesAtBottom")]
        public DensitiesData DensitiesAtBottom { get; private set; }

        /// <summary>
        /// Backing field for the summary. The private setter never replaces it; it copies the given
        /// value in with ReadFrom, so the instance bound to this record stays put even when a value
        /// is assigned.
        /// </summary>
        HydraulicsSummary hydraulicsSummary;
        [DisplayNameRes(typeof(Properties.Resources), "BitHydraulicsPressureLosses")]
        public HydraulicsSummary HydraulicsSummary
        {
            get
            {
                return hydraulicsSummary;
            }
            private set
            {
                hydraulicsSummary.ReadFrom(value);
            }
        }

        /// <summary>
        /// Copies the owner's current state into this record. Owner, its WellConstruction and its
        /// CurrentActivity must all be non-null, or a NullReferenceException is thrown. Raw fields
        /// are written directly, so SetValue and SetMeasured are not involved.
        /// </summary>
        internal void ReadData()
        {
            // Progress is stored as ticks to match the format of _Time.
            _Time = Owner.ProcessProgress.Ticks;
            _HoleMD = Owner.WellConstruction._HoleDepth;
            _HoleTVD = Owner.WellConstruction._HoleTVD;
            _BitMD = Owner.WellConstruction._BitDepth;
            _BitTVD = Owner.WellConstruction._BitTVD;

            _Activity = Owner.CurrentActivity.OperationName;

            _InletTemperature = Owner._InletTemperature;
            _OutletTemperature = Owner._OutletTemperature;
            _BottomTemperature = Owner._BottomTemperature;

            DrillingParameters.ReadFrom(Owner.DrillingParameters);

            DensitiesAtShoe.ReadFrom(Owner.DensitiesAtShoe);
            DensitiesAtBottom.ReadFrom(Owner.DensitiesAtBottom);

            // Copied last, after DrillingParameters and DensitiesAtBottom, which supply the
            // _FlowRate and _MudWeight that this record exposes to its summary.
            HydraulicsSummary.ReadFrom(Owner.HydraulicsSummary);
        }

        /// <summary>
        /// _TFA, _DHEPressureLosses and _HoleSize are read live from the owning process through the
        /// interface. They therefore reflect the owner's current state, not its state at the time
        /// of ReadData.
        /// </summary>
        [Browsable(false)]
        public double _TFA
        {
            get { return ((IHydraulicsSummaryOwner)Owner)._TFA; }
        }

        [Browsable(false)]
        public double _FlowRate
        {
            // Taken from this record's own snapshot, not from Owner.
            get { return DrillingParameters._FlowRate;  }
        }

        [Browsable(false)]
        public double _MudWeight
        {
            // A missing local mud weight at bottom yields 0 instead of null.
            get { return DensitiesAtBottom._LMW.GetValueOrDefault(); }
        }

        [Browsable(false)]
        public double _DHEPressureLosses
        {
            get { return ((IHydraulicsSummaryOwner)Owner)._DHEPressureLosses; }
        }

        public double _HoleSize
        {
            get
            {
                return ((IHydraulicsSummaryOwner)Owner)._HoleSize;
            }
        }
    }
}
