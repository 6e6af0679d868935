/*
 * Models one drilling interval whose top depth is not stored but derived: it is the stored bottom
 * of the interval before it on the same wellbore, else the wellbore top, else a rig depth when no
 * wellbore is set. Only the bottom measured depth is persisted, and vertical depths come from the
 * wellbore's conversion of the measured ones. Helper objects built in the constructor hold the
 * links to the hole size, wellbore, owning project and optional casing, and the underscored
 * properties map them to stored ids. Any property change re-raises an item-changed notice on the
 * project's interval list, which makes the project raise a change for InitialOperationsDepth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "DrillingInterval")]
    public class DrillingInterval : CustomEFObject, IPositional, IValidatableObject
    {        
        /// <summary>
        /// Selects the backing member that the hole size link reads and writes.
        /// </summary>
        static Expression<Func<DrillingInterval, HoleSize>> holeSizeProperty = t => t._HoleSize;

        static Expression<Func<DrillingInterval, ICollection<CasingString>>> casingProperty = t => t._CasingString;

        /// <summary>
        /// Every helper must exist before any property is read, because the id properties, Project
        /// and the depth getters all go through them. The casing child gets a setter lambda that
        /// points the casing back at this interval.
        /// </summary>
        public DrillingInterval()
        {
            _Project = new ProjectIntervals(this);
            HoleSizeLink = new EFLink<DrillingInterval, HoleSize>(this, holeSizeProperty);
            WellboreLink = new IntervalWellBore(this);
            _CasingString = new EFSingleChild<DrillingInterval, CasingString>(this, casingProperty, (CasingString t, DrillingInterval v) => t.DrillingInterval = v, false);
        }

        [Browsable(false)]
        public virtual double _TopMD
        {
            get
            {
                // Without an owning project no depth can be derived, so the top is 0.
                if (Project == null)
                    return 0;
                if (Wellbore == null)
                {
                    // With no wellbore the top is a rig depth, and which one depends on whether
                    // the rig has an FSPipe.
                    if (Project.Rig.FSPipe == null)
                        return Project.Rig._RKBDepth;
                    else
                        return Project.Rig._FstSectionDepth;
                }
                // Takes the last interval in list order on the same wellbore with a smaller
                // Position. For positions 0, 1 and 2 on one wellbore, the interval at 2 starts at
                // the stored bottom of the last earlier-positioned one found in the list.
                DrillingInterval prev = Project.DrilledIntervals.LastOrDefault(t => t.Wellbore == Wellbore && t.Position < Position);
                if (prev == null)
                    return Wellbore._Top;
                else
                    return prev._BottomMD;
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TopMD")]
        public double TopMD { get { return GetMeasured(() => _TopMD, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false)]
        public double _BottomMD { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BottomMD")]
        [CustomValidation(typeof(DrillingInterval), "BottomRange")]
        public double BottomMD
        {
            get
            {
                return GetMeasured(() => _BottomMD, SimulatorContext.DomainIds.DepthAndLength);
            }
            set 
            {
                // Both checks compare display values, so they share the incoming value's unit. If
                // the top shows 1000 and the next interval's bottom shows 1500, only values
                // strictly between 1000 and 1500 are accepted.
                if (value <= TopMD)
                    throw new ApplicationException(String.Format(Properties.Resources.ValueShouldBeGreaterThan_F1, Properties.Resources.TopMD));
                DrillingInterval next = _Project.List.Skip(_Project.List.IndexOf(this) + 1).FirstOrDefault(t => t.Wellbore == Wellbore);
                if (next != null && value >= next.BottomMD)
                    throw new ApplicationException(Properties.Resources.ValueShouldBeLessBottomMDofNextInterval);
                // The old display value and the new one go to SetMeasured, which writes the stored
                // bottom through the lambda.
                SetMeasured(BottomMD, value, v => _BottomMD = v, SimulatorContext.DomainIds.DepthAndLength); 
            } 
        }

        [Browsable(false), NotMapped]
        public double _TopTVD
        {
            get
            {
                // Without a wellbore no trajectory is available, so vertical depth is taken equal
                // to measured depth.
                if (Wellbore == null)
                    return _TopMD;
                else
                    return Wellbore.GetTVD(_TopMD);
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "TopTVD")]
        public double TopTVD { get { return GetMeasured(() => _TopTVD, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false), NotMapped]
        public double _BottomTVD
        {
            get
            {
                // Same fallback as the top: measured depth stands in when there is no wellbore.
                if (Wellbore == null)
                    return _BottomMD;
                else
                    return Wellbore.GetTVD(_BottomMD);
            }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "BottomTVD")]
        public double BottomTVD { get { return GetMeasured(() => _BottomTVD, SimulatorContext.DomainIds.DepthAndLength); } }

        [Browsable(false), NotMapped]
        public EFLink<DrillingInterval, HoleSize> HoleSizeLink { get; set; }
        // для сохранения в БД
        [Browsable(false)]
        public Int64? _HoleSizeId { get { return HoleSizeLink.Id; } set { HoleSizeLink.Id = value; } }
        [Browsable(false)]
        public HoleSize _HoleSize { get { return HoleSizeLink.Entity; } set { HoleSizeLink.OnContextLoad(value); } }

        [NotMapped]
        [EFCore.ValidationExt.Required()]
        [DisplayNameRes(typeof(Properties.Resources), "HoleSize")]
        public HoleSize HoleSize
        {
            get { return _HoleSize; }
            // The setter goes through the link rather than _HoleSize, whose setter is only for
            // loading from the context.
            set { SetValue(_HoleSize, value, v => HoleSizeLink.Entity = v); }
        }

        [Browsable(false), NotMapped]
        public EFLink<DrillingInterval, Wellbore> WellboreLink { get; set; }
        // для сохранения в БД
        [Browsable(false)]
        public Int64? _WellboreId { get { return WellboreLink.Id; } set { WellboreLink.Id = value; } }
        [Browsable(false)]
        public Wellbore _Wellbore { get { return WellboreLink.Entity; } set { WellboreLink.OnContextLoad(value); } }

        [NotMapped]
        [EFCore.ValidationExt.Required()]
        [DisplayNameRes(typeof(Properties.Resources), "Wellbore")]
        public Wellbore Wellbore
        {
            get { return _Wellbore; }
            // Assigning through WellboreLink.Entity keeps the stored id and the entity together.
            set { SetValue(_Wellbore, value, v => WellboreLink.Entity = v); }
        }
        
        [Browsable(false), NotMapped]
        public ProjectIntervals _Project { get; private set; }
        // для сохранения в БД
        [Browsable(false)]
        public Int64? ProjectId { get { return _Project.OwnerId; } set { _Project.OwnerId = value; } }
        /// <summary>
        /// Project is read through the ownership helper, so setting it also moves the interval's
        /// owner id.
        /// </summary>
        public Project Project { get { return _Project.Owner; } set { _Project.Owner = value; } }

        [DisplayNameRes(typeof(Properties.Resources), "CasingString")]
        [Browsable(false)]
        public EFSingleChild<DrillingInterval, CasingString> _CasingString { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CasingString")]
        public CasingString CasingString { get { return _CasingString.Child; } }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CasingInstalled")]
        [NotImportable]
        public Boolean CasingInstalled { get { return _CasingString.ChildExist; } set { _CasingString.ChildExist = value; } }

        #region PropertyChanged
        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Tells bound views of the project's interval list that this row changed. Because the
            // top of the next interval is derived from this one's bottom, a refresh is needed for
            // neighbours to show new depths.
            if (Project != null)
                Project.DrilledIntervals.OnListChanged(System.ComponentModel.ListChangedType.ItemChanged, Project.DrilledIntervals.IndexOf(this));
        }
        #endregion

        [Browsable(false)]
        public String _Description { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Description")]
        public String Description { get { return _Description; } set { SetValue(Description, value, v => _Description = v); } }

        public override string ToString()
        {
            // Produces text like "diameter unit: top - bottom unit", with the resource text for
            // unknown in place of the diameter when no hole size is set.
            return String.Format("{0} {1}: {2} - {3} {4}", HoleSize != null ? HoleSize.Diameter.ToString() : Properties.Resources.Unknown, Domain.GetCurrentOUMSymbol(Context, 7000),
                TopMD, BottomMD, Domain.GetCurrentOUMSymbol(Context, 1000));
        }

        #region Position
        [Browsable(false)]
        public Boolean _GeneratedByUpdate { get; set; }
        [Browsable(false)]
        public Int32 _Position { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Position")]
        public Int32 Position { get { return _Position; } set { Project.DrilledIntervals.ChangePosition(this, value); } }
        #endregion

        public static ValidationResult BottomRange(double value, ValidationContext context)
        {
            // No result is produced while ValidatingByContext is set.
            if (ValidatingByContext)
                return ValidationResult.Success;
            var interval = context.ObjectInstance as DrillingInterval;
            // Same rule as the BottomMD setter: a bottom equal to the top fails.
            if (value <= interval.TopMD)
                return new ValidationResult(String.Format(Properties.Resources.ValueOfGTh_F2, Properties.Resources.Bottom, Properties.Resources.Top));
            else
                return ValidationResult.Success;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> result = new List<ValidationResult>();
            // A sidetrack must leave its parent at a depth that has been drilled: some interval on
            // the parent wellbore needs a stored bottom at or below the sidetrack's top. With a
            // sidetrack top of 2000 and parent bottoms of 1500 and 1800 the error is reported; a
            // parent bottom of 2100 clears it.
            if (Wellbore != null && Wellbore is SideTrack && !Project.DrilledIntervals.Any(t => t.Wellbore == (Wellbore as SideTrack).Parent && t._BottomMD >= (Wellbore as SideTrack)._Top))
                result.Add(new ValidationResult(String.Format(Properties.Resources.ConstructionPhaseSTError_F2, (Wellbore as SideTrack).Parent, Wellbore)));
            return result;
        }
    }

    /// <summary>
    /// Keeps the project's intervals as an owned list, stored in the project's _DrilledIntervals
    /// collection.
    /// </summary>
    public class DrillingIntervals : EFList<Project, DrillingInterval>
    {
        static Expression<Func<Project, ICollection<DrillingInterval>>> childProperty = t => t._DrilledIntervals;

        public DrillingIntervals(Project aOwner, Action<DrillingInterval, Project> aSetter) : base(aOwner, childProperty, aSetter)
        {
        }

        protected override void FillNew(DrillingInterval aChild)
        {
            // A wellbore is filled in only when the choice is unambiguous, that is when the
            // project has exactly one.
            if (Owner.Wellbores.Count == 1)
                aChild.Wellbore = Owner.Wellbores.FirstOrDefault();
            // A new interval starts 50 display units deep, converted to stored units and added to
            // its derived top, so it already passes the bottom-above-top check.
            aChild._BottomMD = aChild._TopMD + UnitSystem.ToSource(50, SimulatorContext.DomainIds.DepthAndLength);
        }

        public override void OnListChanged(ListChangedType aChangedType, Int32 aIndex)
        {
            base.OnListChanged(aChangedType, aIndex);
            // The project's initial operations depth depends on the intervals, so every list
            // change also raises a change for it, but only once a rig exists.
            if (Owner != null && Owner.Rig != null)
                Owner._PropertyChanged("InitialOperationsDepth");    
        }
    }

    public class ProjectIntervals : EFOwnership<Project, DrillingInterval>
    {
        static Expression<Func<DrillingInterval, Project>> ownerProperty = t => t.Project;

        /// <summary>
        /// Ties the interval's Project property to membership in that project's DrilledIntervals
        /// list.
        /// </summary>
        public ProjectIntervals(DrillingInterval aChild) : base(aChild, ownerProperty, t => t.DrilledIntervals) { }
    }

    public class IntervalWellBore : EFLink<DrillingInterval, Wellbore>
    {
        static Expression<Func<DrillingInterval, Wellbore>> wellboreProperty = t => t._Wellbore;

        public IntervalWellBore(DrillingInterval aOwner) : base(aOwner, wellboreProperty) { }

        /// <summary>
        /// Wellbore choices come from the interval's own project, so Project must be set before the
        /// choices are asked for.
        /// </summary>
        public override List<Wellbore> AvailableEntities { get { return Owner.Project.Wellbores; } }
    }
}
