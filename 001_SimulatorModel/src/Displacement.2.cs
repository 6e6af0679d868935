/*
 * Models a drilling operation that pumps an ordered list of fluids through the well using an
 * ordered list of pumping modes. The total duration is the sum of the mode durations. AddMudData
 * turns elapsed time into a pumped volume by walking the modes, then splits that volume across the
 * fluids in list order. Write pushes the flow rate of the mode active at the simulation position
 * into the drilling parameters. Circulation volume is cached in InternalCirculationVolume and
 * carried over when a project operation is copied into a simulation. Edits to fluids or modes
 * raise change notifications so that dependent mode values refresh.
 */
using EFCore;
using TimeProcess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using CalcLibrary;
using MathNet.Numerics.Interpolation;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "Displacement")]
    [CustomValidation(typeof(Displacement), "Displacement_BitPosition")]
    [Table("DO_Displacement")]
    public class Displacement : DrillingOperation, IPumpingModeOwner
    {
        public Displacement()
        {
            // Both child lists get a setter that points each added child back at this
            // displacement. The static expressions modesProperty and ftbpProperty name the backing
            // collections, and static fields are initialised before any instance constructor runs.
            this._Modes = new DisplacementModes(this, modesProperty, (t, v) => { t.Owner = v; });
            this._FluidsToBePumped = new EFCore.EFList<Displacement, DisplacementFluid>(this, ftbpProperty, (t, v) => { t.Owner = v; });
        }

        /// <summary>
        /// Cached circulation volume; null means it has not been computed or copied yet.
        /// </summary>
        public double? InternalCirculationVolume { get; set; }
        /// <summary>
        /// Adjusts the cache only after the base copy, and only when this copy belongs to a
        /// simulation. A project source has its volume computed and cached at copy time, while a
        /// simulation source passes on its cached value. aDataSource is used as a Displacement
        /// without a check.
        /// </summary>
        public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {
            base.ReadFrom(aDataSource, aLinksSource, aSkip);
            if (DrillingProcess is SimulationProcess)
            {
                if ((aDataSource as Displacement).DrillingProcess is ProjectDrillingProcess)
                {
                    InternalCirculationVolume = (aDataSource as Displacement).GetCirculationVolume();
                }
                else if ((aDataSource as Displacement).DrillingProcess is SimulationProcess)
                {
                    InternalCirculationVolume = (aDataSource as Displacement).InternalCirculationVolume;
                }
            }
        }

        /// <summary>
        /// In a simulation, the cached value wins, then the well construction's volume, then 0. In
        /// a project, the volume is recomputed on every call and overwrites the cache.
        /// </summary>
        public double GetCirculationVolume()
        {
            if (DrillingProcess is SimulationProcess)
            {
                if (InternalCirculationVolume != null)
                {
                    return InternalCirculationVolume.Value;
                }
                else if ((DrillingProcess as SimulationProcess).WellConstruction != null)
                    return (DrillingProcess as SimulationProcess).WellConstruction.GetCirculationVolume();
                else
                    return 0;
            }
            else if (DrillingProcess is ProjectDrillingProcess)
            {
                Project lProject = (DrillingProcess as ProjectDrillingProcess).Project;
                WellConstruction lTempWellConstruction = new WellConstruction();
                // The depth passed is this operation's start depth relative to the start depth of
                // the whole drilling process.
                CalcLibrary.WellDesign.WellConstruction lCalcWC = Project.BuildWellConstruction(lProject, null, _InitialDepth - DrillingProcess._InitialDepth);
                lCalcWC.FillIntervals();
                WellConstruction.ReadData(lTempWellConstruction, lProject.Rig.SurfaceEquipment, lCalcWC.Intervals, (DrillingProcess as SimulationProcess).Column, this.GetBitPosition(TimeSpan.Zero), null);
                InternalCirculationVolume = lTempWellConstruction.GetCirculationVolume();
                return InternalCirculationVolume.Value;
            }
            else
                return 0;
        }

        [Browsable(false)]
        public double _CirculationVolume { get { return GetCalculated(GetCirculationVolume) ?? 0; } }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "EstimatedCirculationVolume")]
        public double CirculationVolume { get { return this.GetMeasured(_CirculationVolume, 5000); } }

        [Browsable(false)]
        public EFList<Displacement, PumpingMode> _Modes { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Modes")]
        public EFList<Displacement, PumpingMode> Modes 
        { 
            get
            {
                // The list loads lazily on first access through this property. Code that reads
                // _Modes directly may see it before it is loaded.
                _Modes.LoadData();
                return _Modes;
            }
        }

        public double GetVolumeToBePumped()
        {
            // Total fluid volume in source units, or 0 when no fluids are listed.
            return FluidsToBePumped.Sum(t => t._Volume);
        }
        public double _VolumeToBePumped { get { return GetCalculated(this.GetVolumeToBePumped) ?? 0; } }
        public double VolumeToBePumped { get { return this.GetMeasured(_VolumeToBePumped, 5000); } }
        /// <summary>
        /// Sums the mode durations in seconds. Example: modes of 600 s and 300 s give 900 s, and a
        /// mode whose duration cannot be calculated adds zero.
        /// </summary>
        public override TimeSpan _OperationDuration
        {
            get
            {
                return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));
            }
        }

        /// <summary>
        /// Clamps the time to the operation length. Modes that are fully elapsed add their whole
        /// volume, and the one in progress adds flow rate × remaining minutes. Example: mode A (600
        /// s, 20 units) then mode B at 3 units/min, at 900 s, gives 20 + 3 × 5 = 35 units.
        /// </summary>
        public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
        {
            if (aAtTime > _OperationDuration)
            {
                aAtTime = _OperationDuration;
            }
            double lVolumeToBePumped = 0;
            foreach (var lMode in Modes)
            {
                if (lMode._Duration <= aAtTime)
                {
                    lVolumeToBePumped += lMode.GetVolumeToBePumped();
                    aAtTime -= lMode._Duration;
                }
                else
                {
                    // Flow rate is treated as volume per minute, consistent with GetDuration's ×60
                    // conversion to seconds.
                    lVolumeToBePumped += lMode._FlowRate * aAtTime.TotalMinutes;
                    break;
                }
            }

            // The pumped volume is then spread over the fluids in order. Continuing the example
            // with fluids of 30 and 50 units gives portions of 30 and 5, after which the remainder
            // is negative and the loop stops.
            foreach (var ftb in FluidsToBePumped)
            {
                if (lVolumeToBePumped <= 0)
                    break;

                MudPortion lMudPortion = aSP.PumpedMuds.Add(true);
                lMudPortion._Volume = Math.Min(ftb._Volume, lVolumeToBePumped);
                lMudPortion.ReadFrom(ftb.Fluid, new ReadContext(ftb.Fluid, aSP.Project.Context));
                // The name is set after ReadFrom so that it overrides whatever name the fluid copy
                // brought in.
                lMudPortion._Name = ftb.Fluid.FluidType.Name;
                lVolumeToBePumped -= ftb._Volume;
            }
        }

        static Expression<Func<Displacement, ICollection<PumpingMode>>> modesProperty = t => t._Modes;
        /// <summary>
        /// Time-based lookup: subtracts each mode's duration from the time elapsed since the
        /// operation started. Because of the &gt;= test, a mode stays active at the exact instant
        /// it ends. Past the last mode the last one is returned, and with no modes the result is
        /// null.
        /// </summary>
        private PumpingMode GetActiveMode()
        {
            if (DrillingProcess is SimulationProcess)
            {
                TimeSpan lPosition = (DrillingProcess as SimulationProcess).Position - (DrillingProcess as SimulationProcess).ActiveOperationStartTime;
                foreach (var lMode in Modes)
                {
                    if (lMode._Duration >= lPosition)
                        return lMode;
                    lPosition -= lMode._Duration;
                }
                return Modes.LastOrDefault();
            }
            else
                return null;
        }

        /// <summary>
        /// Active mode calculates depending on "Turn on after" property 
        /// </summary>
        /// <param name="aPumpedVolume">Pumped Volume</param>
        /// <returns>Active mode</returns>
        public PumpingMode GetActiveMode(double aPumpedVolume)
        {
            // Uses a strict <, so a mode whose TurnOnAfter equals the pumped volume is not active
            // yet. With a first mode at 0 and nothing pumped, the result is null. The static
            // BasePumpingMode.GetActiveMode uses <= instead.
            return Modes.LastOrDefault(t => t._TurnOnAfter < aPumpedVolume);
        }

        internal override void Write(DrillingParameters aDrillingParameters)
        {
            // With no active mode the flow rate keeps its previous value, while RPM and ROP are
            // always zeroed because the string is neither rotated nor advanced during a
            // displacement.
            PumpingMode lActiveMode = GetActiveMode();
            if (lActiveMode != null)
            {
                aDrillingParameters._FlowRate = lActiveMode._FlowRate;
            }
            aDrillingParameters._RPM = 0;
            aDrillingParameters._ROP = 0;
        }
        public override string OperationName
        {
            get
            {
                return Resources.Displacement;
            }
        }
        public override String Description
        {
            get
            {
                if (FluidsToBePumped.Count == 0)
                {
                    return Resources.Displacement;
                }
                return Resources.Displacement + ": " + string.Join("; ", FluidsToBePumped.Select(t => t.ToString()));
            }
        }

        /// <summary>
        /// A project operation takes the pump output from the project rig and a simulation takes it
        /// from the process. Any other process type throws.
        /// </summary>
        double IPumpingModeOwner._PumpsOutputPerStroke
        {
            get
            {
                if (DrillingProcess is ProjectDrillingProcess)
                {
                    return ((DrillingProcess as ProjectDrillingProcess).Project.Rig._PumpsOutputPerStroke);
                }
                else if (DrillingProcess is SimulationProcess)
                {
                    return (DrillingProcess as SimulationProcess)._PumpsOutputPerStroke;
                }
                else
                    throw new NotImplementedException();
            }
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // The last mode's volume is derived from the operation's total (see
            // BasePumpingMode.GetVolumeToBePumped), so that row is reported changed. With no modes
            // the index passed is -1.
            if (aProperty.PropertyName.Equals("VolumeToBePumped"))
            {
                Modes.OnListChanged(System.ComponentModel.ListChangedType.ItemChanged, Modes.Count - 1);
                this._PropertyChanged(new SkipItemChanged("Modes"));
            }
        }

        [Browsable(false)]
        public EFList<Displacement, DisplacementFluid> _FluidsToBePumped { get; private set; }
        [NotMapped]
        [ListIsEmpty]
        [DisplayNameRes(typeof(Resources), "FluidsToBePumped")]
        [DescriptionRes(typeof(Resources), "FluidsToBePumpedDesc")]
        public EFList<Displacement, DisplacementFluid> FluidsToBePumped
        {
            get
            {
                _FluidsToBePumped.LoadData();
                return _FluidsToBePumped;
            }
        }

        static Expression<Func<Displacement, ICollection<DisplacementFluid>>> ftbpProperty = t => t._FluidsToBePumped;

        /// <summary>
        /// Requires the bit to be at the operation's start depth at time zero, compared as exact
        /// doubles. A null return means the value is valid, as ValidationResult.Success is null.
        /// </summary>
        public static ValidationResult Displacement_BitPosition(Displacement value, ValidationContext context)
        {
            if (value._InitialDepth != value.GetBitPosition(TimeSpan.Zero))
            {
                return new ValidationResult(Resources.ToSimulateDislacementBitPositionEqualBottom);
            }
            else
                return null;
        }
    }
}
