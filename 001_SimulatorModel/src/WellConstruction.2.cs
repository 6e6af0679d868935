/*
 * Models one well's construction for the simulator as ordered lists of hole, annulus, drill-string
 * and surface sections, owned by a simulation process. Depths, shoe depth and volumes are derived
 * from these lists each time they are read. The static Read methods fill the lists from design
 * data, and ReadData runs them so the annulus is built only after the hole and pipe sections
 * exist. Each VolumeAccounting pairs one volume getter with the owning process's pump output and
 * flow rate to give strokes and circulation time, so SimulationProcess must be set before those
 * are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Collections;

using EFCore;

using Utils;

using EFCore.ValidationExt;

using CalcLibrary;
using DrillingMath;
using CalcLibrary.WellDesign;
using CalcLibrary.Cuttings;


namespace SimulatorModel
{
    public class WellConstruction : CustomEFObject
    {

        /// <summary>
        /// Each EFList gets the expression naming its backing collection and a callback that points
        /// an added child back to this construction. The ownership object links this record into
        /// the process's _WellConstruction list.
        /// </summary>
        public WellConstruction()
        {
            _HoleSections = new EFList<WellConstruction, HoleSection>(this, holeSectionsProperty, (t, v) => { t.WellConstruction = v; });
            _AnnularSections = new EFList<WellConstruction, AnnularSection>(this, annulurSectionsProperty, (t, v) => { t.WellConstruction = v; });
            _PipeSections = new EFList<WellConstruction, WCPipeSection>(this, pipeSectionsProperty, (t, v) => { t.WellConstruction = v; });
            _SurfaceEquipment = new EFList<WellConstruction, SESection>(this, seSectionsProperty, (t, v) => { t.WellConstruction = v; });
            _SimulationProcess = new EFOwnership<SimulationProcess, WellConstruction>(this, ownerProperty, childsListProperty);
            // The lambdas are stored here, not run, so SimulationProcess may still be null at
            // construction. Pump output and flow rate are read fresh each time strokes or
            // durations are asked for.
            AnnularsVolume = new VolumeAccounting(GetAnnulusVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            HoleVolume = new VolumeAccounting(GetHoleVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            StringCapacity = new VolumeAccounting(GetStringCapacity, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            SurfaceEquipmentVolume = new VolumeAccounting(GetSurfaceEquipmentVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            HoleVolumeWithString = new VolumeAccounting(GetHoleVolumeWithString, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            CirculationVolume = new VolumeAccounting(GetCirculationVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
        }
        //Конструкция секций (по стволу)
        [Browsable(false)]
        public EFList<WellConstruction, HoleSection> _HoleSections { get; private set; }
        /// <summary>
        /// The getter calls LoadData on every access before returning the backing list; the other
        /// three section lists work the same way.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleSections")]
        public EFList<WellConstruction, HoleSection> HoleSections { get { _HoleSections.LoadData(); return _HoleSections; } }
        //Конструкция секций (по кольцу)
        [Browsable(false)]
        public EFList<WellConstruction, AnnularSection> _AnnularSections { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "AnnularSections")]
        [NotMapped]
        public EFList<WellConstruction, AnnularSection> AnnularSections { get { _AnnularSections.LoadData(); return _AnnularSections; } }
        //Конструкция секций (по колоннам)
        [Browsable(false)]
        public EFList<WellConstruction, WCPipeSection> _PipeSections { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "PipeSections")]
        [NotMapped]
        public EFList<WellConstruction, WCPipeSection> PipeSections { get { _PipeSections.LoadData(); return _PipeSections; } }
        //Конструкция секций (поверх устья)
        [Browsable(false)]
        public EFList<WellConstruction, SESection> _SurfaceEquipment { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "SurfaceEqiupment")]
        [NotMapped]
        public EFList<WellConstruction, SESection> SurfaceEquipment { get { _SurfaceEquipment.LoadData(); return _SurfaceEquipment; } }

        //Дополнительные значения

        [Browsable(false)]
        public double _HoleDepth
        {
            get
            {
                // Takes the bottom of the last section, so the list must be kept in top-down
                // order; with no sections the depth is 0.
                var last = HoleSections.LastOrDefault();
                if (last == null) return 0;
                return last._Bottom;
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "HoleDepth")]
        public double HoleDepth { get { return GetMeasured(() => _HoleDepth, 1000L); } }

        [Browsable(false)]
        public double _HoleTVD
        {
            get
            {
                // Without an interval or wellbore the TVD is 0, unlike _BitTVD below, which falls
                // back to the measured depth.
                if ((SimulationProcess.Interval != null) && (SimulationProcess.Interval.Wellbore != null))
                    return SimulationProcess.Interval.Wellbore.GetTVD(_HoleDepth);
                return 0;
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "HoleTVD")]
        public double HoleTVD { get { return GetMeasured(() => _HoleTVD, 1000L); } }
        [Browsable(false)]
        public double _BitDepth
        {
            get
            {
                // The last pipe section is the one at the bit, since ReadPipeSections keeps the
                // string ordered from the surface down; an empty string gives 0.
                var last = PipeSections.LastOrDefault();
                if (last == null) return 0;
                return last._Bottom;
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public double BitDepth { get { return GetMeasured(() => _BitDepth, 1000L); } }

        [Browsable(false)]
        public double _BitTVD
        {
            get
            {
                if ((SimulationProcess.Interval == null) || (SimulationProcess.Interval.Wellbore == null)) return _BitDepth;
                return SimulationProcess.Interval.Wellbore.GetTVD(_BitDepth);
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "BitTVD")]
        public double BitTVD { get { return GetMeasured(() => _BitTVD, 1000L); } }
        /// <summary>
        /// Ownership link to the simulation process; SimulationProcessId and SimulationProcess both
        /// read and write through it.
        /// </summary>
        public EFOwnership<SimulationProcess, WellConstruction> _SimulationProcess { get; private set; }
        public long? SimulationProcessId { get { return _SimulationProcess.OwnerId; } set { _SimulationProcess.OwnerId = value; } }
        public SimulationProcess SimulationProcess { get { return _SimulationProcess.Owner; } set { _SimulationProcess.Owner = value; } }

        /// <summary>
        /// Static expressions that tell EFList and EFOwnership which property holds each collection
        /// and the owner; childsListProperty gives the list on the owner's side.
        /// </summary>
        private static Expression<Func<WellConstruction, ICollection<HoleSection>>> holeSectionsProperty = t => t._HoleSections;
        private static Expression<Func<WellConstruction, ICollection<AnnularSection>>> annulurSectionsProperty = t => t._AnnularSections;
        private static Expression<Func<WellConstruction, ICollection<WCPipeSection>>> pipeSectionsProperty = t => t._PipeSections;
        private static Expression<Func<WellConstruction, ICollection<SESection>>> seSectionsProperty = t => t._SurfaceEquipment;
        private static Expression<Func<WellConstruction, SimulationProcess>> ownerProperty = t => t.SimulationProcess;
        private static Func<SimulationProcess, IList<WellConstruction>> childsListProperty = t => t._WellConstruction;

        public double GetAnnulusVolume()
        {
            // Sums section volumes; an empty list sums to 0.
            return AnnularSections.Sum(t => t._Volume);
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AnnularsVolume")]
        public VolumeAccounting AnnularsVolume { get; private set; }
        public double GetStringCapacity()
        {
            return _PipeSections.Sum(t => t._Capacity);
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StringCapacity")]
        public VolumeAccounting StringCapacity { get; private set; }
        [Browsable(false)]
        public double _StringDisplacement
        {
            get
            {
                // Sums the volume each pipe section displaces; GetHoleVolumeWithString subtracts
                // this total from the hole volume.
                return _PipeSections.Sum(t => t._Displacement);
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StringDisplacement")]
        public double StringDisplacement { get { return GetMeasured(() => _StringDisplacement, 5000L); } }
        public double GetHoleVolume()
        {
            return HoleSections.Sum(t => t._Volume);
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleVolume")]
        public VolumeAccounting HoleVolume { get; private set; }
        public double GetHoleVolumeWithString()
        {
            // Hole volume less what the string occupies, e.g. a hole volume of 50 and a
            // displacement of 4 give 46.
            return GetHoleVolume() - _StringDisplacement;
        }
        [DisplayNameRes(typeof(Properties.Resources), "HoleVolumeWithPipes")]
        [NotMapped]
        public VolumeAccounting HoleVolumeWithString { get; private set; }
        public double GetSurfaceEquipmentVolume()
        {
            return SurfaceEquipment.Sum(t => t._Volume);
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SurfaceEquipmentVolume")]
        public VolumeAccounting SurfaceEquipmentVolume { get; private set; }
        public double GetCirculationVolume()
        {
            // The fluid path runs down the inside of the string, up the annulus and through the
            // surface lines; HoleVolume is not part of this sum.
            return GetAnnulusVolume() + GetStringCapacity() + GetSurfaceEquipmentVolume();
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CirculationVolume")]
        public VolumeAccounting CirculationVolume { get; private set; }
        [Browsable(false)]
        public double? _ShoeMD
        {
            get
            {
                // The shoe is the top of the first open-hole section, e.g. casing 0-1000 then hole
                // 1000-2500 gives 1000. With no open-hole section, the last section's bottom is
                // used instead, and an empty list gives null.
                var first = HoleSections.FirstOrDefault(t => t._SectionType == WCDetailType.Hole);
                if (first == null)
                {
                    first = HoleSections.LastOrDefault();
                    if (first != null)
                        return first._Bottom;
                }
                // If the first open-hole section is also the first section overall, nothing lies
                // above it and the result is null.
                if ((first != null) && (first != HoleSections.FirstOrDefault()))
                    return first._Top;
                return null;
            }
        }

        public double? ShoeMD { get { return GetMeasured(_ShoeMD, 1000L); } }
        [Browsable(false)]
        public double? _ShoeTVD
        {
            get
            {
                // A null measured depth stays null; without an interval or wellbore the measured
                // depth is returned unconverted.
                var value = _ShoeMD;
                if ((value != null) && (SimulationProcess.Interval != null) && (SimulationProcess.Interval.Wellbore != null))
                {
                    value = SimulationProcess.Interval.Wellbore.GetTVD(value.Value);
                }
                return value;
            }
        }


        public static void ReadSurfaceEquipment(WellConstruction aDestination, SurfaceEquipment aDataSource)
        {
            // A null source adds nothing. Otherwise four sections are appended in the fixed order
            // kelly, hose, standpipe, swivel. Existing sections are not cleared, so a second call
            // appends another four.
            if (aDataSource == null) return;
            var section = aDestination.SurfaceEquipment.Add(true);
            section._SectionType = SurfaceSection.Kelly;
            section._Diameter = aDataSource._KellyID;
            section._Length = aDataSource._KellyLength;
            section = aDestination.SurfaceEquipment.Add(true);
            section._SectionType = SurfaceSection.Hose;
            section._Diameter = aDataSource._HoseID;
            section._Length = aDataSource._HoseLength;
            section = aDestination.SurfaceEquipment.Add(true);
            section._SectionType = SurfaceSection.Standpipe;
            section._Diameter = aDataSource._StandPipeID;
            section._Length = aDataSource._StandPipeLength;
            section = aDestination.SurfaceEquipment.Add(true);
            section._SectionType = SurfaceSection.Swivel;
            section._Diameter = aDataSource._SwivelID;
            section._Length = aDataSource._SwivelLength;
        }
        /// <summary>
        /// Shared converter that turns WCDetailType values into the descriptions used in annulus
        /// section labels.
        /// </summary>
        public static CalcLibrary.EnumDescriptionConverter WCDetailConverter = new CalcLibrary.EnumDescriptionConverter(typeof(WCDetailType));

        public static void ReadHoleSections(WellConstruction aDestination, List<WCDetail> aDataSource)
        {
            // Copies each detail in source order without clearing the list first, and the depth
            // and shoe getters rely on that order running top-down. The detail's ID becomes the
            // section diameter.
            foreach (var item in aDataSource)
            {
                var section = aDestination.HoleSections.Add(true);
                section._Top = item.Top;
                section._Bottom = item.Bottom;
                section._Diameter = item.ID;
                section._SectionType = item.DetailType;
            }
        }

        public static void ReadPipeSections(WellConstruction aDestination, DrillString aDataSource, double aBitPosition)
        {
            // BeginUpdate and EndUpdate bracket the rebuild, and the finally block keeps them
            // paired if an exception is thrown partway through.
            aDestination.PipeSections.BeginUpdate();
            try
            {
                aDestination.PipeSections.Clear();
                // Walks the string from the bit end (last index) upward and inserts each piece at
                // the front, so the result keeps source order. Each piece takes the smaller of its
                // length and the depth still left, while the top piece (index 0) takes all that
                // remains. Example: bit at 3000 with sections of 2800, 200 and 150 from the top
                // gives lengths 2650, 200, 150 and tops 0, 2650, 2850.
                for (int i = aDataSource.Sections.Count - 1; i >= 0; i--)
                {
                    // Stops once the remaining depth reaches 0, so a shallow bit keeps only the
                    // lowest pieces; the negated test also stops on NaN.
                    if (!(aBitPosition > 0)) break;
                    var source = aDataSource.Sections[i];
                    var item = new WCPipeSection();
                    item.WellConstruction = aDestination;
                    aDestination.PipeSections.Insert(0, item);
                    item._Pipe = source._Pipe;
                    if (i == 0)
                        item._Length = aBitPosition; // весь интервал строки для запаса
                    else
                        item._Length = Math.Min(aBitPosition, source._Length);
                    aBitPosition -= item._Length;
                    if (aBitPosition < 0) throw new ApplicationException(string.Format(Properties.Resources.ProblemWithBitPositionCalculations_F1, aBitPosition));
                    // The depth still left after this piece is taken is the piece's top.
                    item._InternalTop = aBitPosition;
                }
                // Positions are numbered 1..n from the top after all the inserts.
                for (int i = 0; i < aDestination.PipeSections.Count; i++) aDestination.PipeSections[i]._Position = i + 1;
            }
            finally
            {
                aDestination.PipeSections.EndUpdate();
            }
        }

        public static void ReadAnnulus(WellConstruction aDestination, IList aHoleSections, IList aPipeSections, Func<double, double> aGetTVD)
        {
            aDestination.AnnularSections.BeginUpdate();
            try
            {
                // The annular intervals come from the library's BuildAnnulars over the given hole
                // and pipe lists, and they replace any existing annulus sections.
                var result = CalcLibrary.WellDesign.WellConstruction.BuildAnnulars(aHoleSections, aPipeSections);
                aDestination.AnnularSections.Clear();
                foreach (var item in result)
                {
                    var section = aDestination.AnnularSections.Add(true);
                    section._OD = item.OD;
                    section._ID = item.ID;
                    section._Top = item.Top;
                    section._Bottom = item.Bottom;
                    // Bottom TVD is set only when a converter is passed.
                    if (aGetTVD != null)
                        section._BottomTVD = aGetTVD.Invoke(item.Bottom);
                    // The label pairs the interval's detail type with the type of pipe found at
                    // its midpoint, e.g. an interval of 1000-1200 is matched to the pipe section
                    // that spans 1100.
                    double lMiddle = (section._Top + section._Bottom) / 2;
                    section._Description = string.Format("{0} - {1}", WCDetailConverter.ToDescription(item.DetailType), aDestination.PipeSections.FirstOrDefault(t => t._Top <= lMiddle && t._Bottom >= lMiddle)._Pipe._PipeType.Name);
                }
            } finally
            {
                aDestination.AnnularSections.EndUpdate();
            }
        }

        public static void ReadData(WellConstruction aDestination, SurfaceEquipment aSurfaceEquipment, List<WCDetail> aHoleSections, DrillString aDrillString, double aBitPosition, Func<double, double> aGetTVD)
        {
            // Order matters: ReadAnnulus reads the HoleSections and PipeSections filled by the two
            // calls before it.
            ReadSurfaceEquipment(aDestination, aSurfaceEquipment);
            ReadHoleSections(aDestination, aHoleSections);
            ReadPipeSections(aDestination, aDrillString, aBitPosition);
            ReadAnnulus(aDestination, aDestination.HoleSections, aDestination.PipeSections, aGetTVD);
        }
    }

    [NotMapped]
    public class VolumeAccounting : CustomEFObject
    {
        /// <summary>
        /// VolumeAccounting keeps no values of its own; every read calls these delegates, so
        /// results follow the current sections and pump settings.
        /// </summary>
        Func<double> volume;
        Func<double> pumpsOutputPerStroke;
        Func<double> flowRate;
        public VolumeAccounting(Func<double> aVolume, Func<double> aPumpsOutputPerStroke, Func<double> aFlowRate)
        {
            volume = aVolume;
            pumpsOutputPerStroke = aPumpsOutputPerStroke;
            flowRate = aFlowRate;
        }
        [Browsable(false)]
        public double _Volume { get { return volume(); } }
        public double Volume { get { return GetMeasured(() => _Volume, 5000L); } }
        public int GetStrokes()
        {
            // Example: an output of 15 becomes 0.015, so a volume of 30 needs 2000 strokes; any
            // fraction is rounded up to a whole stroke.
            double pumpsOutput = pumpsOutputPerStroke() / 1000; //pumps output in cub.m per stroke
            if (pumpsOutput <= 0) throw new ApplicationException(Properties.Resources.PumpsOutputPerStrokeGreaterThanZero);
            return Convert.ToInt32(Math.Ceiling(_Volume / pumpsOutput));
        }
        [Browsable(false)]
        public int? _Strokes
        {
            get
            {
                return GetCalculated<int>(GetStrokes);
            }
        }
        public int? Strokes { get { return _Strokes; } }
        public TimeSpan GetDuration()
        {
            double lFlowRate = flowRate();
            if (lFlowRate <= 0) return TimeSpan.Zero;
            // Volume divided by flow rate, times 60, gives seconds, rounded to a whole second;
            // e.g. 30 at 15 gives 120 seconds.
            return TimeSpan.FromSeconds(Math.Round(_Volume / lFlowRate * 60));
        }
        [Browsable(false)]
        public TimeSpan? _Duration
        {
            get
            {
                return GetCalculated<TimeSpan>(GetDuration);
            }
        }
        public TimeSpan? Duration { get { return _Duration; } }
    }
}
