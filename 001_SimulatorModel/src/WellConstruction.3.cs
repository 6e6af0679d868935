/*
 * Models a well's construction as four owned section lists (hole, annular, pipe and surface
 * equipment) with an ownership link to a SimulationProcess. Depths, TVDs, the shoe depth and a set
 * of volumes are all derived from those lists. Each of the four public list getters calls LoadData
 * before returning its list. The constructor builds six VolumeAccounting objects, each pairing one
 * volume method with the owning process's pump output and flow rate. The static Read methods fill
 * an instance in a fixed order: surface equipment, hole sections, pipe sections, then annulus,
 * because the annulus is built from the already-filled hole and pipe lists.
 */
using CalcLibrary;
using EFCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using CalcLibrary.WellDesign;
using WellDesign = CalcLibrary.WellDesign;

namespace SimulatorModel
{
    public class WellConstruction : CustomEFObject
    {
        /// <summary>
        /// This expression selects the backing hole-section collection and is handed to the EFList
        /// created in the constructor.
        /// </summary>
        private static Expression<Func<WellConstruction, ICollection<HoleSection>>> holeSectionsProperty = t => t._HoleSections;
        [Browsable(false)]
        public EFList<WellConstruction, HoleSection> _HoleSections { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleSections")]
        public EFList<WellConstruction, HoleSection> HoleSections
        {
            get
            {
                _HoleSections.LoadData();
                return _HoleSections;
            }
        }

        private static Expression<Func<WellConstruction, ICollection<AnnularSection>>> annulurSectionsProperty = t => t._AnnularSections;
        [Browsable(false)]
        public EFList<WellConstruction, AnnularSection> _AnnularSections { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "AnnularSections")]
        [NotMapped]
        public EFList<WellConstruction, AnnularSection> AnnularSections
        {
            get
            {
                _AnnularSections.LoadData();
                return _AnnularSections;
            }
        }

        private static Expression<Func<WellConstruction, ICollection<WCPipeSection>>> pipeSectionsProperty = t => t._PipeSections;
        [Browsable(false)]
        public EFList<WellConstruction, WCPipeSection> _PipeSections { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "PipeSections")]
        [NotMapped]
        public EFList<WellConstruction, WCPipeSection> PipeSections
        {
            get
            {
                _PipeSections.LoadData();
                return _PipeSections;
            }
        }

        private static Expression<Func<WellConstruction, ICollection<SESection>>> seSectionsProperty = t => t._SurfaceEquipment;
        [Browsable(false)]
        public EFList<WellConstruction, SESection> _SurfaceEquipment { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "SurfaceEqiupment")]
        [NotMapped]
        public EFList<WellConstruction, SESection> SurfaceEquipment
        {
            get
            {
                _SurfaceEquipment.LoadData();
                return _SurfaceEquipment;
            }
        }

        [Browsable(false)]
        public double _HoleDepth
        {
            get
            {
                // The depth is the bottom of the last hole section in list order, so it is the
                // deepest point only when sections are stored top to bottom. An empty list gives
                // 0.
                HoleSection aHoleSection = HoleSections.LastOrDefault();
                if (aHoleSection == null)
                    return 0d;
                else
                    return aHoleSection._Bottom;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "HoleDepth")]
        public double HoleDepth
        {
            get { return GetMeasured(() => _HoleDepth, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double _HoleTVD
        {
            get
            {
                // Without an interval or wellbore this returns 0. _BitTVD in the same case falls
                // back to the measured bit depth instead.
                if ((SimulationProcess.Interval != null) && (SimulationProcess.Interval.Wellbore != null))
                    return SimulationProcess.Interval.Wellbore.GetTVD(_HoleDepth);
                else
                    return 0d;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "HoleTVD")]
        public double HoleTVD
        {
            get { return GetMeasured(() => _HoleTVD, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double _BitDepth
        {
            get
            {
                // ReadPipeSections stores the section with the largest internal top last, so its
                // bottom is taken as the bit. With no pipe sections the result is 0.
                WCPipeSection s = PipeSections.LastOrDefault();
                if (s == null)
                    return 0d;
                else
                    return s._Bottom;
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "BitDepth")]
        public double BitDepth
        {
            get { return GetMeasured(() => _BitDepth, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double _BitTVD
        {
            get
            {
                if (SimulationProcess.Interval == null || SimulationProcess.Interval.Wellbore == null)
                    return _BitDepth;
                else
                    return SimulationProcess.Interval.Wellbore.GetTVD(_BitDepth);
            }
        }

        [DisplayNameRes(typeof(Properties.Resources), "BitTVD")]
        public double BitTVD
        {
            get { return GetMeasured(() => _BitTVD, SimulatorContext.DomainIds.DepthAndLength); }
        }

        /// <summary>
        /// SimulationProcessId and SimulationProcess both read and write through this ownership
        /// object.
        /// </summary>
        public EFOwnership<SimulationProcess, WellConstruction> _SimulationProcess { get; private set; }

        private static Expression<Func<WellConstruction, SimulationProcess>> ownerProperty = t => t.SimulationProcess;

        /// <summary>
        /// This tells the ownership object which of the owner's lists holds this instance: the
        /// process's _WellConstruction collection.
        /// </summary>
        private static Func<SimulationProcess, IList<WellConstruction>> childsListProperty = t=> t._WellConstruction;

        public WellConstruction()
        {
            // Each setter lambda assigns this instance as the item's WellConstruction, so items
            // added through a list point back to this owner.
            _HoleSections = new EFList<WellConstruction, HoleSection>(this, holeSectionsProperty, (t, v) => t.WellConstruction = v);
            _AnnularSections = new EFList<WellConstruction, AnnularSection>(this, annulurSectionsProperty, (t, v) => t.WellConstruction = v);
            _PipeSections = new EFList<WellConstruction, WCPipeSection>(this, pipeSectionsProperty, (t, v) => t.WellConstruction = v);
            _SurfaceEquipment = new EFList<WellConstruction, SESection>(this, seSectionsProperty, (t, v) => t.WellConstruction = v);
            _SimulationProcess = new EFOwnership<SimulationProcess, WellConstruction>(this, ownerProperty, childsListProperty);


            // The pump-output and flow-rate lambdas dereference SimulationProcess and its
            // DrillingParameters only when called. Reading Volume needs no owner, but Strokes and
            // Duration need SimulationProcess set first, since each calls its lambda before using
            // the volume.
            AnnularsVolume = new VolumeAccounting(GetAnnulusVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            HoleVolume = new VolumeAccounting(GetHoleVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            StringCapacity = new VolumeAccounting(GetStringCapacity, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            SurfaceEquipmentVolume = new VolumeAccounting(GetSurfaceEquipmentVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            HoleVolumeWithString = new VolumeAccounting(GetHoleVolumeWithString, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
            CirculationVolume = new VolumeAccounting(GetCirculationVolume, () => SimulationProcess._PumpsOutputPerStroke, () => SimulationProcess.DrillingParameters._FlowRate);
        }

        public long? SimulationProcessId
        {
            get { return _SimulationProcess.OwnerId; }
            set { _SimulationProcess.OwnerId = value; }
        }

        public SimulationProcess SimulationProcess
        {
            get { return _SimulationProcess.Owner; }
            set { _SimulationProcess.Owner = value; }
        }

        #region Volumes

        public double GetAnnulusVolume()
        {
            return AnnularSections.Sum(t => t._Volume);
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "AnnularsVolume")]
        public VolumeAccounting AnnularsVolume { get; private set; }

        public double GetStringCapacity()
        {
            // This sums over _PipeSections directly rather than through PipeSections, so no
            // LoadData call is made on this path; _StringDisplacement does the same.
            return _PipeSections.Sum(t => t._Capacity);
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StringCapacity")]
        public VolumeAccounting StringCapacity { get; private set; }

        [Browsable(false)]
        public double _StringDisplacement { get { return _PipeSections.Sum(t => t._Displacement); } }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "StringDisplacement")]
        public double StringDisplacement
        {
            get { return GetMeasured(() => _StringDisplacement, SimulatorContext.DomainIds.Volume); }
        }

        public double GetHoleVolume()
        {
            return HoleSections.Sum(t => t._Volume);
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleVolume")]
        public VolumeAccounting HoleVolume { get; private set; }

        public double GetHoleVolumeWithString()
        {
            // The steel displaced by the string is subtracted from the open hole volume. For
            // example, hole 50 and displacement 4 give 46.
            return GetHoleVolume() - _StringDisplacement;
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HoleVolumeWithPipes")]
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
            // The three parts are summed. For example, annulus 30, string capacity 10 and surface
            // equipment 2 give a circulation volume of 42.
            return GetAnnulusVolume() + GetStringCapacity() + GetSurfaceEquipmentVolume();
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CirculationVolume")]
        public VolumeAccounting CirculationVolume { get; private set; }

        #endregion

        [Browsable(false)]
        public double? _ShoeMD
        {
            get
            {
                // The shoe is taken at the top of the first open-hole section, or at the bottom of
                // the last section when no open hole exists.
                HoleSection casingsection = HoleSections.FirstOrDefault(t => t._SectionType == WCDetailType.OpenHole);
                // Example: casing 0-500 followed by open hole 500-1200 gives a shoe at 500, the
                // open hole's top. With no open hole the last section's bottom is used, and an
                // empty list falls through to null.
                if (casingsection == null)
                {
                    casingsection = HoleSections.LastOrDefault();
                    if (casingsection != null)
                        return casingsection._Bottom;
                }

                // An open hole that is itself the first hole section yields no shoe, so the result
                // is null.
                if (casingsection != null && casingsection != HoleSections.FirstOrDefault())
                    return casingsection._Top;

                return null;
            }
        }

        public double? ShoeMD
        {
            // _ShoeMD is evaluated before the call rather than passed as a lambda, so it is
            // recomputed on every read of ShoeMD.
            get { return GetMeasured(_ShoeMD, SimulatorContext.DomainIds.DepthAndLength); }
        }

        [Browsable(false)]
        public double? _ShoeTVD
        {
            get
            {
                // A null shoe stays null. With no interval or wellbore the measured depth is
                // returned unchanged.
                double? value = _ShoeMD;
                if (value.HasValue && SimulationProcess.Interval != null && SimulationProcess.Interval.Wellbore != null)
                    value = SimulationProcess.Interval.Wellbore.GetTVD(value.Value);
                return value;
            }
        }

        /// <summary>
        /// ReadAnnulus uses this shared converter to turn a WCDetailType into display text for
        /// section descriptions.
        /// </summary>
        public static EnumDescriptionConverter WCDetailConverter = new EnumDescriptionConverter(typeof(WellDesign.WCDetailType));

        public static void ReadSurfaceEquipment(WellConstruction aDestination, SurfaceEquipment aDataSource)
        {
            // A null source adds nothing. Otherwise four sections are appended in the fixed order
            // kelly, hose, standpipe and swivel, each copying a diameter and length from the
            // source.
            if (aDataSource == null)
                return;

            SESection aKelly = aDestination.SurfaceEquipment.Add(true);
            aKelly._SectionType = SimulatorModel.SurfaceSection.Kelly;
            aKelly._Diameter = aDataSource._KellyID;
            aKelly._Length = aDataSource._KellyLength;

            SESection aHose = aDestination.SurfaceEquipment.Add(true);
            aHose._SectionType = SimulatorModel.SurfaceSection.Hose;
            aHose._Diameter = aDataSource._HoseID;
            aHose._Length = aDataSource._HoseLength;

            SESection aSPipe = aDestination.SurfaceEquipment.Add(true);
            aSPipe._SectionType = SimulatorModel.SurfaceSection.Standpipe;
            aSPipe._Diameter = aDataSource._StandPipeID;
            aSPipe._Length = aDataSource._StandPipeLength;

            SESection aSwivel = aDestination.SurfaceEquipment.Add(true);
            aSwivel._SectionType = SimulatorModel.SurfaceSection.Swivel;
            aSwivel._Diameter = aDataSource._SwivelID;
            aSwivel._Length = aDataSource._SwivelLength;
        }

        public static void ReadHoleSections(WellConstruction aDestination, List<WellDesign.WCDetail> aDataSource)
        {
            // Sections are appended to whatever is already in the list without clearing it, so
            // calling this twice leaves each detail in the list twice.
            foreach (WellDesign.WCDetail item in aDataSource)
            {
                HoleSection hSec = aDestination.HoleSections.Add(true);
                hSec._Top = item.Top;
                hSec._Bottom = item.Bottom;
                hSec._Diameter = item.ID;
                hSec._SectionType = item.DetailType;
            }
        }

        public static void ReadPipeSections(WellConstruction aDestination, DrillString aDataSource, double aBitPosition)
        {
            // EndUpdate sits in finally, so the update bracket is closed even when the
            // bit-position check throws.
            aDestination.PipeSections.BeginUpdate();
            try
            {
                aDestination.PipeSections.Clear();
                // The loop walks the drill string from its last section back to the first,
                // inserting each at index 0 so the list ends in source order. It stops once no bit
                // position remains, which skips upper sections when the bit is shallow.
                for (int i = aDataSource.Sections.Count - 1; i >= 0; i--)
                {
                    if (!(aBitPosition > 0d))
                        break;

                    DSSection pSection = aDataSource.Sections[i];
                    WCPipeSection newpPipe = new WCPipeSection();
                    newpPipe.WellConstruction = aDestination;
                    aDestination.PipeSections.Insert(0, newpPipe);
                    newpPipe._Pipe = pSection._Pipe;
                    // The first source section absorbs all remaining length, while the others are
                    // capped at their own length. For example, with bit 1000 and sections A 800, B
                    // 300: B gets 300 with top 700, then A gets 700 with top 0.
                    if (i == 0)
                        newpPipe._Length = aBitPosition;
                    else
                        newpPipe._Length = Math.Min(aBitPosition, pSection._Length);
                    aBitPosition = aBitPosition - newpPipe._Length;
                    if (aBitPosition < 0)
                        throw new ApplicationException(String.Format(Properties.Resources.ProblemWithBitPositionCalculations_F1, aBitPosition));
                    // The remaining bit position after subtracting this section is the distance
                    // from surface to its top.
                    newpPipe._InternalTop = aBitPosition;

                }

                // Positions are 1-based in the final list order. They are assigned after all
                // inserts because each Insert(0, ...) shifts the earlier items down.
                for (int i = 0; i < aDestination.PipeSections.Count; i++)
                {
                    aDestination.PipeSections[i]._Position = i + 1;
                }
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
                // The library builds the annular geometry from the given hole and pipe lists, and
                // the existing annular sections are then replaced by it.
                List<WellDesign.WCDetail> data = WellDesign.WellConstruction.BuildAnnulars(aHoleSections, aPipeSections);
                aDestination.AnnularSections.Clear();
                foreach (var item in data)
                {
                    AnnularSection aSection = aDestination.AnnularSections.Add(true);
                    aSection._OD = item.OD;
                    aSection._ID = item.ID;
                    aSection._Top = item.Top;
                    aSection._Bottom = item.Bottom;
                    // _BottomTVD is filled only when a TVD function is supplied; otherwise it is
                    // not set.
                    if (aGetTVD != null)
                        aSection._BottomTVD = aGetTVD(item.Bottom);
                    // The description pairs the detail type's text with the pipe type of the pipe
                    // section spanning the annular section's midpoint. For example, a 100-300
                    // section looks up depth 200.
                    double lmiddle = (aSection._Top + aSection._Bottom) / 2;
                    aSection._Description = String.Format("{0} - {1}", WCDetailConverter.ToDescription(item.DetailType), aDestination.PipeSections.FirstOrDefault(t => t._Top <= lmiddle && t._Bottom >= lmiddle)._Pipe._PipeType.Name);

                }
            }
            finally
            {
                aDestination.AnnularSections.EndUpdate();
            }
        }

        public static void ReadData(WellConstruction aDestination, SurfaceEquipment aSurfaceEquipment, List<WellDesign.WCDetail> aHoleSections, DrillString aDrillString, double aBitPosition, Func<double, double> aGetTVD)
        {
            ReadSurfaceEquipment(aDestination, aSurfaceEquipment);
            ReadHoleSections(aDestination, aHoleSections);
            ReadPipeSections(aDestination, aDrillString, aBitPosition);
            ReadAnnulus(aDestination, aDestination.HoleSections, aDestination.PipeSections, aGetTVD);
        }

    }
}
