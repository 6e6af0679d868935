/*
 * Project is the persisted root of a drilling simulation: plain fields, links to shared reference
 * records, and owned child collections all hang off it. Each reference goes through an EFLink and
 * each owned collection goes through an EFList, an EFSingleChild or a profile class; the static
 * expressions at the end of the class name the property each one stands for. Public wrappers route
 * writes through SetValue and call LoadData on their collection before returning it.
 * BuildWellConstruction walks the drilled intervals in order to build the well's layout up to a
 * chosen interval. ReadFrom and the export sequence handle wellbores, intervals, drill strings and
 * muds before everything else.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using CalcLibrary;
using CalcLibrary.WellDesign;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    /// <summary>
    /// Represents an model, containing all information.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "Project")]
    public class Project : CustomEFObject, IPressureGradientOwner
    {
        /// <summary>
        /// Every link and child container is created here, before Entity Framework can assign the
        /// mapped Id or entity properties that forward into them. The static expression fields used
        /// here are initialised before any instance is built, even though they are declared at the
        /// end of the class.
        /// </summary>
        public Project()
        {
            UnitSystemLink = new EFLink<Project, UnitSystem>(this, unitSystemProperty);
            WellFunctionLink = new EFLink<Project, WellFunction>(this, wellFunctionProperty);
            WellProfileLink = new EFLink<Project, WellProfile>(this, wellProfileProperty);
            WellTypeLink = new EFLink<Project, WellType>(this, wellTypeProperty);
            OperatorLink = new EFLink<Project, Company>(this, operatorProperty);
            ContractorLink = new EFLink<Project, Company>(this, contractorProperty);
            OilFieldLink = new EFLink<Project, OilField>(this, oilFieldProperty);
            // Each child container gets a lambda that sets the child's back-reference to this
            // project when the child is attached. Drill strings and engineering calculations set
            // Owner instead of Project.
            _TemperatureProfile = new ProjectTempProfile(this, (t, v) => t.Project = v);
            _PorePressureProfile = new PressureProfile<Project, ProjectPorePressureGradient>(this, ppgProperty, (t, v) => t.Project = v);
            _FracturePressureProfile =
              new PressureProfile<Project, ProjectFracturePressureGradient>(this, fpgProperty, (t, v) => t.Project = v);
            _Lithology = new ProjectLithology(this, (t, v) => t.Project = v);
            _DrilledIntervals = new DrillingIntervals(this, (t, v) => t.Project = v);
            _SimulationResults = new EFList<Project, SimulationProcess>(this, srsProperty, (t, v) => t.Project = v);
            _DrillingProcess = new EFSingleChild<Project, ProjectDrillingProcess>(this, drillingProcessProperty, (t, v) => t.Project = v, false);
            _MudInHole = new EFList<Project, ProjectInitialMud>(this, mudInHoleProperty, (t, v) => t.Project = v);
            _Rig = new EFSingleChild<Project, Rig>(this, rigProperty, (t, v) => t.Project = v, false);
            _Wellbores = new ProjectWellBores(this);
            _DrillStrings = new EFList<Project, DrillString>(this, dssProperty, (t, v) => t.Owner = v);
            _EngineeringCalculations = new EFList<Project, CustomOptimization>(this, ecProperty, (t, v) => t.Owner = v);
        }

        #region Name

        /// <summary>
        /// The stored name column has a unique index, so no two projects can share a name. GetName
        /// depends on this when it picks a free default name.
        /// </summary>
        [Browsable(false)]
        [MaxLength(450), Index("IX_Project_Name", 1, IsUnique = true)]
        public String _Name { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ProjectName")]
        [EFCore.ValidationExt.Required]
        public String Name
        {
            get { return _Name; }
            // The public property writes through SetValue, passing the current value and a setter
            // lambda, while Entity Framework reads and writes _Name directly.
            set { SetValue(_Name, value, v => _Name = v); }
        }

        /// <summary>
        /// Some arbitrary text.
        /// </summary>
        [Browsable(false)]
        public String _Comment { get; set; }

        /// <summary>
        /// Some arbitrary text.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Comment")]
        public String Comment
        {
            get { return _Comment; }
            set { SetValue(_Comment, value, v => _Comment = v); }
        }

        [Browsable(false)]
        public DateTime _CreationDate { get; set; }

        /// <summary>
        /// Read-only: only the mapped _CreationDate can change it.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof (Resources), "CreationDate")]
        public DateTime CreationDate
        {
            get { return _CreationDate; }
        }

        [Browsable(false)]
        public DateTime _ModificationDate { get; set; }

        /// <summary>
        /// Read-only: only the mapped _ModificationDate can change it.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof (Resources), "ModificationDate")]
        public DateTime ModificationDate
        {
            get { return _ModificationDate; }
        }


        #endregion
            

        #region Defined units

        /// <summary>
        /// Holds both the foreign key and the loaded entity for the unit system. _UnitSystemId and
        /// _UnitSystem only forward to it.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public EFLink<Project, UnitSystem> UnitSystemLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="UnitSystem"/> object, defining <see cref="UnitSystem"/>.
        /// </summary>
        [Browsable(false)]
        [Column("UnitSystemId")]
        public long? _UnitSystemId
        {
            // The key is kept on the link rather than in a field of its own, so the link must
            // exist before this setter runs.
            get { return UnitSystemLink.Id; }
            set { UnitSystemLink.Id = value; }

        }

        /// <summary>
        /// The <see cref="UnitSystem"/> object, defining <see cref="UnitSystem"/>.
        /// </summary>
        [Browsable(false)]
        [Column("UnitSystem")]
        public UnitSystem _UnitSystem { get { return UnitSystemLink.Entity; } set { UnitSystemLink.OnContextLoad(value); } }

        /// <summary>
        /// Units of measurements.
        /// </summary>
        [NotMapped]
        [EFCore.ValidationExt.Required]
        [DisplayNameRes(typeof(Resources), "UnitsSystem")]
        public UnitSystem UnitSystem
        {
            get { return UnitSystemLink.Entity; }
            // The old value passed to SetValue comes from _UnitSystem, which reads the same link
            // entity, so the comparison is made against what the link currently holds.
            set { SetValue(_UnitSystem, value, v => UnitSystemLink.Entity = v); }
        }

        #endregion

        #region Well

        [Browsable(false)]
        public String _Well { get; set; }

        /// <summary>
        /// Well name.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WellName")]
        [EFCore.ValidationExt.Required]
        public String Well
        {
            get { return _Well; }
            set { SetValue<String>(_Well, value, v => _Well = v); }
        }

        /// <summary>
        /// Same link pattern as the unit system: _WellTypeId and _WellType forward to this object.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFLink<Project, WellType> WellTypeLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="WellType"/> object, defining <see cref="WellType"/> object.
        /// </summary>
        [Browsable(false)]
        [Column("WellTypeId")]
        public long? _WellTypeId { get { return WellTypeLink.Id; } set { WellTypeLink.Id = value; } }

        /// <summary>
        /// The <see cref="WellType"/> object, defining <see cref="WellType"/> object.
        /// </summary>
        [Browsable(false)]
        public WellType _WellType { get { return WellTypeLink.Entity; } set { WellTypeLink.OnContextLoad(value); } }

        /// <summary>
        /// Well type.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WellType")]
        public WellType WellType
        {
            get { return _WellType; }
            // The public setter goes through SetValue and assigns the link entity, while
            // _WellType's setter goes through OnContextLoad.
            set { SetValue(_WellType, value, v => WellTypeLink.Entity = v); }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<Project, WellFunction> WellFunctionLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="WellFunction"/> object, defining <see cref="WellFunction"/> object.
        /// </summary>
        [Browsable(false)]
        [Column("WellFunctionId")]
        public long? _WellFunctionId { get { return WellFunctionLink.Id; } set { WellFunctionLink.Id = value; } }

        /// <summary>
        /// The <see cref="WellFunction"/> object, defining <see cref="WellFunction"/> object.
        /// </summary>
        [Browsable(false)]
        public WellFunction _WellFunction { get { return WellFunctionLink.Entity; } set { WellFunctionLink.OnContextLoad(value); } }

        /// <summary>
        /// Well function.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "WellFunction")]
        [NotMapped]
        public WellFunction WellFunction
        {
            get { return _WellFunction; }
            set { SetValue(_WellFunction, value, v => WellFunctionLink.Entity = v); }
        }

        [NotMapped]
        [Browsable(false)]
        public EFLink<Project, WellProfile> WellProfileLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="WellProfile"/> object, defining <see cref="WellProfile"/> object.
        /// </summary>
        [Browsable(false)]
        [Column("WellProfileId")]
        public long? _WellProfileId { get { return WellProfileLink.Id; } set { WellProfileLink.Id = value; } }

        /// <summary>
        /// The <see cref="WellProfile"/> object, defining <see cref="WellProfile"/> object.
        /// </summary>
        [Browsable(false)]
        public WellProfile _WellProfile { get { return WellProfileLink.Entity; } set { WellProfileLink.OnContextLoad(value); } }

        /// <summary>
        /// Well profile.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WellProfile")]
        public WellProfile WellProfile
        {
            get { return _WellProfile; }
            set { SetValue(_WellProfile, value, v => WellProfileLink.Entity = v); }
        }

        #endregion

        #region Rig

        /// <summary>
        /// The rig is a single owned child. Rig returns its Child, which FillNew creates for new
        /// projects.
        /// </summary>
        [Browsable(false)]
        public EFSingleChild<Project, Rig> _Rig { get; private set; }

        /// <summary>
        /// The <see cref="Rig"/> object, defining <see cref="Rig"/>.
        /// </summary>
        [NotMapped]        
        public Rig Rig
        {
            // _Top, _AirGap and both well-construction builders dereference this value, so they
            // need a rig to be present.
            get { return _Rig.Child; }
        }

        #endregion

        #region Temperature

        [Browsable(false)]
        public TemperatureProfile<Project> _TemperatureProfile { get; private set; }

        /// <summary>
        /// Temperature profile.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "TemperatureProfile")]
        [NotMapped]
        public TemperatureProfile<Project> TemperatureProfile
        {
            // LoadData runs on every access before the profile is returned. _TemperatureProfile
            // returns it without loading.
            get { _TemperatureProfile.LoadData(); return _TemperatureProfile; }
        }
        #endregion

        /// <summary>
        /// Prepares a new project. Base initialisation runs first, then a rig and a drilling
        /// process child are created, and one wellbore with the localized original-hole name is
        /// attached.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();
            _Rig.AddChild();
            _DrillingProcess.AddChild();
            _Wellbores.Attach(new OriginalHole { _Name = Resources.OriginalHole });
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to the localized base name and returns the first candidate
        /// that no stored project uses. With names ending in 1 and 3 taken, it returns the one
        /// ending in 2. Each attempt runs a separate database query.
        /// </summary>
        public static string GetName(SimulatorContext aContext)
        {
            var lBaseName = Resources.Project;
            var lIndex = 1;
            while (true)
            {
                var lCandidate = string.Format("{0} {1}", lBaseName, lIndex);
                if (!aContext.Set<Project>().Any(t => t._Name.Equals(lCandidate)))
                    return lCandidate;
                lIndex ++;
            }
        }

        public override string ToString()
        {
            // Null or empty names show as the localized no-name text in square brackets.
            if (Name == string.Empty || Name == null)
                return string.Format("[{0}]", Resources.Noname);
            return Name;
        }

        #region Surface Temperature

        [Browsable(false)]
        public Double _SurfaceTemperature { get; set; }

        /// <summary>
        /// Temperature of air.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SurfaceTemperature")]
        public Double SurfaceTemperature
        {
            // The getter and setter pass the same unit code, so a value written through this
            // property reads back in the same unit.
            get { return GetMeasured(() => _SurfaceTemperature, 10000L); }
            set { SetMeasured(_SurfaceTemperature, value, v => _SurfaceTemperature = v, 10000L); }
        }

        #endregion

        #region PorePressureProfile

        /// <summary>
        /// Pore-pressure gradients are stored through the ppgProperty expression, and each
        /// gradient's Project is set on attach.
        /// </summary>
        [Browsable(false)]
        public PressureProfile<Project, ProjectPorePressureGradient> _PorePressureProfile { get; private set; }


        /// <summary>
        /// Pore pressure.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "PorePressureProfile")]
        [NotMapped]
        public PressureProfile<Project, ProjectPorePressureGradient> PorePressureProfile
        {
            // Loads gradients on each access, like the other profile getters.
            get { _PorePressureProfile.LoadData(); return _PorePressureProfile; }
        }

        #endregion

        #region FracturePressureProfile

        /// <summary>
        /// Fracture-pressure gradients are stored through fpgProperty, and each gradient's Project
        /// is set on attach.
        /// </summary>
        [Browsable(false)]
        public PressureProfile<Project, ProjectFracturePressureGradient> _FracturePressureProfile { get; private set; }


        /// <summary>
        /// Fracture pressure.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "FracturePressureProfile")]
        [NotMapped]
        public PressureProfile<Project, ProjectFracturePressureGradient> FracturePressureProfile
        {
            get { _FracturePressureProfile.LoadData(); return _FracturePressureProfile; }
        }

        #endregion

        /// <summary>
        /// Elevation;
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public double _Top { get { return Rig._RKBDepth; } }

        /// <summary>
        /// Explicit interface member: the air gap is read from the rig, so it is only visible
        /// through IPressureGradientOwner.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        double IPressureGradientOwner._AirGap { get { return Rig._AirGap; } }

        #region List drilling intervals

        /// <summary>
        /// Kept in list order. BuildWellConstruction and _InitialOperationsDepth both depend on
        /// that order.
        /// </summary>
        [Browsable(false)]
        public DrillingIntervals _DrilledIntervals { get; private set; }

        /// <summary>
        /// List drilling intervals.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "CompletedIntervals")]
        [NotMapped]
        public DrillingIntervals DrilledIntervals
        {
            // Each access calls LoadData, including the repeated calls inside
            // _InitialOperationsDepth.
            get { _DrilledIntervals.LoadData(); return _DrilledIntervals; }
        }
        #endregion

        #region DrillingProcess

        /// <summary>
        /// The single drilling-process child is created in FillNew.
        /// </summary>
        [Browsable(false)]
        public EFSingleChild<Project, ProjectDrillingProcess> _DrillingProcess { get; private set; }

        /// <summary>
        /// The ProjectDrillingProcess object.
        /// </summary>
        [NotMapped]      
        public ProjectDrillingProcess DrillingProcess
        {
            get { return _DrillingProcess.Child; }
        }

        #endregion

        /// <summary>
        /// Adds one casing string down to aBottom. A null string, a zero-length string, or a top at
        /// or below aBottom adds nothing. Cement spans from the casing top to the smaller of aBottom and the shoe. Pipe
        /// sections are laid from the top, each cut at the smaller of aBottom and the shoe.
        /// Example: top 0, shoe 1000, aBottom 800, sections 500 and 600 give cement 0–800 and pipe
        /// 0–500 and 500–800, then the loop stops.
        /// </summary>
        private static void AddCasing(WellConstruction aWC, CasingString lCS, double aBottom)
        {
            if (lCS != null && lCS._TopMD != lCS._ShoeMD)
            {
                if (lCS._TopMD < aBottom)
                {
                    double lBottom = Math.Min(aBottom, lCS._ShoeMD);
                    aWC.AddCement(lCS._TopMD, lBottom, lCS);
                    double lTop = lCS._TopMD;
                    foreach (DSSection lDSSection in lCS.Sections)
                    {
                        // Zero-length sections are skipped without moving the running top.
                        if (lDSSection._Length > 0)
                        {
                            if (lDSSection.Pipe != null)
                            {
                                // Each section is clipped so that no pipe extends below lBottom.
                                double lDsBottom = Math.Min(lTop + lDSSection._Length, lBottom);

                                aWC.AddRun(lTop, lDsBottom, lDSSection.Pipe._OD);
                                aWC.AddCasingSection(lTop, lDsBottom, lDSSection.Pipe._OD, lDSSection.Pipe._ID, lCS);
                            }
                            // The running top advances even for a section with no pipe, so that
                            // section leaves a gap instead of shifting the ones below it upward.
                            lTop += lDSSection._Length;
                            if (lTop >= aBottom)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the layout for a hole drilled to aHoleDepth within aInterval. The depth is first
        /// clamped to the interval: with an interval of 1000–2000, 2500 becomes 2000 and 500
        /// becomes 1000. First-section details come from the rig, then each earlier interval adds
        /// open hole and casing, and the interval itself adds open hole only.
        /// </summary>
        public static WellConstruction BuildWellConstruction(Project aProject, DrillingInterval aInterval, double aHoleDepth)
        {
            aHoleDepth = Math.Max(aInterval._TopMD, Math.Min(aInterval._BottomMD, aHoleDepth));

            var lWC = new WellConstruction();
            //[x] Конфигурация конструкции скважины всегда отсчитывается от глубины ноля  
            var ldepth = 0d;
            // A slim first section adds a riser from zero to the first-section depth.
            if (aProject.Rig._RigType != null && aProject.Rig._RigType.FirstSection.Equals(FirstSectionType.Slim) &&
                aProject.Rig._FSPipe != null)
            {
                ldepth = aProject.Rig._FstSectionDepth;
                lWC.AddRiser(0, ldepth, aProject.Rig._FSPipe._OD, aProject.Rig._FSPipe._ID, Resources.Riser);
            }
            // A conductor first section is only added when its depth is nonzero. The run starts at
            // the RKB depth, but the casing section starts at zero.
            if (aProject.Rig._RigType != null && aProject.Rig._RigType.FirstSection.Equals(FirstSectionType.Conductor) && aProject.Rig._FSPipe != null && aProject.Rig._FstSectionDepth != 0)
            {
                ldepth = aProject.Rig._FstSectionDepth;
                lWC.AddRun(aProject.Rig._RKBDepth, ldepth, aProject.Rig._FSPipe._OD, null);
                lWC.AddCasingSection(0, ldepth, aProject.Rig._FSPipe._OD, aProject.Rig._FSPipe._ID, Resources.Conductor);
            }
            if (aProject.Rig.FSPipe == null)
            {
                ldepth = aProject.Rig._RKBDepth;
            }

            // Without a wellbore, the result holds only the first-section details from the rig.
            if (aInterval.Wellbore == null) return lWC;

            // Intervals are taken in list order, up to and including aInterval. If aInterval is
            // not in the list, every interval is processed.
            foreach (DrillingInterval lInterval in aProject.DrilledIntervals)
            {
                // Intervals without a hole size, with a top not above the bottom, or without a
                // wellbore add nothing. The break check below still runs for them.
                if (lInterval._HoleSize != null && lInterval._TopMD < lInterval._BottomMD &&
                    lInterval.Wellbore != null)
                {
                    ldepth = lInterval._BottomMD;
                    if (lInterval.Wellbore != aInterval.Wellbore)
                    {
                        // An interval on another wellbore counts only down to the point where it
                        // branches from the target wellbore.
                        double lBranchPoint = Wellbore.GetBranchPoint(lInterval.Wellbore, aInterval.Wellbore);
                        ldepth = Math.Min(ldepth, lBranchPoint);
                    }
                    // If the branch point is at or above this interval's top, the interval lies
                    // wholly on the other branch and is skipped.
                    if (ldepth > lInterval._TopMD)
                    {
                        // The target interval is drilled only to the clamped hole depth, not to
                        // its own bottom.
                        if (lInterval == aInterval) 
                            ldepth = aHoleDepth;
                        //Границы интервалов бурения вверху друг за другом начинаются незаходя,  Если границы шагают друг за другом под скважину не копается
                        double lresTop =
                            lWC.Details.Where(t => t.DetailType == WCDetailType.Casing).DefaultIfEmpty(new CalcLibrary.WellDesign.WCDetail()).Max(t => t.Bottom);
                        // The open-hole run starts at the deepest casing bottom added so far, not
                        // at the interval's own top, so each run starts right under the last
                        // casing. If there is no casing yet, a default-constructed detail supplies
                        // the start.
                        lWC.AddRun(lresTop, ldepth, lInterval._HoleSize._Diameter, lInterval);
                        // Casing is added here only for earlier intervals, cut at the depth
                        // reached. The target interval's casing is added by the two-argument
                        // overload.
                        if (lInterval != aInterval && lInterval.CasingString != null)
                            AddCasing(lWC, lInterval.CasingString, ldepth);
                    }
                }
                if (lInterval == aInterval)
                    break;
            }

            return lWC;
        }

        /// <summary>
        /// Builds the full-depth layout for the interval and then adds the interval's own casing,
        /// which the three-argument overload leaves out.
        /// </summary>
        public static WellConstruction BuildWellConstruction(Project aProject, DrillingInterval aInterval)
        {
            WellConstruction lWC = BuildWellConstruction(aProject, aInterval, aInterval._BottomMD);
            //Добавить обсадную колонну
            if (aInterval.CasingString != null)
                AddCasing(lWC, aInterval.CasingString, aInterval._BottomMD);
            return lWC;
        }

        /// <summary>
        /// Appends one new entry to aDetailsList for each computed detail, copying its depths,
        /// diameters and type. Entries already in the list are left as they are.
        /// </summary>
        public static void BuildWellConstruction<Entity1>(Project aProject, EFList<Entity1, WCDetail> aDetailsList, DrillingInterval aInterval, double aHoleDepth) where Entity1 : CustomEFObject
        {
            WellConstruction lWC = BuildWellConstruction(aProject, aInterval, aHoleDepth);
            foreach (CalcLibrary.WellDesign.WCDetail lDetail in lWC.Details)
            {
                var lNewWcDetail = aDetailsList.Add(true);
                lNewWcDetail._TopMD = lDetail.Top;
                lNewWcDetail._BottomMD = lDetail.Bottom;
                lNewWcDetail._OD = lDetail.OD;
                lNewWcDetail._ID = lDetail.ID;
                lNewWcDetail.DetailType = lDetail.DetailType;
            }
        }

        #region Lithology

        /// <summary>
        /// Lithology.
        /// </summary>
        [Browsable(false)]
        public ProjectLithology _Lithology { get; private set; }


        /// <summary>
        /// Lithology.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Lithology")]
        [NotMapped]
        public ProjectLithology Lithology
        {
            // Loads lithology on each access.
            get { _Lithology.LoadData(); return _Lithology; }
        }
        #endregion

        #region DrillingFluids

        /// <summary>
        /// Initial muds are owned children. ReadFrom and the export sequence handle them before
        /// other properties.
        /// </summary>
        [Browsable(false)]
        public EFList<Project, ProjectInitialMud> _MudInHole { get; private set; }

        /// <summary>
        /// List mud.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DrillingFluids")]
        public EFList<Project, ProjectInitialMud> MudInHole
        {
            get
            {                
                // Loads the muds before returning the list.
                _MudInHole.LoadData();
                return _MudInHole;
            }
        }

        #endregion

        #region SimulationResults

        [Browsable(false)]
        public EFList<Project, SimulationProcess> _SimulationResults { get; private set; }

        /// <summary>
        /// SimulationResults.
        /// </summary>        
        [DisplayNameRes(typeof(Resources), "SimulationResults")]
        [NotMapped]
        public EFList<Project, SimulationProcess> SimulationResults
        {
            get
            {
                // Loads the simulation results before returning the list.
                _SimulationResults.LoadData();
                return _SimulationResults;
            }
        }
        #endregion

        [Browsable(false)]
        [NotMapped]
            
        public double _InitialOperationsDepth
        {
            get
            {
                // The last drilled interval sets the depth: its casing shoe if casing is
                // installed, otherwise its bottom. With no intervals, the first-section depth is
                // used when a first-section pipe exists, else the RKB depth.
                if (DrilledIntervals.LastOrDefault() != null)
                {
                    if (DrilledIntervals.LastOrDefault().CasingInstalled)
                        return DrilledIntervals.LastOrDefault().CasingString._ShoeMD;
                    return DrilledIntervals.LastOrDefault()._BottomMD;
                }
                if (Rig.FSPipe != null)
                    return Rig._FstSectionDepth;
                return Rig._RKBDepth;
            }
        }


        [NotMapped]
        [DisplayNameRes(typeof(Resources), "InitialOperationsDepth")]
        public double InitialOperationsDepth
        {
            // Read-only, and converted through GetMeasured with its own unit code.
            get { return GetMeasured(_InitialOperationsDepth, 1000L); }
        }

        /// <summary>
        /// Base handling runs first. A change to SurfaceTemperature raises a reset on the
        /// temperature profile so that anything bound to it re-reads the whole list. The property
        /// name is matched as a literal string, so renaming the property breaks this.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("SurfaceTemperature"))
            {
                TemperatureProfile.OnListChanged(ListChangedType.Reset, -1);
            }
        }

        [Browsable(false)]
        public WashoutFactorCalculationWay _WayToUseWashout { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WayToUseWashout")]
        public WashoutFactorCalculationWay WayToUseWashout
        {
            get { return _WayToUseWashout; }
            // The lambda assigns the setter's value, not its argument v.
            set { SetValue(WayToUseWashout, value, v => _WayToUseWashout = value); }
        }


        #region Operator

        /// <summary>
        /// An operator company.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFLink<Project, Company> OperatorLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="Company"/> object, defining <see cref="Company"/> object.
        /// </summary>
        [Browsable(false)]
        public long? _OperatorId { get { return OperatorLink.Id; } set { OperatorLink.Id = value; } }

        /// <summary>
        /// An operator company.
        /// </summary>
        [Browsable(false)]
        public Company _Operator { get { return OperatorLink.Entity; } set { OperatorLink.OnContextLoad(value); } }

        /// <summary>
        /// An operator company of appointment.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Operator")]
        [NotMapped]
        public Company Operator
        {
            get { return _Operator; }
            set { SetValue(_Operator, value, v => OperatorLink.Entity = v); }
        }

        #endregion

        #region Contractor

        /// <summary>
        /// A contractor company.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFLink<Project, Company> ContractorLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="Company"/> object, defining <see cref="Company"/> object.
        /// </summary>
        [Browsable(false)]
        public long? _ContractorId { get { return ContractorLink.Id; } set { ContractorLink.Id = value; } }

        /// <summary>
        /// A contractor company.
        /// </summary>
        [Browsable(false)]
        public Company _Contractor { get { return ContractorLink.Entity; } set { ContractorLink.OnContextLoad(value); } }

        /// <summary>
        /// A contractor company.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Contractor")]
        [NotMapped]
        public Company Contractor
        {
            get { return _Contractor; }
            set { SetValue(_Contractor, value, v => ContractorLink.Entity = v); }
        }

        #endregion

        #region OilField

        /// <summary>
        /// OilField.
        /// </summary>
        [NotMapped]
        [Browsable(false)]
        public EFLink<Project, OilField> OilFieldLink { get; set; }

        /// <summary>
        /// The UID of the <see cref="OilField"/> object, defining <see cref="OilField"/> object.
        /// </summary>
        [Browsable(false)]
        public long? _OilFieldId { get { return OilFieldLink.Id; } set { OilFieldLink.Id = value; } }

        /// <summary>
        /// OilField.
        /// </summary>
        [Browsable(false)]
        public OilField _OilField { get { return OilFieldLink.Entity; } set { OilFieldLink.OnContextLoad(value); } }

        /// <summary>
        /// An oil field.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "OilField")]
        [NotMapped]
        public OilField OilField
        {
            get { return _OilField; }
            set { SetValue(_OilField, value, v => OilFieldLink.Entity = v); }
        }
        #endregion

        #region WellPad

        [Browsable(false)]
        public String _WellPad { get; set; }

        /// <summary>
        /// WellPad.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "WellPad")]
        [NotMapped]
        public String WellPad
        {
            get { return _WellPad; }
            set { SetValue<String>(_WellPad, value, v => _WellPad = v); }
        }

        #endregion

        #region InvestigatedInterval

        [Browsable(false)]
        public String _InvestigatedInterval { get; set; }

        /// <summary>
        /// InvestigatedInterval.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "InvestigatedInterval")]
        [NotMapped]
        public String InvestigatedInterval
        {
            get { return _InvestigatedInterval; }
            set { SetValue(InvestigatedInterval, value, v => _InvestigatedInterval = v); }
        }

        #endregion

        #region Wellbores

        /// <summary>
        /// Wellbores are read and exported before intervals. Intervals and the well-construction
        /// builder refer to a wellbore.
        /// </summary>
        [Browsable(false)]
        public ProjectWellBores _Wellbores { get; private set; }

        /// <summary>
        /// Wellbores list.
        /// </summary>
        [DisplayNameRes(typeof(Resources), "Wellbores")]
        [NotMapped]
        public ProjectWellBores Wellbores
        {
            // Loads wellbores on each access.
            get { _Wellbores.LoadData(); return _Wellbores; }
        }
        #endregion

        #region DrillStrings

        [Browsable(false)]
        public EFList<Project, DrillString> _DrillStrings { get; private set; }

        /// <summary>
        /// Drill strings list.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "DrillStrings")]
        public EFList<Project, DrillString> DrillStrings
        {
            get
            {
                // Loads the drill strings before returning the list.
                _DrillStrings.LoadData();
                return _DrillStrings;
            }
        }
        #endregion

        #region EngineeringCalculations

        [Browsable(false)]
        public EFList<Project, CustomOptimization> _EngineeringCalculations { get; private set; }

        /// <summary>
        /// EngineeringCalculations list.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof (Resources), "EngineeringCalculations")]
        public EFList<Project, CustomOptimization> EngineeringCalculations
        {
            get
            {
                // Loads the engineering calculations before returning the list.
                _EngineeringCalculations.LoadData();
                return _EngineeringCalculations;
            }
        }
        #endregion


        /// <summary>
        /// aDataSource must be a Project. The four collections are copied first, in this order, so
        /// that objects they create exist in the target before base copying resolves references to
        /// them. The combined skip then keeps the caller's rule and also stops the base from
        /// copying those four properties a second time.
        /// </summary>
        public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {
            //Вгрузим все явно. Чтобы объекты в целевой сущности были созданы первыми.
            Wellbores.ReadFrom((aDataSource as Project).Wellbores, aLinksSource, aSkip);
            DrilledIntervals.ReadFrom((aDataSource as Project).DrilledIntervals, aLinksSource, aSkip);
            DrillStrings.ReadFrom((aDataSource as Project).DrillStrings, aLinksSource, aSkip);
            MudInHole.ReadFrom((aDataSource as Project).MudInHole, aLinksSource, aSkip);
            Func<CustomEFObject, string, bool> lSkip = (o, p) => (aSkip is Func<CustomEFObject, string, bool> && aSkip(o, p))
                || (o != null && p.Equals("Wellbores")) || (o != null && p.Equals("DrilledIntervals")) || (o != null && p.Equals("DrillStrings"))
                || (o != null && p.Equals("MudInHole"));
            base.ReadFrom(aDataSource, aLinksSource, lSkip);
        }

        /// <summary>
        /// The four owned collections are exported first, looked up by property name through
        /// reflection, so the names in the array must match the declared properties. If any step
        /// returns false, false is returned at once and the base is not called. The skip passed to
        /// the base then excludes those properties, but only on this project.
        /// </summary>
        protected override bool InternalFillExportSequence(List<CustomEFObject> aList, CustomEFObject aBeforeObject, Func<int, bool> aProgress, Func<CustomEFObject, string, bool> aSkip)
        {
            string[] lPreExportProps = new string[] { "_Wellbores", "_DrilledIntervals", "_DrillStrings", "_MudInHole" };

            foreach (PropertyInfo lProperty in lPreExportProps.Select(t => GetType().GetProperty(t)))
            {
                if (!InternalFillExportSequence(lProperty, aList, aBeforeObject, aProgress, aSkip)) return false;
            }
            Func<CustomEFObject, string, bool> lSkip = (o, p) => aSkip(o, p) || (o == this && lPreExportProps.Contains(p));
            return base.InternalFillExportSequence(aList, aBeforeObject, aProgress, lSkip);
        }

        /// <summary>
        /// These expressions name the mapped property behind each child container. They are passed
        /// to the constructors at the top of the class.
        /// </summary>
        private static Expression<Func<Project, ICollection<DrillString>>> dssProperty = t => t._DrillStrings;
        private static Expression<Func<Project, ICollection<ProjectPorePressureGradient>>> ppgProperty = t => t._PorePressureProfile;
        private static Expression<Func<Project, ICollection<ProjectFracturePressureGradient>>> fpgProperty =
          t => t._FracturePressureProfile;
        private static Expression<Func<Project, ICollection<SimulationProcess>>> srsProperty = t => t._SimulationResults;
        private static Expression<Func<Project, ICollection<CustomOptimization>>> ecProperty = t => t._EngineeringCalculations;
        private static Expression<Func<Project, ICollection<ProjectInitialMud>>> mudInHoleProperty = t => t._MudInHole;
        private static Expression<Func<Project, ICollection<ProjectDrillingProcess>>> drillingProcessProperty = t => t._DrillingProcess;
        private static Expression<Func<Project, ICollection<Rig>>> rigProperty = t => t._Rig;
        /// <summary>
        /// These expressions name the reference property that each EFLink wraps.
        /// </summary>
        private static Expression<Func<Project, UnitSystem>> unitSystemProperty = t => t._UnitSystem;
        private static Expression<Func<Project, WellFunction>> wellFunctionProperty = t => t._WellFunction;
        private static Expression<Func<Project, WellProfile>> wellProfileProperty = t => t._WellProfile;
        private static Expression<Func<Project, WellType>> wellTypeProperty = t => t._WellType;
        private static Expression<Func<Project, Company>> operatorProperty = t => t._Operator;
        private static Expression<Func<Project, Company>> contractorProperty = t => t._Contractor;
        private static Expression<Func<Project, OilField>> oilFieldProperty = t => t._OilField;
    }
}
