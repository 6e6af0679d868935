/*
 * Defines the persisted project entity of the simulator and the logic that assembles a well
 * construction from its rig and drilled intervals. The constructor binds every reference to an
 * EFLink and every child collection to a list or single-child holder, each tied to one of the
 * static property expressions and given a lambda that sets the child's back-reference. The public
 * collection getters call LoadData before returning, so child data is pulled on first read. Scalar
 * properties pair a persisted underscore property with an unmapped public property whose setter
 * goes through SetValue or SetMeasured. ReadFrom and InternalFillExportSequence handle four child
 * collections before the base logic and then tell the base to skip them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;
using IDAttribute = System.ComponentModel.DataAnnotations.KeyAttribute;
using System.Data.Entity.Infrastructure;


namespace SimulatorModel
{
    /// <summary>
    /// Implements IPressureGradientOwner through _Top and the explicit _AirGap, both read from Rig,
    /// so pressure profiles owned by a project need the rig child to exist.
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "Project")]
    public class Project : CustomEFObject, IPressureGradientOwner
    {
        #region NAME AND COMMENT
        /// <summary>
        /// Each link and list receives this project and one of the static expressions naming its
        /// backing property. Static fields are initialized before the first instance constructor
        /// runs, so declaring them further down is fine. The lambdas set the child's Project
        /// back-reference, except for drill strings and engineering calculations, which set Owner.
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

            _TemperatureProfile = new ProjectTempProfile(this, (t, v) => { t.Project = v; });
            _PorePressureProfile = new PressureProfile<Project, ProjectPorePressureGradient>(this, ppgProperty, (t, v) => { t.Project = v; });
            _FracturePressureProfile = new PressureProfile<Project, ProjectFracturePressureGradient>(this, fpgProperty, (t, v) => { t.Project = v; });
            _Lithology = new ProjectLithology(this, (t, v) => { t.Project = v; });
            _DrilledIntervals = new DrillingIntervals(this, (t, v) => { t.Project = v; });
            _SimulationResults = new EFList<Project, SimulationProcess>(this, srsProperty, (t, v) => { t.Project = v; });
            _DrillingProcess = new EFSingleChild<Project, ProjectDrillingProcess>(this, drillingProcessProperty, (t, v) => { t.Project = v; }, false);
            _MudInHole = new EFList<Project, ProjectInitialMud>(this, mudInHoleProperty, (t, v) => { t.Project = v; });
            _Rig = new EFSingleChild<Project, Rig>(this, rigProperty, (t, v) => { t.Project = v; }, false);
            // The wellbore collection is the only one built here without a property expression or
            // back-reference lambda.
            _Wellbores = new ProjectWellBores(this);
            _DrillStrings = new EFList<Project, DrillString>(this, dssProperty, (t, v) => { t.Owner = v; });
            _EngineeringCalculations = new EFList<Project, CustomOptimization>(this, ecProperty, (t, v) => { t.Owner = v; });
        }
        

        /// <summary>
        /// Persisted name column, capped at 450 characters and covered by the unique index
        /// IX_Project_Name, so the database refuses two projects with the same name; GetName
        /// queries this column to find a free default.
        /// </summary>
        [Browsable(false)]
        [MaxLength(450)]
        [Index("IX_Project_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
        /// <summary>
        /// Unmapped wrapper shown in the property grid; writes go through SetValue with the current
        /// backing value as the old value, and the Required attribute makes validation insist on a
        /// name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ProjectName")]
        [EFCore.ValidationExt.Required]
        public string Name
        {
            get { return _Name; }
            set { SetValue(_Name, value, v => _Name = v); }
        }

        [Browsable(false)]
        public string _Comment { get; set; }
        /// <summary>
        /// Optional free text; same backing and SetValue pattern as Name, but with no Required
        /// attribute.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Comment")]
        public string Comment
        {
            get { return _Comment; }
            set { SetValue(_Comment, value, v => _Comment = v); }
        }

        [Browsable(false)]
        public DateTime _CreationDate { get; set; }
        /// <summary>
        /// Read-only for callers; the value changes only through the persisted _CreationDate, which
        /// no code in this class assigns.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "CreationDate")]
        public DateTime CreationDate
        {
            get { return _CreationDate; }
        }

        [Browsable(false)]
        public DateTime _ModificationDate { get; set; }
        /// <summary>
        /// Read-only like CreationDate; only the persisted _ModificationDate holds the value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ModificationDate")]
        public DateTime ModificationDate
        {
            get { return _ModificationDate; }
        }
        #endregion
            #region REQUIRED REFERENCES
        /// <summary>
        /// Reference pattern repeated below for well type, well function, well profile, operator,
        /// contractor and oil field: the EFLink holds the foreign key and the entity, the Id
        /// property maps the key column, the underscore entity property is the context's
        /// navigation, and the public property is the editable face.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, UnitSystem> UnitSystemLink { get; set; }
        [Browsable(false)]
        [Column("UnitSystemId")]        
        public long? _UnitSystemId
        {
            // The key is not stored on the project itself; reading or writing it goes straight to
            // the link.
            get { return UnitSystemLink.Id; }
            set { UnitSystemLink.Id = value; }
        }
        [Browsable(false)]
        [Column("UnitSystem")]
        public UnitSystem _UnitSystem
        {
            get { return UnitSystemLink.Entity; }
            // The context's setter hands the loaded entity to OnContextLoad, while user edits
            // through UnitSystem assign Entity inside SetValue, so the two paths are kept apart.
            set { UnitSystemLink.OnContextLoad(value); }
        }
        /// <summary>
        /// Validation fails for a project with no unit system.
        /// </summary>
        [EFCore.ValidationExt.Required]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "UnitsSystem")]
        public UnitSystem UnitSystem
        {
            get { return UnitSystemLink.Entity; }
            // SetValue receives the currently linked entity as the old value and assigns the new
            // one to the link in its callback.
            set { SetValue(_UnitSystem, value, v => { UnitSystemLink.Entity = v; }); }
        }

        #endregion
        #region OTHER REFERENCES
            #region WELL
            [Browsable(false)]
            public string _Well { get; set; }
            /// <summary>
            /// Well name is stored as plain text, not as a link, and validation requires it.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            [DisplayNameRes(typeof(Properties.Resources), "WellName")]
            [EFCore.ValidationExt.Required]
            public string Well
            {
                get { return _Well; }
                set { SetValue(_Well, value, v => _Well = v); }
            }
            #endregion
                        #region WELLTYPE
        /// <summary>
        /// Well type is optional; the public getter reads _WellType, which itself forwards to the
        /// link.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, WellType> WellTypeLink { get; set; }
        [Browsable(false)]
        [Column("WellTypeId")]
        public long? _WellTypeId
        {
            get { return WellTypeLink.Id; }
            set { WellTypeLink.Id = value; }
        }
        [Browsable(false)]
        public WellType _WellType
        {
            get { return WellTypeLink.Entity; }
            set { WellTypeLink.OnContextLoad(value); }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "WellType")]
        public WellType WellType
        {
            get { return _WellType; }
            set { SetValue(_WellType, value, v => { WellTypeLink.Entity = v; }); }
        }
        #endregion
            #region WELLFUNC
    /// <summary>
    /// Well function follows the same link pattern and is optional.
    /// </summary>
    [Browsable(false)]
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public EFLink<Project, WellFunction> WellFunctionLink { get; set; }
    [Browsable(false)]
    [Column("WellFunctionId")]
    public long? _WellFunctionId
    {
        get { return WellFunctionLink.Id; }
        set { WellFunctionLink.Id = value; }
    }
    [Browsable(false)]
    public WellFunction _WellFunction
    {
        get { return WellFunctionLink.Entity; }
        set { WellFunctionLink.OnContextLoad(value); }
    }
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [DisplayNameRes(typeof(Properties.Resources), "WellFunction")]
    public WellFunction WellFunction
    {
        get { return _WellFunction; }
        set { SetValue(_WellFunction, value, v => { WellFunctionLink.Entity = v; }); }
    }
    #endregion
        #region WELLPROFILE
        /// <summary>
        /// Well profile follows the same link pattern and is optional.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, WellProfile> WellProfileLink { get; set; }
        [Browsable(false)]
        [Column("WellProfileId")]
        public long? _WellProfileId
        {
            get { return WellProfileLink.Id; }
            set { WellProfileLink.Id = value; }
        }
        [Browsable(false)]
        public WellProfile _WellProfile
        {
            get { return WellProfileLink.Entity; }
            set { WellProfileLink.OnContextLoad(value); }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "WellProfile")]
        public WellProfile WellProfile
        {
            get { return _WellProfile; }
            set { SetValue(_WellProfile, value, v => { WellProfileLink.Entity = v; }); }
        }
        #endregion
        #region RIG
        /// <summary>
        /// Rig returns the held child; FillNew creates it, and _Top, _AirGap, BuildWellConstruction
        /// and _InitialOperationsDepth all dereference it without a null check.
        /// </summary>
        [Browsable(false)]
        public EFSingleChild<Project, Rig> _Rig { get; private set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Rig Rig
        {
            get { return _Rig.Child; }
        }
#endregion
        #endregion

        #region TEMPERATURE PROFILE
        /// <summary>
        /// Temperature profile whose entries get their Project back-reference from the lambda given
        /// in the constructor.
        /// </summary>
        [Browsable(false)]
        public TemperatureProfile<Project> _TemperatureProfile { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "TemperatureProfile")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TemperatureProfile<Project> TemperatureProfile
        {
            // LoadData runs on every read before the profile is handed out, so callers always get
            // a loaded profile.
            get {
                _TemperatureProfile.LoadData();
                return _TemperatureProfile;
            }
        }
        #endregion


#region IDS ESTABLISHING AND OTHERS//
        #region FILLNEW
        /// <summary>
        /// Fills data object with default and new values.
        /// </summary>
        public override void FillNew()
        {            
            // Children are added after the base defaults: the rig and drilling process single
            // children, and a wellbore list holding one original hole named from the resources.
            base.FillNew();
            // children

            _Rig.AddChild();
            _DrillingProcess.AddChild();
            _Wellbores.Attach(new OriginalHole() { _Name = Properties.Resources.OriginalHole });                 
        }

        /// <summary>
        /// Provides the first default project name that is not used yet.
        /// </summary>
        public static string GetName(SimulatorContext aContext) 
        {
            // The root name comes from the resources, so the generated names follow the current
            // resource text.
            string lRootName = Properties.Resources.Project;
            int count = 1;
            while (true)
            {
                string lCandidate = string.Format("{0} {1}", lRootName, count);
                // Each candidate costs one query against the Project set, and the first name with
                // no match is returned, so gaps are reused: with root R and names "R 1" and "R 3"
                // stored, the loop returns "R 2". With no projects stored it returns "R 1" on the
                // first query.
                if (aContext.Set<Project>().Any(t => t._Name.Equals(lCandidate)) == true)
                    count++;
                else
                    return lCandidate;
            }
        }
        #endregion
        /// <summary>
        /// Property selectors handed to the links and lists in the constructor to name the backing
        /// property each one manages. _Rig and _DrillingProcess are single-child holders, yet their
        /// selectors are typed as ICollection, which compiles only because those holders convert to
        /// that collection type.
        /// </summary>
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<DrillString>>> dssProperty = t => t._DrillStrings;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<ProjectPorePressureGradient>>> ppgProperty = t => t._PorePressureProfile;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<ProjectFracturePressureGradient>>> fpgProperty = t => t._FracturePressureProfile;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<SimulationProcess>>> srsProperty = t => t._SimulationResults;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<CustomOptimization>>> ecProperty = t => t._EngineeringCalculations;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<ProjectInitialMud>>> mudInHoleProperty = t => t._MudInHole;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<ProjectDrillingProcess>>> drillingProcessProperty = t => t._DrillingProcess;
        private static System.Linq.Expressions.Expression<System.Func<Project, ICollection<Rig>>> rigProperty = t => t._Rig;
        /// <summary>
        /// Selectors for the single references; they point at the underscore entity properties that
        /// the context fills through OnContextLoad.
        /// </summary>
        private static System.Linq.Expressions.Expression<System.Func<Project, UnitSystem>> unitSystemProperty = t => t._UnitSystem;
        private static System.Linq.Expressions.Expression<System.Func<Project, WellFunction>> wellFunctionProperty = t => t._WellFunction;
        private static System.Linq.Expressions.Expression<System.Func<Project, WellProfile>> wellProfileProperty = t => t._WellProfile;
        private static System.Linq.Expressions.Expression<System.Func<Project, WellType>> wellTypeProperty = t => t._WellType;
        private static System.Linq.Expressions.Expression<System.Func<Project, Company>> operatorProperty = t => t._Operator;
        private static System.Linq.Expressions.Expression<System.Func<Project, Company>> contractorProperty = t => t._Contractor;
        private static System.Linq.Expressions.Expression<System.Func<Project, OilField>> oilFieldProperty = t => t._OilField;


        #region TOSTRING

        public override string ToString()
        {
            // A null or empty name both give the bracketed no-name text, so an unnamed project
            // still shows something in lists.
            if (Name == String.Empty || Name == null)
                return String.Format("[{0}]", Properties.Resources.Noname);
            else
                return Name;
        }

        #endregion
        #endregion

        #region SURFACE TEMPERATURE
        /// <summary>
        /// Persisted surface temperature, used by the temperature profile handling in
        /// _PropertyChanged.
        /// </summary>
        [Browsable(false)]
        public double _SurfaceTemperature { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SurfaceTemperature")]
        public double SurfaceTemperature
        {
            // Reads and writes go through GetMeasured and SetMeasured with the temperature domain;
            // the setter's old value is the public SurfaceTemperature, so it is compared in the
            // same terms as the incoming value.
            get { return GetMeasured(() => _SurfaceTemperature, SimulatorContext.DomainIds.Temperature); }
            set { SetMeasured(SurfaceTemperature, value, v => _SurfaceTemperature = v, SimulatorContext.DomainIds.Temperature); }
        }
        #endregion
        #region PRESSURE
            #region PORE PRESSURE GRADIENT
        /// <summary>
        /// Pore pressure gradients, bound through ppgProperty; entries get their Project
        /// back-reference from the constructor lambda.
        /// </summary>
        [Browsable(false)]
        public PressureProfile<Project, ProjectPorePressureGradient> _PorePressureProfile { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "PorePressureProfile")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public PressureProfile<Project, ProjectPorePressureGradient> PorePressureProfile
        {
            // LoadData runs before the profile is returned, as with every child collection of the
            // project.
            get {
                _PorePressureProfile.LoadData();
                return _PorePressureProfile;
                            }
        }

            #endregion
            #region FRACTURE PRESSURE GRADIENT
        /// <summary>
        /// Fracture pressure gradients, built the same way as the pore pressure profile but bound
        /// through fpgProperty.
        /// </summary>
        [Browsable(false)]
        public PressureProfile<Project, ProjectFracturePressureGradient> _FracturePressureProfile { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "FracturePressureProfile")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public PressureProfile<Project, ProjectFracturePressureGradient> FracturePressureProfile
        {
            get {
                _FracturePressureProfile.LoadData();
                return _FracturePressureProfile;
                }
        }
            #endregion
            #region INTERFACE
        /// <summary>
        /// Top of the pressure profiles is the rig's RKB depth.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double _Top
        {
            get { return Rig._RKBDepth; }
        }
        /// <summary>
        /// Explicit interface implementation, so the air gap is reachable only through an
        /// IPressureGradientOwner reference.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        double IPressureGradientOwner._AirGap
        {
            get { return Rig._AirGap; }
        }
            #endregion
            #endregion
        #region DRILLED INTERVAL, LITHOLOGY AND IN-HOLE
            #region DRILLED INTERVALS
        /// <summary>
        /// BuildWellConstruction walks this collection in enumeration order and
        /// _InitialOperationsDepth takes its last item, so both depend on that order.
        /// </summary>
        [Browsable(false)]
        public DrillingIntervals _DrilledIntervals { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "CompletedIntervals")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DrillingIntervals DrilledIntervals
        {
            get {
                _DrilledIntervals.LoadData();
                return _DrilledIntervals;
            }
        }


        /// <summary>
        /// Drilling process single child, created in FillNew; DrillingProcess returns the held
        /// child.
        /// </summary>
        [Browsable(false)]
        public EFSingleChild<Project, ProjectDrillingProcess> _DrillingProcess { get; private set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public ProjectDrillingProcess DrillingProcess
        {
            get { return _DrillingProcess.Child; }
        }




        #region BUILD WELL CONSTRUCTION

        /// <summary>
        /// Add all casing strings to a well construction, from a given casing shoe depth up to a specified lower depth.
        /// </summary>
        /// <param name="aWC">Target well construction</param>
        /// <param name="lCS">Casing string source</param>
        /// <param name="aBottom">Well construction lower depth</param>        
        private static void AddCasing(CalcLibrary.WellDesign.WellConstruction aWC, CasingString lCS, double aBottom)
        {
            // Nothing is added for a missing string, a zero-length string whose top equals its
            // shoe, or a string whose top is at or below the bottom limit.
            if (lCS == null || lCS._TopMD == lCS._ShoeMD || lCS._TopMD >= aBottom)
                return;
            // The string is clipped to the bottom limit: shoe 1000 with bottom 800 gives an end of
            // 800, while shoe 600 with bottom 800 gives 600.
            double lCSEnd = Math.Min(aBottom, lCS._ShoeMD);
            // Cementing     
            aWC.AddCement(lCS._TopMD, lCSEnd, lCS);
            // Cement spans the whole clipped string from its top; sections are then laid end to
            // end starting at that top.
            double lCurPos = lCS._TopMD;
            // Example with top 0, shoe 1000, bottom 800 and two 500-long sections: cement 0 to
            // 800, first section 0 to 500, second section 500 to 800 after clipping, then the
            // position reaches 1000, which is past 800, and the loop stops.
            foreach (var lSection in lCS.Sections)
            {
                // Zero or negative lengths are skipped without moving the position.
                if (lSection._Length <= 0)
                    continue;
                // A section with no pipe adds no detail but still advances the position below,
                // leaving a gap in the casing details.
                if (lSection.Pipe != null)
                {
                    // Clipped to the string end so no detail reaches past the shoe or the bottom
                    // limit; each piped section gets both a run with the pipe OD and a casing
                    // section with OD and ID.
                    double lNextPos = Math.Min(lCurPos + lSection._Length, lCSEnd);
                    // Add run in with smooth wellbore
                    aWC.AddRun(lCurPos, lNextPos, lSection.Pipe._OD, null);
                    // Add casing
                    aWC.AddCasingSection(lCurPos, lNextPos, lSection.Pipe._OD, lSection.Pipe._ID, lCS);
                }
                // The break below compares against the bottom limit, not the shoe.
                lCurPos += lSection._Length;
                if (lCurPos >= aBottom)
                    break;
            }
        }

        /// <summary>
        /// Build a well construction accorting to the drilled intervals, from top up to a specified hole depth.
        /// </summary>
        /// <param name="aProject">Project, containing all the data</param>
        /// <param name="aInterval">Target drilling interval</param>
        /// <param name="aHoleDepth">Hole depth within the target interval</param>
        /// <returns>Returns the well construction</returns>
        public static CalcLibrary.WellDesign.WellConstruction BuildWellConstruction(Project aProject, DrillingInterval aInterval, double aHoleDepth)
        {
            // The hole depth is clamped into the target interval: with top 1000 and bottom 2000, a
            // depth of 2500 becomes 2000 and a depth of 500 becomes 1000.
            aHoleDepth = Math.Max(aInterval._TopMD, Math.Min(aInterval._BottomMD, aHoleDepth));
            var lWellConstruction = new CalcLibrary.WellDesign.WellConstruction();
            double lLastPosition = 0;
            // A riser runs from 0 to the first-section depth with the first-section pipe sizes and
            // the riser label from the resources.
            if (aProject.Rig._RigType != null && aProject.Rig._RigType.FirstSection == FirstSectionType.Riser && aProject.Rig._FSPipe != null)
            {
                lLastPosition = aProject.Rig._FstSectionDepth;
                lWellConstruction.AddRiser(0, lLastPosition, aProject.Rig._FSPipe._OD, aProject.Rig._FSPipe._ID, Properties.Resources.Riser);
            }
            // A conductor also needs a non-zero first-section depth; it adds a run from the RKB
            // depth down to that depth and a casing section from 0 to the same depth.
            if (aProject.Rig._RigType != null && aProject.Rig._RigType.FirstSection == FirstSectionType.Conductor && aProject.Rig._FSPipe != null && aProject.Rig._FstSectionDepth!=0.0)
            {
                lLastPosition = aProject.Rig._FstSectionDepth;
                lWellConstruction.AddRun(aProject.Rig._RKBDepth, lLastPosition, aProject.Rig._FSPipe._OD, null);
                lWellConstruction.AddCasingSection(0, lLastPosition, aProject.Rig._FSPipe._OD, aProject.Rig._FSPipe._ID, Properties.Resources.Conductor);
            }
            // With no first-section pipe the position falls back to the RKB depth.
            if (aProject.Rig.FSPipe == null) lLastPosition = aProject.Rig._RKBDepth;
            // Without a wellbore on the target interval only the surface details added above are
            // returned.
            if (aInterval.Wellbore == null)
                return lWellConstruction;
            // Intervals are visited in collection order up to and including the target; intervals
            // after it never contribute.
            foreach (DrillingInterval lInterval in aProject.DrilledIntervals)
            {
                // An interval with no hole size, a non-positive length or no wellbore adds
                // nothing, and if the target itself is such an interval the walk ends there.
                if (lInterval._HoleSize == null || lInterval._TopMD >= lInterval._BottomMD || lInterval.Wellbore == null)
                {
                    if (lInterval == aInterval)
                        break;
                    continue;
                }
                // Add open hole
                lLastPosition = lInterval._BottomMD;
                // check wellbore
                if (lInterval.Wellbore != aInterval.Wellbore)
                    lLastPosition = Math.Min(lLastPosition, Wellbore.GetBranchPoint(lInterval.Wellbore, aInterval.Wellbore));
                // When the interval lies on another wellbore, its bottom is pulled up to the
                // branch point between the two wellbores; only an interval that still reaches
                // below its own top after that adds hole.
                if (lLastPosition > lInterval._TopMD)
                {
                    // For the target the run stops at the clamped hole depth instead of the
                    // interval bottom.
                    if (lInterval == aInterval)
                        lLastPosition = aHoleDepth;
                    // The run starts where the existing open hole ends, the greatest Bottom among
                    // OpenHole details; DefaultIfEmpty supplies a new WCDetail so Max does not
                    // throw when there is none yet, and the start is then that default detail's
                    // Bottom.
                    double lPos = lWellConstruction.Details.Where(t => t.DetailType == WCDetailType.OpenHole).DefaultIfEmpty(new CalcLibrary.WellDesign.WCDetail()).Max(t => t.Bottom);
                    lWellConstruction.AddRun(lPos, lLastPosition, lInterval._HoleSize._Diameter,lInterval);
                    // Casing is added only for earlier intervals, clipped to this run's bottom;
                    // the target's own casing is added by the two-argument overload.
                    if (lInterval != aInterval && lInterval.CasingString != null)
                        AddCasing(lWellConstruction, lInterval.CasingString, lLastPosition);
                }
                if (lInterval == aInterval)
                    break;
            }
            return lWellConstruction;
        }

        /// <summary>
        /// Build a well construction accorting to the drilled intervals, from top up to a specified interval's bottom.
        /// </summary>
        /// <param name="aProject">Project, containing all the data</param>
        /// <param name="aInterval">Target drilling interval</param>
        /// <returns>Returns the well construction</returns>
        public static CalcLibrary.WellDesign.WellConstruction BuildWellConstruction(Project aProject, DrillingInterval aInterval)
        {
            // Builds to the target's bottom, then adds the target's own casing, which the
            // three-argument overload leaves out.
            var lWellConstruction = BuildWellConstruction(aProject, aInterval, aInterval._BottomMD);
            if (aInterval.CasingString != null)
                AddCasing(lWellConstruction, aInterval.CasingString, aInterval._BottomMD);
            return lWellConstruction;
        }

        /// <summary>
        /// Converts the calculated details into persisted WCDetail items appended to aDetailsList;
        /// nothing here removes the items already in the list.
        /// </summary>
        public static void BuildWellConstruction<Entity1>(Project aProject, EFList<Entity1, WCDetail> aDetailsList, DrillingInterval aInterval, double aHoleDepth) where Entity1 : CustomEFObject
        {
            foreach (var d in Project.BuildWellConstruction(aProject, aInterval, aHoleDepth).Details)
            {
                // Add(true) supplies the new item, and top, bottom, OD, ID and detail type are
                // copied one to one from the calculated detail.
                WCDetail lWCDetail = aDetailsList.Add(true);
                lWCDetail._TopMD = d.Top;
                lWCDetail._BottomMD = d.Bottom;
                lWCDetail._OD = d.OD;
                lWCDetail._ID = d.ID;
                lWCDetail.DetailType = d.DetailType;
            }
        }
        #endregion

        #endregion
            #region LITHOLOGY
        /// <summary>
        /// Lithology entries get their Project back-reference from the constructor lambda and are
        /// loaded on read.
        /// </summary>
        [Browsable(false)]        
        public ProjectLithology _Lithology { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "Lithology")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public ProjectLithology Lithology
        {
            get {
                _Lithology.LoadData();
                return _Lithology;
            }
        }
            #endregion
            #region DRILLED IN

        /// <summary>
        /// Initial mud in hole; one of the four collections that ReadFrom and the export sequence
        /// handle ahead of the base logic.
        /// </summary>
        [Browsable(false)]
        public EFList<Project, ProjectInitialMud> _MudInHole { get; private set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DrillingFluids")]
        public EFList<Project, ProjectInitialMud> MudInHole
        {
            get {
                _MudInHole.LoadData();
                return _MudInHole;
            }
        }
        #endregion
        #endregion
        #region ENGINEERING CALCULATIONS
        #region SIMULATION RESULTS
        /// <summary>
        /// Simulation processes owned by this project, loaded on read like the other child lists.
        /// </summary>
        [Browsable(false)]
        public EFList<Project, SimulationProcess> _SimulationResults { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "SimulationResults")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFList<Project, SimulationProcess> SimulationResults
        {
            get {
                _SimulationResults.LoadData();                
                return _SimulationResults;                
            }
        }
        #endregion
        #region INITIAL OPERATIONS DEPTH
        /// <summary>
        /// Depth where operations resume: with drilled intervals, the last interval's casing shoe
        /// when casing is installed, otherwise its bottom; with no intervals, the first-section
        /// depth when a first-section pipe exists, otherwise the RKB depth. For example, a last
        /// interval ending at 2500 with installed casing shoed at 2450 gives 2450.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double _InitialOperationsDepth
        {
            get
            {
                // Each read of DrilledIntervals calls LoadData, and LastOrDefault is evaluated
                // again on each use below.
                if (DrilledIntervals.LastOrDefault() != null)
                {
                    if (DrilledIntervals.LastOrDefault().CasingInstalled)
                        return DrilledIntervals.LastOrDefault().CasingString._ShoeMD;
                    return DrilledIntervals.LastOrDefault()._BottomMD;
                }
                if (Rig.FSPipe != null) return Rig._FstSectionDepth;
                return Rig._RKBDepth;
            }
                
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InitialOperationsDepth")]
        public double InitialOperationsDepth
        {
            get
            {
                // The raw depth is passed through GetMeasured with the depth-and-length domain;
                // the property has no setter.
                return GetMeasured(_InitialOperationsDepth, SimulatorContext.DomainIds.DepthAndLength);
            }
        }
        #endregion
        #endregion
        #region OVERRIDES        
        /// <summary>
        /// Overriden to handle Temperature Profile depth surface 
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Base handling runs first; a SurfaceTemperature change then raises a Reset list
            // change with index -1 on the temperature profile, so its listeners re-read the whole
            // profile. Reading TemperatureProfile here also loads it.
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("SurfaceTemperature"))
            {
                TemperatureProfile.OnListChanged(System.ComponentModel.ListChangedType.Reset, -1);
            }
        }
        #endregion
        #region SETTINGS
        #region WASHOUT CALCULATION WAY
        /// <summary>
        /// Persisted washout setting; the setter passes the public property as the old value to
        /// SetValue.
        /// </summary>
        [Browsable(false)]
        public WashoutFactorCalculationWay _WayToUseWashout { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "WayToUseWashout")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public WashoutFactorCalculationWay WayToUseWashout
        {
            get { return _WayToUseWashout; }
            set { SetValue(WayToUseWashout, value, v => { _WayToUseWashout = value; }); }
        }
        #endregion
        #endregion
        #region PROJECT PROPERTIES
        #region OPERATOR
        /// <summary>
        /// Operator and contractor are two separate links to the same Company type, each bound to
        /// its own selector.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, Company> OperatorLink { get; set; }
        /// <summary>
        /// Unlike the required and well references, the operator, contractor and oil field ids
        /// carry no Column attribute, so their column names follow the property names.
        /// </summary>
        [Browsable(false)]
        public long? _OperatorId
        {
            get { return OperatorLink.Id; }
            set { OperatorLink.Id = value; }
        }
        [Browsable(false)]
        public Company _Operator
        {
            get { return OperatorLink.Entity; }
            set { OperatorLink.OnContextLoad(value); }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Operator")]
        public Company Operator
        {
            get { return _Operator; }
            set { SetValue(_Operator, value, v => { OperatorLink.Entity = v; }); }
        }
        #endregion
        #region CONTRACTOR
        /// <summary>
        /// Contractor link, same pattern as the operator link.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, Company> ContractorLink { get; set; }
        [Browsable(false)]
        public long? _ContractorId
        {
            get { return ContractorLink.Id; }
            set { ContractorLink.Id = value; }
        }
        [Browsable(false)]
        public Company _Contractor
        {
            get { return ContractorLink.Entity; }
            set { ContractorLink.OnContextLoad(value); }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Contractor")]
        public Company Contractor
        {
            get { return _Contractor; }
            set { SetValue(_Contractor, value, v => { ContractorLink.Entity = v; }); }
        }
        #endregion
        #region Oil Field
        /// <summary>
        /// Oil field link, same pattern as the company links.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<Project, OilField> OilFieldLink { get; set; }
        [Browsable(false)]
        public long? _OilFieldId
        {
            get { return OilFieldLink.Id; }
            set { OilFieldLink.Id = value; }
        }
        [Browsable(false)]
        public OilField _OilField
        {
            get { return OilFieldLink.Entity; }
            set { OilFieldLink.OnContextLoad(value); }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "OilField")]
        public OilField OilField
        {
            get { return _OilField; }
            set { SetValue(_OilField, value, v => { OilFieldLink.Entity = v; }); }
        }
        #endregion
        #region WELL PAD
        /// <summary>
        /// Well pad is stored as plain text, not as a link.
        /// </summary>
        [Browsable(false)]
        public string _WellPad { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "WellPad")]
        public string WellPad
        {
            get { return _WellPad; }
            set { SetValue(_WellPad, value, v => _WellPad = v); }
        }
        #endregion
        #region INVESTIGATED INTERVAL
        /// <summary>
        /// Free text; the setter compares against the public property, which returns the same
        /// backing value.
        /// </summary>
        [Browsable(false)]
        public string _InvestigatedInterval { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "InvestigatedInterval")]
        public string InvestigatedInterval
        {
            get { return _InvestigatedInterval; }
            set { SetValue(InvestigatedInterval, value, v => _InvestigatedInterval = v); }
        }
        #endregion
        #region WELLBORES
        /// <summary>
        /// Wellbores list; FillNew attaches the original hole to it, and BuildWellConstruction
        /// compares interval wellbores against each other.
        /// </summary>
        [Browsable(false)]
        public ProjectWellBores _Wellbores { get; private set; }
        [DisplayNameRes(typeof(Properties.Resources), "Wellbores")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public ProjectWellBores Wellbores
        {
            get {
                _Wellbores.LoadData();
                return _Wellbores;
            }
        }

        #endregion
        #region DRILL STRING DESIGN
        /// <summary>
        /// Drill strings set Owner rather than Project as their back-reference.
        /// </summary>
        [Browsable(false)]
        public EFList<Project, DrillString> _DrillStrings { get; private set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "DrillStrings")]
        public EFList<Project, DrillString> DrillStrings
        {
            get
            {
                _DrillStrings.LoadData();
                return _DrillStrings;
            }
        }

        #endregion
        #region ENGINEERING CALCULATIONS
        /// <summary>
        /// Engineering calculations also set Owner as their back-reference.
        /// </summary>
        [Browsable(false)]
        public EFList<Project, CustomOptimization> _EngineeringCalculations { get; private set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "EngineeringCalculations")]
        public EFList<Project, CustomOptimization> EngineeringCalculations
        {
            get
            {
                _EngineeringCalculations.LoadData();
                return _EngineeringCalculations;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Переписать значения интерфейса и ссылок для случая импорта из другого проекта
        /// </summary>
        public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
        {

            // The four child collections are copied first through their own ReadFrom, with the
            // same links source and skip rule as the caller passed.
            this.Wellbores.ReadFrom((aDataSource as Project).Wellbores, aLinksSource, aSkip);
            this.DrilledIntervals.ReadFrom((aDataSource as Project).DrilledIntervals, aLinksSource, aSkip);
            this.DrillStrings.ReadFrom((aDataSource as Project).DrillStrings, aLinksSource, aSkip);
            this.MudInHole.ReadFrom((aDataSource as Project).MudInHole, aLinksSource, aSkip);
            // The skip passed to the base keeps the caller's rule and adds the four public
            // collection names for any non-null object, so the base copy does not read them a
            // second time.
            Func<CustomEFObject, string, bool> lSkip = (o, p) => ((aSkip != null && aSkip(o, p)) || (o != null && p.Equals("Wellbores")) || (o != null && p.Equals("DrilledIntervals")) || (o != null && p.Equals("DrillStrings")) || (o != null && p.Equals("MudInHole")));
            base.ReadFrom(aDataSource, aLinksSource, lSkip);
        }

        protected override bool InternalFillExportSequence(List<CustomEFObject> aList, CustomEFObject aBeforeObject, Func<int, bool> aProgress, Func<CustomEFObject, string, bool> aSkip)
        {
            // These backing properties are exported first and in this order, ahead of everything
            // the base adds; a false from any of them ends the export with false.
            String[] lPreExportProps = { "_Wellbores", "_DrilledIntervals", "_DrillStrings", "_MudInHole" };
            // Properties are found by name through reflection, so GetProperty returns null for a
            // name that no longer matches a property.
            foreach (var lProperty in lPreExportProps.Select(t => GetType().GetProperty(t)))
            {
                if (InternalFillExportSequence(lProperty, aList, aBeforeObject, aProgress, aSkip) == false)
                    return false;
            }
            // The base then skips those names only on this project, so other objects with
            // properties of the same names are still exported.
            Func<CustomEFObject, string, bool> lSkip = (o, p) => (aSkip(o, p) || (o == this && lPreExportProps.Contains(p)));
            return base.InternalFillExportSequence(aList, aBeforeObject, aProgress, lSkip);
        }
    }
}
