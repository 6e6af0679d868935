/*
 * Records one snapshot of a SimulationProcess at a point in its progress, as an entry in that
 * process's TimeLog. ReadData copies the owner's time, depths, activity name and temperatures into
 * stored fields, and updates the nested DensitiesData, DrillingParameters and HydraulicsSummary
 * objects in place with ReadFrom. Public properties are read-only views that convert the stored
 * values for display. Some IHydraulicsSummaryOwner members read the snapshot and others read the
 * owner live, so those need Owner to be set.
 */
using System;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary.Hydraulics;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore.ValidationExt;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SimulatorModel
{
    public class TimeRecord : CustomEFObject, IHydraulicsSummaryOwner
    {
        public TimeRecord()
        {
            // Links the record to its owner through the static ownerProperty expression and the
            // owner's TimeLog collection. Static initializers run before the first instance is
            // built, so ownerProperty is already set here.
            _Owner = new EFOwnership<SimulationProcess, TimeRecord>(this, ownerProperty, t => t.TimeLog);

            // The nested objects are created once here. ReadData and the HydraulicsSummary setter
            // later update them in place, so they are never null after construction.
            DensitiesAtShoe = new DensitiesData();
            DensitiesAtBottom = new DensitiesData();
            DrillingParameters = new DrillingParameters();
            // The summary is built with this record, which implements IHydraulicsSummaryOwner, as
            // its constructor argument.
            hydraulicsSummary = new HydraulicsSummary(this);
        }



        [Browsable(false)]
        [NotMapped]
        public EFOwnership<SimulationProcess, TimeRecord> _Owner { get; set; }
        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public SimulationProcess Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }
        static Expression<Func<TimeRecord, SimulationProcess>> ownerProperty = t => t.Owner;
        
        // To mimic the calculator
        [Browsable(false)]
        public string _Activity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Activity))]
        public string Activity
        {
            get { return _Activity; }
        }

        /// <summary>
        /// Time is stored as ticks. For example, 90 seconds is 900,000,000 ticks, which the Time
        /// getter turns back into 00:01:30.
        /// </summary>
        [Browsable(false)] public long _Time { get; set; }
        [DisplayNameRes(typeof(Resources), nameof(Time))]
        [NotMapped]
        public TimeSpan Time
        {
            get { return TimeSpan.FromTicks(_Time); }
            set { SetValue(Time, value, v => _Time = v.Ticks); }
        }

        //		BEGIN depth
        [Browsable(false)] public double _HoleMD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(HoleMD))]
        public double HoleMD
        {
            // Read-only depth view. The stored value is set only by ReadData or by EF through the
            // backing property.
            get { return GetMeasured(() => _HoleMD, 1000L); }
        }

        [Browsable(false)] public double _HoleTVD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(HoleTVD))]
        public double HoleTVD
        {
            get { return GetMeasured(() => _HoleTVD, 1000L); }
        }

        [Browsable(false)] public double _BitMD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(BitMD))]
        public double BitMD
        {
            get { return GetMeasured(() => _BitMD, 1000L); }
        }

        [Browsable(false)] public double _BitTVD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(BitTVD))]
        public double BitTVD
        {
            get { return GetMeasured(() => _BitTVD, 1000L); }
        }


        ////////////////////////////////
        // Running Data
        ////////////////////////////////

        [DisplayNameRes(typeof(Resources), nameof(DrillingParameters))]
        public DrillingParameters DrillingParameters { get; private set; }

        [Browsable(false)] public double _InletTemperature { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(InletTemperature))]
        public double InletTemperature
        {
            get { return GetMeasured(() => _InletTemperature, 10000L); }
        }

        [Browsable(false)] public double _OutletTemperature { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(OutletTemperature))]
        public double OutletTemperature
        {
            get { return GetMeasured(() => _OutletTemperature, 10000L); }
        }

        [Browsable(false)] public double _BottomTemperature { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "BottomHoleTemperature")]
        public double BottomTemperature
        {
            get { return GetMeasured(() => _BottomTemperature, 10000L); }
        }


        ////////////////////////////////
        // Hydraulics
        ////////////////////////////////

        [DisplayNameRes(typeof(Resources), nameof(DensitiesAtShoe))]
        public DensitiesData DensitiesAtShoe { get; private set; }
        [DisplayNameRes(typeof(Resources), nameof(DensitiesAtBottom))]
        public DensitiesData DensitiesAtBottom { get; private set; }

        private HydraulicsSummary hydraulicsSummary;

        [DisplayNameRes(typeof(Resources), "BitHydraulicsPressureLosses")]
        public HydraulicsSummary HydraulicsSummary
        {
            get { return hydraulicsSummary; }
            // Copies into the existing summary instead of replacing it, which keeps the instance
            // built with this record as its argument.
            private set { hydraulicsSummary.ReadFrom(value); }
        }

        /// <summary>
        /// Requires Owner and its CurrentActivity to be non-null, since both are dereferenced.
        /// Values are copied as stored, with no unit conversion, and stay fixed until the next
        /// call.
        /// </summary>
        internal void ReadData()
        {
            // The owner's elapsed process time is captured as ticks for the Time property.
            _Time = Owner.ProcessProgress.Ticks;
            _HoleMD = Owner.WellConstruction._HoleDepth;
            _HoleTVD = Owner.WellConstruction._HoleTVD;
            _BitMD = Owner.WellConstruction._BitDepth;
            _BitTVD = Owner.WellConstruction._BitTVD;

            _Activity = Owner.CurrentActivity.OperationName;

            _InletTemperature = Owner._InletTemperature;
            _OutletTemperature = Owner._OutletTemperature;
            _BottomTemperature = Owner._BottomTemperature;

            // ReadFrom keeps the nested instances, whose setters are private, and overwrites only
            // their contents.
            DrillingParameters.ReadFrom(Owner.DrillingParameters);

            DensitiesAtShoe.ReadFrom(Owner.DensitiesAtShoe);
            DensitiesAtBottom.ReadFrom(Owner.DensitiesAtBottom);
            HydraulicsSummary.ReadFrom(Owner.HydraulicsSummary);

            // To allow gauge copies
            bitMudWeight = ((IHydraulicsSummaryOwner)Owner)._MudWeight;
        }

        /// <summary>
        /// Null until ReadData runs. It holds the owner's mud weight at snapshot time so that
        /// _MudWeight does not read the owner live.
        /// </summary>
        double? bitMudWeight;

        /// <summary>
        /// Read from Owner on every access, so it shows the owner's current value, not the
        /// snapshot's.
        /// </summary>
        [Browsable(false)] public double _TFA { get { return ((IHydraulicsSummaryOwner)Owner)._TFA; } }

        // Interface dependencies
        [Browsable(false)] public double _FlowRate { get { return DrillingParameters._FlowRate; } }
        /// <summary>
        /// Uses the mud weight captured at snapshot time. If that is null, it falls back to the
        /// bottom LMW, and returns 0 when the bottom LMW is also null.
        /// </summary>
        [Browsable(false)] public double _MudWeight { get { return bitMudWeight ?? DensitiesAtBottom._LMW.GetValueOrDefault(); } }
        [Browsable(false)] public double _DHEPressureLosses { get { return ((IHydraulicsSummaryOwner)Owner)._DHEPressureLosses; } }
        /// <summary>
        /// Read from the owner live, like _TFA and _DHEPressureLosses.
        /// </summary>
        public double _HoleSize { get { return ((IHydraulicsSummaryOwner)Owner)._HoleSize; } }
    }
}
