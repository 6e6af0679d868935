/*
 * Models a drilling fluid record whose stored state lives in underscore-prefixed properties, while
 * public NotMapped wrappers route edits through SetValue or SetMeasured so that each change is
 * announced. Every change ends up in _PropertyChanged, which keeps dependent state in step.
 * Choosing a fluid type seeds the mud weight, clears the high-pressure test and swaps the
 * type-specific FluidDetail child. Viscometer edits refresh the cached rheology model. FluidDetail
 * subclasses are found through DetailsForType, keyed by the fluid group's system id. Validation
 * hands the six readings to the hydraulic calculator's check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using CalcLibrary.Hydraulic;
using EFCore;
using EFCore.ValidationExt;
using CL = CalcLibrary.Hydraulic;

using SimulatorModel.Links;

namespace SimulatorModel
{
    public abstract class FluidProperties : CustomEFObject, IValidatableObject, IRPMData
    {
        #region Constructors
        //=======================================================================================
        public FluidProperties()
        {
            // The links and the detail holder must exist before Entity Framework touches the
            // mapped properties, because their getters and setters dereference them and would
            // otherwise throw NullReferenceException.
            FluidTypeLink = new SimulatorModel.Links.FluidWithinGroup<FluidProperties>(
                this, fluidTypeProperty, null);
            _Details = new EFSingleChild<FluidProperties, FluidDetail>(this, detailProperty, (t, v) => t.Owner = v);
            PVTTestLink = new MPPVTTest(this);
        }
        #endregion

        #region Standard saved properties
        //==========================================================================================================
        [DisplayNameRes(typeof(Properties.Resources), nameof(Description))]
        [NotMapped]
        public string Description
        {
            get => _Description;
            // Change notification compares against the backing value, so assigning the same text
            // again is routed through SetValue like any other edit.
            set => SetValue(_Description, value, v => _Description = v);
        }
        [Browsable(false)] public string _Description { get; set; }

        [DisplayNameRes(typeof(Properties.Resources), nameof(MudWeight))]
        [GreaterThan(0.0)]
        [NotMapped]
        public double MudWeight
        {
            // The stored value is passed to GetMeasured and SetMeasured together with the constant
            // 12000L, so callers read and write the value in whatever form those helpers produce,
            // not the raw column.
            get => GetMeasured(() => _MudWeight, SimulatorContext.DomainIds.Density);
            set => SetMeasured(MudWeight, value, v => _MudWeight = v, SimulatorContext.DomainIds.Density);
        }
        [Browsable(false)] public double _MudWeight { get; set; }

        [DisplayNameRes(typeof(Properties.Resources), "At600rpm")]
        [NotMapped]
        public double rpm600 { get => _rpm600; set => SetValue(rpm600, value, v => _rpm600 = v); }
        /// <summary>
        /// Each reading setter goes through SetValue, which raises a property change whose name
        /// contains "rpm"; _PropertyChanged relies on that substring to reload the rheology
        /// readings.
        /// </summary>
        [Browsable(false)] public double _rpm600 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "At300rpm")]
        [NotMapped]
        public double rpm300 { get => _rpm300; set => SetValue(rpm300, value, v => _rpm300 = v); }
        [Browsable(false)] public double _rpm300 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "At200rpm")]
        [NotMapped]
        public double rpm200 { get => _rpm200; set => SetValue(rpm200, value, v => _rpm200 = v); }
        [Browsable(false)] public double _rpm200 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "At100rpm")]
        [NotMapped]
        public double rpm100 { get => _rpm100; set => SetValue(rpm100, value, v => _rpm100 = v); }
        [Browsable(false)] public double _rpm100 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "At6rpm")]
        [NotMapped]
        public double rpm6 { get => _rpm6; set => SetValue(rpm6, value, v => _rpm6 = v); }
        [Browsable(false)] public double _rpm6 { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), "At3rpm")]
        [NotMapped]
        public double rpm3 { get => _rpm3; set => SetValue(rpm3, value, v => _rpm3 = v); }
        [Browsable(false)] public double _rpm3 { get; set; }

        /// <summary>
        /// Recomputed on every access from the raw 600 and 300 readings, so there is no stored
        /// plastic viscosity to fall out of date; the 200, 100, 6 and 3 readings play no part in
        /// it.
        /// </summary>
        [Browsable(false)] public double _PV
            => Calculator.Rheology.GetPV(_rpm600, _rpm300);
        [DisplayNameRes(typeof(Properties.Resources), nameof(PV))]
        public double PV => GetMeasured(_PV, SimulatorContext.DomainIds.PlasticViscosity);
        /// <summary>
        /// Like _PV, this is derived from the raw 600 and 300 readings alone and then passed
        /// through GetMeasured with its own constant in YP.
        /// </summary>
        [Browsable(false)] public double _YP 
            => Calculator.Rheology.GetYP(_rpm600, _rpm300);
        [DisplayNameRes(typeof(Properties.Resources), nameof(YP))]
        public double YP => GetMeasured(_YP, SimulatorContext.DomainIds.YieldPoint);
        
        [Browsable(false)] public string _RheologyModel { get; set; }
        [DisplayNameRes(typeof(Properties.Resources), nameof(RheologyModel))]
        [NotMapped]
        [EFCore.ValidationExt.Required]
        public string RheologyModel
        {
            get => _RheologyModel;
            set => SetValue(RheologyModel, value, v => _RheologyModel = v);
        }
        /// <summary>
        /// Only the stored Herschel-Bulkley spelling is rewritten for display; every other model
        /// name passes through unchanged, and null stays null.
        /// </summary>
        [NotMapped]
        [Browsable(false)] public string RheologyModelDisplay
            => RheologyModelNames.Display(_RheologyModel);



        [Browsable(false)]
        [NotMapped]
        public FluidWithinGroup<FluidProperties> FluidTypeLink { get; set; }
        /// <summary>
        /// Id and entity are kept inside FluidTypeLink rather than in plain fields, so the foreign
        /// key and the navigation always agree.
        /// </summary>
        [Column(nameof(FluidType)+"Id")][Browsable(false)]
        public long? _FluidTypeId
        {
            get => FluidTypeLink.Id;
            set => FluidTypeLink.Id = value;
        }
        [Column(nameof(FluidType))][Browsable(false)]
        public Fluid _FluidType
        {
            get => FluidTypeLink.Entity;
            // Loading from the context goes through OnContextLoad rather than SetValue, so
            // materialising a record raises no FluidType change and does not reset the mud weight,
            // the test or the details.
            set => FluidTypeLink.OnContextLoad(value);
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources),nameof(FluidType))]
        [EFCore.ValidationExt.Required]
        public Fluid FluidType
        {
            get => _FluidType;
            set => SetValue(_FluidType, value, v => _FluidType = v);
        }
        
        [Browsable(false)]
        [NotMapped]
        public EFLink<FluidProperties, FluidPVTTest> PVTTestLink { get; set; }
        [Column(nameof(PVTTest) + "Id")]
        [Browsable(false)]
        public long? _PVTTestId
        {
            get => PVTTestLink.Id;
            set => PVTTestLink.Id = value;
        }
        [Column(nameof(PVTTest))]
        [Browsable(false)]
        public FluidPVTTest _PVTTest
        {
            get => PVTTestLink.Entity;
            set => PVTTestLink.OnContextLoad(value);
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HTHPTest")]
        public FluidPVTTest PVTTest
        {
            get => PVTTestLink.Entity;
            // Reads come from the link entity directly, while writes pass through _PVTTest and
            // therefore through PVTTestLink.OnContextLoad.
            set => SetValue(PVTTest, value, v => _PVTTest = v);
        }
        #endregion

        #region detail definition
        //============================================================================================
        private static Expression<Func<FluidProperties, ICollection<FluidDetail>>> detailProperty = t => t._Details;
        [Browsable(false)]
        public EFSingleChild<FluidProperties, FluidDetail> _Details { get; private set; }
        [NotMapped]
        public FluidDetail Details => _Details.Child;
        #endregion
        
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if(aProperty.PropertyName.Equals(nameof(FluidType)))
            {
                // The mud weight is seeded only while it is still exactly zero, so a value typed
                // by the user survives a later change of fluid type. For example, a specific
                // gravity of 1.2 gives 1200. The change is raised as SkipItemChanged.
                if (_FluidType != null && _MudWeight == 0d)
                {
                    _MudWeight = _FluidType._SpecificGravity * 1000;
                    base._PropertyChanged(new SkipItemChanged(nameof(MudWeight)));
                }
            }
            if (aProperty.PropertyName.Equals(nameof(FluidType)))
            {
                // Any high-pressure test chosen for the previous fluid type is dropped, and the
                // list of tests offered is refreshed for the new type.
                PVTTest = null;
                PVTTestLink.OnPropertyChanged(nameof(PVTTestLink.AvailableEntities));
                Type detailType = null;
                // detailType stays null when there is no fluid type or when the group's system id
                // has no registered detail class.
                if (_FluidType != null)
                    FluidDetail.DetailsForType.TryGetValue(_FluidType.FluidGroup._SystemId, out detailType);
                // A new child is created only when the runtime type differs. Switching between two
                // fluids of the same group keeps the existing details, and their values with them.
                if (Details?.GetType() != detailType)
                {
                    _Details.ChildExist = false;
                    _Details.AddChild(detailType, true);
                    base._PropertyChanged(nameof(Details));
                }
            }

            if (aProperty.PropertyName.Equals(nameof(MudWeight)))
            {
                // The details are told about the density change because they may derive their own
                // values from it.
                Details?._PropertyChanged(nameof(MudWeight));
            }
            // The check is case-sensitive, so it matches rpm600 to rpm3 but not RheologyModel. It
            // only runs once a model has been built, since an unbuilt model reads fresh data when
            // it is first created.
            if (
                aProperty.PropertyName.Contains("rpm") 
                && rheology != null
                )
            {
                Rheology.CalcReadings.LoadData();
                Rheology._PropertyChanged(string.Empty);
            }
            if (
                aProperty.PropertyName.Equals(nameof(RheologyModel)) 
                && rheology != null
                )
            {
                // Dropping the cached instance makes the next Rheology read build a model of the
                // newly chosen kind.
                rheology = null;
                base._PropertyChanged(nameof(Rheology));
            }
        }

        public static string[] AvailableMethods 
            => CalcLibrary.Hydraulic.Calculator.Methods.Select(t => t.Name).ToArray();

        /// <summary>
        /// The explicit implementations go through the public setters, so writes made through
        /// IRPMData still raise change notifications.
        /// </summary>
        double IRPMData.R600 { get => rpm600; set => rpm600 = value; }
        double IRPMData.R300 { get => rpm300; set => rpm300 = value; }
        double IRPMData.R200 { get => rpm200; set => rpm200 = value; }
        double IRPMData.R100 { get => rpm100; set => rpm100 = value; }
        double IRPMData.R6 { get => rpm6; set => rpm6 = value; }
        double IRPMData.R3 { get => rpm3; set => rpm3 = value; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(Rheology))]
        public CustomRheologyModel Rheology
        {
            get
            {
                if(rheology == null)
                {
                    // The model is built lazily from the current RheologyModel name and cached
                    // until that name changes.
                    rheology = CustomRheologyModel.GetModel(RheologyModel, this);
                }
                return rheology;
            }
        }
        CustomRheologyModel rheology;

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();
            // A null or empty string from the calculator means the readings passed. Any other text
            // becomes a single validation error without member names.
            var checkResult = CL.Calculator.Rheology.Check(this);
            if (!string.IsNullOrEmpty(checkResult)) results.Add(new ValidationResult(checkResult));
            return results;
        }

        protected static Expression<Func<FluidProperties, Fluid>> fluidTypeProperty = t => t._FluidType;

        public override string ToString()
        {
            if (FluidType == null) return Properties.Resources.FluidOfUnknownType;
            else return FluidType.FullName;
        }
    }

    public static class RheologyModelNames
    {
        /// <summary>
        /// Display and storage differ in spelling and punctuation. Replace works on substrings, so
        /// "Hershel Bulkley" becomes "Herschel-Bulkley" wherever it appears in a stored name.
        /// </summary>
        public const string StoredHerschelBulkley = "Hershel Bulkley";
        public const string DisplayHerschelBulkley = "Herschel-Bulkley";
        public static string Display(string aStoredName)
        {
            return aStoredName?.Replace(StoredHerschelBulkley, DisplayHerschelBulkley);
        }
    }

    /// <summary>
    /// Реализует подробные характеристики жидкости для сложных типов технологической жидкости
    /// </summary>
    public class FluidDetail : CustomEFObject
    {
        #region constructors
        //=========================================================
        static FluidDetail()
        {
            // This forces the static constructor of every FluidDetail subclass in this assembly to
            // run, so anything they register in DetailsForType is present before FluidProperties
            // first looks up a detail type. Property initialisers run before this body, so the
            // dictionary already exists when those constructors execute.
            var detailType = typeof(FluidDetail);
            foreach (var derivedType in
                detailType.Assembly.GetTypes().Where(t => t != detailType && t.IsSubclassOf(detailType)).ToList())
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(derivedType.TypeHandle);
        }

        /// <summary>
        /// Maps a fluid group's system id to the FluidDetail subclass to create. Groups missing
        /// from it get no detail type.
        /// </summary>
        public static Dictionary<long, Type> DetailsForType { get; set; } = new Dictionary<long, Type>();
        public FluidDetail()
        {
            // The ownership helper ties this detail to its FluidProperties owner through the owner
            // expression and the owner's _Details list.
            _Owner = new EFOwnership<FluidProperties, FluidDetail>(this, ownerProperty, childsListProperty);
        }
        #endregion

        #region ownership definition
        //============================================
        static Expression<Func<FluidDetail, FluidProperties>> ownerProperty = t => t.Owner;
        static Func<FluidProperties, IList<FluidDetail>> childsListProperty = t => t._Details;
        [Browsable(false)]
        public EFOwnership<FluidProperties, FluidDetail> _Owner { get; private set; }
        [EFCore.ValidationExt.Required]
        [Browsable(false)]
        public long? OwnerId { get => _Owner.OwnerId; set => _Owner.OwnerId = value; }
        [Browsable(false)]
        public FluidProperties Owner { get => _Owner.Owner; set => _Owner.Owner = value; }
        #endregion
    }
}
