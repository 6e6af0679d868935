/*
 * A Rig belongs to a Project and links to a RigType, a first-section Pipe and SurfaceEquipment
 * through ownership and link helpers built in its constructor. Underscore members are persisted
 * columns, and public wrappers convert units and raise change notifications. Changes cascade: RKB
 * and sea depth re-notify the air gap, and a new rig type or pipe re-notifies dependent depths.
 * RigRigType clears the pipe or zeroes the sea depth when the type changes, while RigFSPipe limits
 * pipe choices by first-section kind. RigValidator checks sea and conductor depths against the RKB
 * depth. RigType is the named lookup holding location and first-section kind.
 */
using CalcLibrary.PVT;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), nameof(Resources.Rig))]
    public class Rig : CustomEFObject
    {
        #region EntityLinks
        /// <summary>
        /// These two delegates are passed to EFOwnership in the constructor: the navigation to the
        /// owning Project and that Project's rig list.
        /// </summary>
        static Expression<Func<Rig, Project>> ownerProperty = t => t.Project;
        static Func<Project, IList<Rig>> childsListProperty = t => t._Rig;
        [NotMapped]
        public EFOwnership<Project, Rig> _project { get; private set; }
        /// <summary>
        /// ProjectId and Project dereference _project, so they only work once the constructor has
        /// created it.
        /// </summary>
        public long? ProjectId { get => _project.OwnerId; set => _project.OwnerId = value; }
        public Project Project { get => _project.Owner; set => _project.Owner = value; }
        [NotMapped]
        public EFLink<Rig, RigType> RigTypeLink { get; private set; }
        [Column("RigTypeId")]
        public long? _RigTypeId { get => RigTypeLink.Id; set => RigTypeLink.Id = value; }
        [Column("RigType")]
        [Browsable(false)]
        public RigType _RigType { get => RigTypeLink.Entity; set => RigTypeLink.OnContextLoad(value); }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.RigType))]
        [EFCore.ValidationExt.Required]
        public RigType RigType
        {
            get => _RigType;
            set
            {
                // The RigType property name is what _PropertyChanged below reacts to.
                SetValue(RigType, value, v => RigTypeLink.Entity = v);
            }
        }
        [NotMapped]
        public EFLink<Rig, Pipe> FSPipeLink { get; private set; }
        [Column("FSPipeId")]
        [Browsable(false)]
        public long? _FSPipeId { get => FSPipeLink.Id; set => FSPipeLink.Id = value; }
        [Column("FSPipe")]
        [Browsable(false)]
        public Pipe _FSPipe { get => FSPipeLink.Entity; set => FSPipeLink.OnContextLoad(value); }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.FirstSectionPipe))]
        public Pipe FSPipe
        {
            get => _FSPipe;
            set
            {
                SetValue(_FSPipe, value, v => FSPipeLink.Entity = value);
            }
        }
        static Expression<Func<Rig, SurfaceEquipment>> seProperty = t => t._SurfaceEquipment;
        [NotMapped]
        public EFLink<Rig, SurfaceEquipment> SurfaceEquipmentLink { get; private set; }
        [Column("SurfaceEquipmentId")]
        [Browsable(false)]
        public long? _SurfaceEquipmentId { get => SurfaceEquipmentLink.Id; set => SurfaceEquipmentLink.Id = value; }
        [Browsable(false)]
        public SurfaceEquipment _SurfaceEquipment { get => SurfaceEquipmentLink.Entity; set => SurfaceEquipmentLink.OnContextLoad(value); }
        [DisplayNameRes(typeof(Resources), nameof(Resources.SurfaceEquipment))]
        [NotMapped]
        public SurfaceEquipment SurfaceEquipment
        {
            get => SurfaceEquipmentLink.Entity;
            set => SetValue(this.SurfaceEquipment, value, v => SurfaceEquipmentLink.Entity = v);
        }
        #endregion

        #region RigName
        [Browsable(false)]
        public string _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.Name))]
        public string Name { get => _Name; set => SetValue(_Name, value, v => _Name = v); }
        #endregion

        #region RKBDepth
        [Browsable(false)]
        public double _RKBDepth { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.RKBDepth))]
        public double RKBDepth
        {
            get => GetMeasured(() => _RKBDepth, SimulatorContext.DomainIds.DepthAndLength);
            set
            {
                // Negative RKB depths are clamped to 0. AirGap and FstSectionDepth both read
                // _RKBDepth, so both are re-notified, but only when SetMeasured reports a change.
                value = Math.Max(value, 0.0);
                if (SetMeasured(RKBDepth, value, v => _RKBDepth = v, SimulatorContext.DomainIds.DepthAndLength))
                {
                    _PropertyChanged(nameof(AirGap));
                    _PropertyChanged(nameof(FstSectionDepth));
                }
            }
        }
        #endregion

        #region SeaDepth
        [Browsable(false)]
        public double _SeaDepth { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.SeaDepth))]
        [CustomValidation(typeof(RigValidator), nameof(RigValidator.SeaDepth))]
        public double SeaDepth
        {
            get => GetMeasured(() => _SeaDepth, SimulatorContext.DomainIds.DepthAndLength);
            set {
                // Among derived values, sea depth feeds only the air gap.
                if (SetMeasured(SeaDepth, value, v => _SeaDepth = v, SimulatorContext.DomainIds.DepthAndLength))
                    _PropertyChanged(nameof(AirGap));
            }
        }
        #endregion
        #region AirGap
        [Browsable(false)]
        [NotMapped]
        public double _AirGap => _RKBDepth - _SeaDepth;
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.AirGap))]
        public double AirGap => GetMeasured(() => _AirGap, SimulatorContext.DomainIds.DepthAndLength);
        #endregion

        #region FstSectionDepth
        [Browsable(false)]
        [NotMapped]
        public string _FSName => _RigType?.FirstSection.ToString() ?? Resources.FirstSection;
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.FirstSectionName))]
        public string FSName => _FSName;

        private double _fstSectionDepth;
        [Browsable(false)]
        public double _FstSectionDepth
        {
            get
            {
                // Without both a rig type and a first-section pipe this reads 0, whatever value is
                // stored.
                if (_RigType == null || FSPipe == null) return 0.0;
                // For rigs with a conductor, not a riser, the first section always ends at the RKB depth; the stored
                // value is used only for other section types.
                return _RigType.FirstSection == FirstSectionType.Conductor ? _RKBDepth : _fstSectionDepth;
            }
            // Every write is kept, but a conductor rig's getter hides it behind _RKBDepth.
            set => _fstSectionDepth = value;
        }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.RiserConductorDepth))]
        [CustomValidation(typeof(RigValidator), nameof(RigValidator.ConductorDepth))]
        public double FstSectionDepth
        {
            get => GetMeasured(() => _FstSectionDepth, SimulatorContext.DomainIds.DepthAndLength);
            set => SetMeasured(FstSectionDepth, value, v => _FstSectionDepth = v, SimulatorContext.DomainIds.DepthAndLength);
        }
        #endregion

        #region PumpsOutputPerStroke
        /// <summary>
        /// This and the next three capacity values use the same pattern: a stored double plus a
        /// wrapper that converts units in its own domain.
        /// </summary>
        [Browsable(false)]
        public double _PumpsOutputPerStroke { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.PumpOutputPerStroke))]
        public double PumpsOutputPerStroke
        {
            get => GetMeasured(() => _PumpsOutputPerStroke, SimulatorContext.DomainIds.StrokeDisplacement);
            set => SetMeasured(PumpsOutputPerStroke, value, v => _PumpsOutputPerStroke = v, SimulatorContext.DomainIds.StrokeDisplacement);
        }
        #endregion
        #region PipeStandsLength
        [Browsable(false)]
        public double _StandLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.StandLength))]
        public double StandLength
        {
            get => GetMeasured(() => _StandLength, SimulatorContext.DomainIds.DepthAndLength);
            set => SetMeasured(StandLength, value, v => _StandLength = v, SimulatorContext.DomainIds.DepthAndLength);
        }
        #endregion
        #region MaxStandPipePressure
        [Browsable(false)]
        public double _MaxStandPipePressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.MaxStandpipePressure))]
        public double MaxStandPipePressure
        {
            get => GetMeasured(() => _MaxStandPipePressure, SimulatorContext.DomainIds.Pressure);
            set => SetMeasured(MaxStandPipePressure, value, v => _MaxStandPipePressure = v, SimulatorContext.DomainIds.Pressure);
        }

        #endregion
        #region MaxPumpsFlowRate
        [Browsable(false)]
        public double _MaxPumpsFlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.MaxPumpFlowRate))]
        public double MaxPumpsFlowRate
        {
            get => GetMeasured(() => _MaxPumpsFlowRate, SimulatorContext.DomainIds.FlowRate);
            set => SetMeasured(MaxPumpsFlowRate, value, v => _MaxPumpsFlowRate = v, SimulatorContext.DomainIds.FlowRate);
        }

        #endregion

        /// <summary>
        /// All four link helpers are created here because the mapped Id and entity properties
        /// dereference them as soon as they are set.
        /// </summary>
        public Rig()
        {
            _project = new EFOwnership<Project, Rig>(this, ownerProperty, childsListProperty);
            RigTypeLink = new RigRigType(this);
            FSPipeLink = new RigFSPipe(this);
            SurfaceEquipmentLink = new EFLink<Rig, SurfaceEquipment>(this, seProperty);
        }

        public override string ToString()
        {
            // A null or empty name is shown as the bracketed no-name placeholder.
            if (Name == string.Empty || Name == null)
                return $"[{Resources.Noname}]";
            return Name;
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            // Base handling runs first. A new rig type or pipe then re-notifies FstSectionDepth,
            // whose getter reads both, and SeaDepth, whose RigValidator check reads the type's
            // location.
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals(nameof(RigType)) || aProperty.PropertyName.Equals(nameof(FSPipe)))
            {
                _PropertyChanged(nameof(FstSectionDepth));
                _PropertyChanged(nameof(SeaDepth));
            }
            // The first-section kind of a new rig type changes which pipes qualify, so anything
            // bound to AvailableEntities is told to refresh.
            if (aProperty.PropertyName.Equals(nameof(RigType)))
                FSPipeLink.OnPropertyChanged(nameof(FSPipeLink.AvailableEntities));
        }
    }

    public class RigFSPipe : EFLink<Rig, Pipe>
    {
        public RigFSPipe(Rig aOwner) : base(aOwner, fsProperty)
        {
        }

        public override List<Pipe> AvailableEntities
        {
            get
            {
                // This returns null rather than an empty list when there is no context or rig
                // type.
                if (Owner?.Context == null || Owner._RigType == null)
                    return null;
                // Conductor first sections offer only pipes whose type has system id 1000; any
                // other kind offers system id 7000. The query runs against the context on every
                // read.
                int pipeTypeId = Owner._RigType.FirstSection == FirstSectionType.Conductor ? 1000 : 7000;
                return Owner.Context.Set<Pipe>().Where(t => t._PipeType._SystemId == pipeTypeId).ToList();
            }
        }

        static Expression<Func<Rig, Pipe>> fsProperty = t => t._FSPipe;
    }

    public class RigRigType : EFLink<Rig, RigType>
    {
        public RigRigType(Rig aOwner) : base(aOwner, t => t._RigType)
        {
        }
        static Expression<Func<Rig, RigType>> rtProperty = t => t._RigType;


        protected override void OnEntityChanged(RigType aOldValue)
        {
            // The pipe is cleared when the type is removed, was unset before, or switches
            // first-section kind, since the allowed pipes depend on that kind. It is kept when the
            // old and new types share the same kind.
            if (Entity == null || aOldValue == null || Entity.FirstSection != aOldValue.FirstSection)
                Owner.FSPipe = null;
            // Land rigs get sea depth 0 through the SeaDepth setter, which re-notifies AirGap if
            // the value changed. Both adjustments happen before base.OnEntityChanged runs.
            if (Entity != null && Entity.Location == RigLocation.Land)
                Owner.SeaDepth = 0.0;
            base.OnEntityChanged(aOldValue);
        }
    }

    public class RigValidator
    {
        public static System.ComponentModel.DataAnnotations.ValidationResult SeaDepth(double value, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            var rig = context.ObjectInstance as Rig;
            // Only offshore rigs are checked. The display-unit sea depth must be nonzero and
            // strictly below RKBDepth. Example: RKB 25 with sea 25 fails, and sea 24 passes.
            if (rig._RigType != null && rig._RigType.Location == RigLocation.Offshore)
            {
                if (value == 0.0)
                    return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.SeaDepthOffshoreRigsGThZero);
                else if (value >= rig.RKBDepth)
                    return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.SeaDepthLThRKBDepth);
            }
            // A null result is DataAnnotations' success value.
            return null;
        }
        public static System.ComponentModel.DataAnnotations.ValidationResult ConductorDepth(double value, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            var rig = context.ObjectInstance as Rig;
            // This applies only to conductor rigs with a pipe chosen, comparing the stored
            // first-section depth with the stored RKB depth.
            if (rig._RigType != null && rig._RigType.FirstSection == FirstSectionType.Conductor && rig.FSPipe != null && rig._FstSectionDepth < rig._RKBDepth)
                return new System.ComponentModel.DataAnnotations.ValidationResult(Resources.ConductorDepthGTOERKBDepth);
            return null;
        }
    }

    [DisplayNameRes(typeof(Resources), nameof(Resources.RigType))]
    public class RigType : CustomEFObject, ISystem
    {
        [Browsable(false)]
        public long _SystemId { get; set; }

        [Browsable(false)]
        [Index("IX_RT_Name", 1, IsUnique = true)]
        [MaxLength(450)]
        public string _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.Name))]
        [Required(AllowEmptyStrings = false)]
        public string Name { get => _Name; set => SetValue(_Name, value, v => _Name = v); }

        [Browsable(false)]
        public RigLocation _Location { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.Location))]
        public RigLocation Location { get => _Location; set => SetValue(Location, value, v => _Location = v); }

        [Browsable(false)]
        public FirstSectionType _FirstSection { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), nameof(Resources.FirstSection))]
        public FirstSectionType FirstSection { get => _FirstSection; set => SetValue(FirstSection, value, v => _FirstSection = v); }

        public RigType()
        {
        }
    }

}
