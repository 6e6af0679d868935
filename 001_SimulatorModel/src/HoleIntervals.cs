/*
 * Describes the drilling intervals of a project. Each DrillingInterval belongs to a Project
 * through ProjectIntervals, points at a HoleSize and a Wellbore through EFLink objects, and may
 * own one CasingString. Only the bottom depth is stored; the top is derived from the previous
 * interval on the same wellbore, or from the wellbore or rig when there is none, so the intervals
 * on one wellbore form a continuous chain. Changing an interval notifies the project's
 * DrilledIntervals list, whose OnListChanged then raises a change of the project's
 * InitialOperationsDepth. DrillingIntervals also seeds each new interval with a wellbore and a
 * default length.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "DrillingInterval")]
    public class DrillingInterval : CustomEFObject, IPositional, IValidatableObject
    {
        /// <summary>
        /// Static expressions shared by every instance; they tell the link and child helpers which
        /// property holds the related entity.
        /// </summary>
        static Expression<Func<DrillingInterval, HoleSize>> holeSizeProperty = t => t._HoleSize;
        static Expression<Func<DrillingInterval, ICollection<CasingString>>> casingProperty = t => t._CasingString;

        /// <summary>
        /// Creates the ownership, link and child helpers up front, because _HoleSizeId,
        /// _WellboreId, ProjectId and the other wrappers dereference them without a null check.
        /// </summary>
        public DrillingInterval() : base()
        {
            _Project = new ProjectIntervals(this);
            HoleSizeLink = new EFLink<DrillingInterval, HoleSize>(this, holeSizeProperty);
            WellboreLink = new IntervalWellBore(this);
            // The setter lambda writes the back reference from the casing string to this interval.
            _CasingString = new EFSingleChild<DrillingInterval, CasingString>(this, casingProperty, (t, v) => t.DrillingInterval = v, false);
        }

        [Browsable(false)]
        public virtual double _TopMD
        {
            // Tops chain off the previous interval. For example, on one wellbore, intervals at
            // positions 1 and 2 with bottoms of 500 and 1200 give the interval at position 3 a top
            // of 1200, while the interval at position 1 starts at the wellbore's _Top.
            get
            {
                if (Project == null)
                    return 0;

                // Without a wellbore, the top falls back to the rig: the first-section depth when
                // an FSPipe is set, otherwise the RKB depth.
                if (Wellbore == null)
                    return Project.Rig.FSPipe != null ? Project.Rig._FstSectionDepth : Project.Rig._RKBDepth;

                // LastOrDefault takes the last match in list order, so this result depends on
                // DrilledIntervals being ordered by Position.
                var last = Project.DrilledIntervals.LastOrDefault(t => t.Wellbore == Wellbore && t.Position < Position);
                if (last == null)
                    return Wellbore._Top;
                return last._BottomMD;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TopMD")]
        public double TopMD
        {
            get
            {
                return GetMeasured(() => _TopMD, (ushort)(UM.LENGTH));
            }
        }

        //VALUE
        [Browsable(false)]
        public double _BottomMD
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "BottomMD"), CustomValidation(typeof(DrillingInterval), "BottomRange")]
        public double BottomMD
        {
            get
            {
                return GetMeasured(() => _BottomMD, (ushort)(UM.LENGTH));
            }
            set
            {
                // Both bounds are checked before anything is stored, so a rejected value leaves
                // _BottomMD unchanged and surfaces as an ApplicationException.
                if (value <= TopMD)
                    throw new ApplicationException(string.Format(Properties.Resources.ValueShouldBeGreaterThan_F1, Properties.Resources.TopMD));
                // Only an interval that has a successor on its wellbore checks the upper bound, so
                // the next interval keeps a positive length.
                DrillingInterval next = _Project.List.Skip(_Project.List.IndexOf(this) + 1).FirstOrDefault(t => t.Wellbore == Wellbore);
                if (next != null && value >= next.BottomMD)
                    throw new ApplicationException(Properties.Resources.ValueShouldBeLessBottomMDofNextInterval);
                SetMeasured(BottomMD, value, (v) => _BottomMD = v, (ushort)(UM.LENGTH));
            }
        }

        [Browsable(false)]
        [NotMapped]
        public double _TopTVD
        {
            get
            {
                // With no wellbore there is no survey to use, so the top TVD is taken as equal to
                // the top MD.
                if (Wellbore == null)
                    return _TopMD;
                return Wellbore.GetTVD(_TopMD);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "TopTVD")]
        public double TopTVD
        {
            get
            {
                return GetMeasured(() => _TopTVD, (ushort)(UM.LENGTH));
            }
        }

        [Browsable(false)]
        [NotMapped]
        public double _BottomTVD
        {
            get
            {
                if (Wellbore == null)
                    return _BottomMD;
                return Wellbore.GetTVD(_BottomMD);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "BottomTVD")]
        public double BottomTVD
        {
            get
            {
                return GetMeasured(() => _BottomTVD, (ushort)(UM.LENGTH));
            }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<DrillingInterval, HoleSize> HoleSizeLink
        {
            get;
            set;
        }
        [Browsable(false)]
        public long? _HoleSizeId
        {
            get { return HoleSizeLink.Id; }
            set { HoleSizeLink.Id = value; }
        }

        //REFERENCIA
        [Browsable(false)]
        public HoleSize _HoleSize
        {
            get
            {
                return HoleSizeLink.Entity;
            }
            // This mapped setter passes the value to OnContextLoad. The public HoleSize setter
            // instead goes through SetValue and assigns HoleSizeLink.Entity.
            set
            {
                HoleSizeLink.OnContextLoad(value);
            }
        }

        [ValidationExt.Required(), NotMapped, DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "HoleSize")]
        public HoleSize HoleSize
        {
            get
            {
                return _HoleSize;
            }
            set
            {
                SetValue(_HoleSize, value, (v) => HoleSizeLink.Entity = v);
            }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<DrillingInterval, Wellbore> WellboreLink
        {
            get;
            set;
        }
        [Browsable(false)]
        public long? _WellboreId
        {
            get { return WellboreLink.Id; }
            set { WellboreLink.Id = value; }
        }

        //REFERENCIA
        [Browsable(false)]
        public Wellbore _Wellbore
        {
            get
            {
                return WellboreLink.Entity;
            }
            // Same split as the hole size reference: the mapped setter uses OnContextLoad, while
            // the public Wellbore setter goes through SetValue.
            set
            {
                WellboreLink.OnContextLoad(value);
            }
        }

        [ValidationExt.Required(), NotMapped, DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Wellbore")]
        public Wellbore Wellbore
        {
            get
            {
                return _Wellbore;
            }
            set
            {
                SetValue(_Wellbore, value, (v) => WellboreLink.Entity = v);
            }
        }

        [NotMapped]
        [Browsable(false)]
        public ProjectIntervals _Project
        {
            get;
            private set;
        }

        [Browsable(false)]
        public long? ProjectId
        {
            get { return _Project.OwnerId; }
            set { _Project.OwnerId = value; }
        }

        public Project Project
        {
            get { return _Project.Owner; }
            set { _Project.Owner = value; }
        }

        [Browsable(false), DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CasingString")]
        public EFSingleChild<DrillingInterval, CasingString> _CasingString
        {
            get;
            private set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CasingString")]
        public CasingString CasingString
        {
            get
            {
                return _CasingString.Child;
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "CasingInstalled"), NotImportable()]
        public bool CasingInstalled
        {
            get
            {
                return _CasingString.ChildExist;
            }
            // Installing or removing casing is delegated to ChildExist on the single-child helper;
            // CasingString reads that helper's Child.
            set
            {
                _CasingString.ChildExist = value;
            }
        }

        /// <summary>
        /// After the base notification, reports this interval as changed at its index in the
        /// project's DrilledIntervals list, so the change reaches that list's listeners. That
        /// list's OnListChanged in turn raises InitialOperationsDepth on the project.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (Project != null)
                Project.DrilledIntervals.OnListChanged(ListChangedType.ItemChanged, Project.DrilledIntervals.IndexOf(this));
        }

        [Browsable(false)]
        public string _Description
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Description")]
        public string Description
        {
            get { return _Description; }
            set { SetValue(Description, value, (v) => _Description = v); }
        }

        public override string ToString()
        {
            // Formats the diameter and its unit symbol, then the top and bottom MD followed by the
            // length unit symbol. Unknown replaces the diameter when no hole size is set.
            return string.Format("{0} {1}: {2} - {3} {4}",
                HoleSize == null ? Properties.Resources.Unknown : HoleSize.Diameter.ToString(),
                Domain.GetCurrentOUMSymbol(Context, (ushort)UM.DIAMETER),
                TopMD,
                BottomMD,
                Domain.GetCurrentOUMSymbol(Context, (ushort)UM.LENGTH)
                );
        }

        [Browsable(false)]
        public bool _GeneratedByUpdate
        {
            get;
            set;
        }

        [Browsable(false)]
        public int _Position
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Position")]
        public int Position
        {
            get { return _Position; }
            set
            {
                // Assigning a position is handed to ChangePosition on the project's
                // DrilledIntervals, so Project must be set before Position is assigned.
                Project.DrilledIntervals.ChangePosition(this, value);
            }
        }

        /// <summary>
        /// Static CustomValidation target for BottomMD. It passes whenever ValidatingByContext is
        /// set; otherwise it fails when the bottom is not greater than the interval's TopMD, so a
        /// top of 1000 with a bottom of 1000 fails.
        /// </summary>
        public static ValidationResult BottomRange(double value, ValidationContext context)
        {
            if (ValidatingByContext)
                return ValidationResult.Success;
            var tinter = context.ObjectInstance as DrillingInterval;
            if (value <= tinter.TopMD)
                return new ValidationResult(string.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.Bottom, Properties.Resources.Top));
            return ValidationResult.Success;
        }

        /// <summary>
        /// A sidetrack interval is valid only if some interval on the parent wellbore reaches the
        /// sidetrack's _Top. For example, a sidetrack starting at 2000 passes when a parent
        /// interval has a bottom of 2500, and fails when the deepest parent bottom is 1500.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();
            // Intervals with no wellbore, or on a wellbore that is not a SideTrack, produce no
            // errors here.
            if (Wellbore != null)
            {
                if (Wellbore is SideTrack && !Project.DrilledIntervals.Any(t => t.Wellbore == (Wellbore as SideTrack).Parent && t._BottomMD >= (Wellbore as SideTrack)._Top))
                    errors.Add(new ValidationResult(string.Format(Properties.Resources.ConstructionPhaseSTError_F2, (Wellbore as SideTrack).Parent, Wellbore)));

            }
            return errors;
        }
    }

    /// <summary>
    /// The project's list of drilling intervals, mapped to Project._DrilledIntervals.
    /// </summary>
    public class DrillingIntervals : EFList<Project, DrillingInterval>
    {
        static Expression<Func<Project, ICollection<DrillingInterval>>> childProperty = t => t._DrilledIntervals;
        public DrillingIntervals(Project aOwner, Action<DrillingInterval, Project> aSetter)
            : base(aOwner, childProperty, aSetter)
        {
        }

        protected override void FillNew(DrillingInterval aChild)
        {
            // The wellbore is assigned before the bottom is computed because _TopMD depends on it.
            // With exactly one wellbore in the project the choice is unambiguous; otherwise the
            // interval starts with none, and its top falls back to the rig depth.
            if (Owner.Wellbores.Count == 1)
                aChild.Wellbore = Owner.Wellbores.FirstOrDefault();
            // New intervals get a default length: the bottom is the top plus 50 passed through
            // UnitSystem.ToSource for length, which keeps the bottom greater than the top.
            aChild._BottomMD = aChild._TopMD + UnitSystem.ToSource(50, (ushort)UM.LENGTH);
        }

        /// <summary>
        /// Any list change, including the ItemChanged raised by DrillingInterval._PropertyChanged,
        /// also raises InitialOperationsDepth on the project once the project has a rig.
        /// </summary>
        public override void OnListChanged(ListChangedType aChangedType, int aIndex)
        {
            base.OnListChanged(aChangedType, aIndex);
            if (Owner != null && Owner.Rig != null)
                Owner._PropertyChanged("InitialOperationsDepth");
        }
    }

    /// <summary>
    /// Ownership helper that ties an interval to its Project through the Project property and to
    /// the project's DrilledIntervals list.
    /// </summary>
    public class ProjectIntervals : EFOwnership<Project, DrillingInterval>
    {
        static Expression<Func<DrillingInterval, Project>> ownerProperty = t => t.Project;

        public ProjectIntervals(DrillingInterval aChild)
            : base(aChild, ownerProperty, t => t.DrilledIntervals)
        {
        }
    }

    /// <summary>
    /// Wellbore link whose choice of wellbores is limited to those of the interval's project;
    /// reading AvailableEntities needs Project to be set.
    /// </summary>
    public class IntervalWellBore : EFLink<DrillingInterval, Wellbore>
    {
        static Expression<Func<DrillingInterval, Wellbore>> wellboreProperty = t => t._Wellbore;

        public IntervalWellBore(DrillingInterval aOwner)
            : base(aOwner, wellboreProperty)
        {

        }

        public override List<Wellbore> AvailableEntities
        {
            get
            {
                return Owner.Project.Wellbores;
            }
        }
    }
}
