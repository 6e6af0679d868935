/*
 * Holds a fluid's mud weight, six viscometer dial readings, rheology model name, fluid type and
 * PVT test. Each value is stored in an underscore-prefixed column property and exposed through an
 * unmapped wrapper whose reads and writes go through GetMeasured or SetValue. Fluid type and PVT
 * test go through link objects that keep both the id and the loaded entity. _PropertyChanged
 * reacts to edits: a new fluid type can default the mud weight, clears the PVT test and swaps the
 * detail child for the subclass registered against the fluid group, while rpm and model changes
 * refresh or discard the cached rheology model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Linq;
using CalcLibrary.Hydraulic;
using EFCore;
using EFCore.ValidationExt;
using RequiredAttribute = EFCore.ValidationExt.RequiredAttribute;

namespace SimulatorModel
{
    public abstract class FluidProperties : CustomEFObject, IValidatableObject, IRPMData
    {
        public FluidProperties()
        {
            // The constructor wires three link helpers to this instance. _Details gets a setter
            // that assigns the child's Owner, so a child added through it points back here.
            FluidTypeLink = new Links.FluidWithinGroup<FluidProperties>(this, fluidTypeProperty, null);
            _Details = new EFSingleChild<FluidProperties, FluidDetail>(this, detailProperty, (t, v) => t.Owner = v, false);
            PVTTestLink = new Links.MPPVTTest(this);
        }

        [Browsable(false)]
        public string _Description { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                SetValue(_Description, value, v => _Description = v);
            }
        }

        [Browsable(false)]
        public double _MudWeight { get; set; }
        [NotMapped]
        [GreaterThan(0d)]
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        public double MudWeight
        {
            get
            {
                return GetMeasured(() => _MudWeight, 12000);
            }
            set
            {
                SetMeasured(MudWeight, value, v => _MudWeight = v, 12000);
            }
        }
        [Browsable(false)]
        public double _rpm600 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At600rpm")]
        public double rpm600
        {
            get
            {
                return _rpm600;
            }
            set
            {
                SetValue(rpm600, value, v => _rpm600 = v);
            }
        }
        [Browsable(false)]
        public double _rpm300 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At300rpm")]
        public double rpm300
        {
            get
            {
                return _rpm300;
            }
            set
            {
                SetValue(rpm300, value, v => _rpm300 = v);
            }
        }
        [Browsable(false)]
        public double _rpm200 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At200rpm")]
        public double rpm200
        {
            get
            {
                return _rpm200;
            }
            set
            {
                SetValue(rpm200, value, v => _rpm200 = v);
            }
        }
        [Browsable(false)]
        public double _rpm100 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At100rpm")]
        public double rpm100
        {
            get
            {
                return _rpm100;
            }
            set
            {
                SetValue(rpm100, value, v => _rpm100 = v);
            }
        }
        [Browsable(false)]
        public double _rpm6 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At6rpm")]
        public double rpm6
        {
            get
            {
                return _rpm6;
            }
            set
            {
                SetValue(rpm6, value, v => _rpm6 = v);
            }
        }
        [Browsable(false)]
        public double _rpm3 { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "At3rpm")]
        public double rpm3
        {
            get
            {
                return _rpm3;
            }
            set
            {
                SetValue(rpm3, value, v => _rpm3 = v);
            }
        }

        /// <summary>
        /// Computed from the 600 and 300 rpm readings on every read and has no setter, so it always
        /// reflects the current stored readings. PV then passes the value through GetMeasured.
        /// </summary>
        [Browsable(false)]
        public double _PV
        {
            get
            {
                return Calculator.Rheology.GetPV(_rpm600, _rpm300);
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "PV")]
        public double PV
        {
            get
            {
                return GetMeasured(_PV, 22000);
            }
        }

        /// <summary>
        /// Derived the same way as _PV from the 600 and 300 rpm readings, with no stored copy.
        /// </summary>
        [Browsable(false)]
        public double _YP
        {
            get
            {
                return Calculator.Rheology.GetYP(_rpm600, _rpm300);
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "YP")]
        public double YP
        {
            get
            {
                return GetMeasured(_YP, 23000);
            }
        }
        [Browsable(false)]
        public string _RheologyModel { get; set; }
        [NotMapped]
        [Required]
        [DisplayNameRes(typeof(Properties.Resources), "RheologyModel")]
        public string RheologyModel
        {
            get
            {
                return _RheologyModel;
            }
            set
            {
                SetValue(RheologyModel, value, v => _RheologyModel = v);
            }
        }

        protected static Expression<Func<FluidProperties, Fluid>> fluidTypeProperty = t => t._FluidType;
        [Browsable(false)]
        [NotMapped]
        public Links.FluidWithinGroup<FluidProperties> FluidTypeLink { get; set; }

        [Browsable(false)]
        [Column("FluidTypeId")]
        public long? _FluidTypeId
        {
            get
            {
                return FluidTypeLink.Id;
            }
            set
            {
                FluidTypeLink.Id = value;
            }
        }
        /// <summary>
        /// Setting this assigns no field: it hands the entity to FluidTypeLink.OnContextLoad, and
        /// reads come back from the link's Entity.
        /// </summary>
        [Browsable(false)]
        [Column("FluidType")]
        public Fluid _FluidType
        {
            get
            {
                return FluidTypeLink.Entity;
            }
            set
            {
                FluidTypeLink.OnContextLoad(value);
            }
        }
        [DisplayNameRes(typeof(Properties.Resources), "FluidType")]
        [Required]
        [NotMapped]
        public Fluid FluidType
        {
            get
            {
                return _FluidType;
            }
            set
            {
                SetValue(_FluidType, value, v => _FluidType = v);
            }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<FluidProperties, FluidPVTTest> PVTTestLink { get; set; }

        [Column("PVTTestId")]
        [Browsable(false)]
        public long? _PVTTestId
        {
            get
            {
                return PVTTestLink.Id;
            }
            set
            {
                PVTTestLink.Id = value;
            }
        }
        [Column("PVTTest")]
        [Browsable(false)]
        public FluidPVTTest _PVTTest
        {
            get
            {
                return PVTTestLink.Entity;
            }
            set
            {
                PVTTestLink.OnContextLoad(value);
            }
        }

        /// <summary>
        /// The getter reads the link directly while the setter goes through _PVTTest, so both paths
        /// end in PVTTestLink.
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "HTHPTest")]
        public FluidPVTTest PVTTest
        {
            get
            {
                return PVTTestLink.Entity;
            }
            set
            {
                SetValue(PVTTest, value, v => _PVTTest = v);
            }
        }

        /// <summary>
        /// Extends the base change handling. Each branch keys on the property name, so a single
        /// notification can trigger more than one branch, as FluidType does with the first two.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // A new fluid type seeds the mud weight only when it is still zero. For example, a
            // specific gravity of 1.2 gives 1.2 × 1000 = 1200. The backing field is written
            // directly, bypassing SetValue, and the change is reported with SkipItemChanged args.
            if (aProperty.PropertyName.Equals("FluidType") && _FluidType != null && _MudWeight == 0)
            {
                _MudWeight = _FluidType._SpecificGravity * 1000;
                base._PropertyChanged(new SkipItemChanged("MudWeight"));
            }
            if (aProperty.PropertyName.Equals("FluidType"))
            {
                // Runs on every fluid type change, including a change to null, so a selected PVT
                // test never survives a type switch.
                PVTTest = null;
                PVTTestLink.OnPropertyChanged("AvailableEntities");
                // lType stays null when there is no fluid type or when the fluid group's _SystemId
                // has no entry in DetailsForType.
                Type lType = null;
                if (_FluidType != null)
                    FluidDetail.DetailsForType.TryGetValue(_FluidType.FluidGroup._SystemId, out lType);
                // The child is rebuilt only when its runtime type differs from the looked-up type.
                // A missing child and a null lType compare equal, so nothing is rebuilt then. For
                // example, switching between two fluid types whose groups map to the same subclass
                // leaves the existing detail and its data in place.
                if (Details?.GetType() != lType)
                {
                    // The slot is marked empty before AddChild runs with the new type, and the
                    // Details notification is raised only after the new child has been added.
                    _Details.ChildExist = false;
                    _Details.AddChild(lType, true);
                    base._PropertyChanged("Details");
                }
            }
            // Mud weight changes are forwarded to the detail child so its own _PropertyChanged can
            // react.
            if (aProperty.PropertyName.Equals("MudWeight") && Details != null)
                Details._PropertyChanged("MudWeight");
            // Matches any property whose name contains rpm, such as rpm600 or rpm3. The cached
            // rheology model reloads its readings and then raises a change with an empty name.
            if (aProperty.PropertyName.Contains("rpm") && rheology != null)
            {
                rheology.CalcReadings.LoadData();
                rheology._PropertyChanged(string.Empty);
            }
            // Dropping the cache makes the next Rheology read call GetModel with the new model
            // name.
            if (aProperty.PropertyName.Equals("RheologyModel") && rheology != null)
            {
                rheology = null;
                base._PropertyChanged("Rheology");
            }
        }

        /// <summary>
        /// Returns at most one result: the message from Calculator.Rheology.Check, or an empty list
        /// when that message is null or empty.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var lResult = new List<ValidationResult>();
            string lError = Calculator.Rheology.Check(this);
            if (!string.IsNullOrEmpty(lError))
                lResult.Add(new ValidationResult(lError));
            return lResult;
        }

        [Browsable(false)]
        public EFSingleChild<FluidProperties, FluidDetail> _Details { get; private set; }
        static Expression<Func<FluidProperties, ICollection<FluidDetail>>> detailProperty = t => t._Details;
        [NotMapped]
        public FluidDetail Details
        {
            get
            {
                return _Details.Child;
            }
        }

        /// <summary>
        /// Names of the entries in Calculator.Methods, in their order, rebuilt as a new array on
        /// each read.
        /// </summary>
        public static string[] AvailableMethods
        {
            get
            {
                return Calculator.Methods.Select(t => t.Name).ToArray();
            }
        }

        /// <summary>
        /// The explicit IRPMData members go through the public rpm properties, so writes through
        /// the interface take the same SetValue path as direct edits.
        /// </summary>
        double IRPMData.R600 { get { return rpm600; } set { rpm600 = value; } }
        double IRPMData.R300 { get { return rpm300; } set { rpm300 = value; } }
        double IRPMData.R200 { get { return rpm200; } set { rpm200 = value; } }
        double IRPMData.R100 { get { return rpm100; } set { rpm100 = value; } }
        double IRPMData.R6 { get { return rpm6; } set { rpm6 = value; } }

        double IRPMData.R3 { get { return rpm3; } set { rpm3 = value; } }

        /// <summary>
        /// Lazily created cache behind Rheology. _PropertyChanged clears it when the model name
        /// changes and otherwise refreshes it in place.
        /// </summary>
        CustomRheologyModel rheology;
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Rheology")]
        public CustomRheologyModel Rheology
        {
            get
            {
                if (rheology == null)
                    rheology = CustomRheologyModel.GetModel(RheologyModel, this);
                return rheology;
            }
        }

        /// <summary>
        /// Falls back to a resource text when no fluid type is set, so the fluid can still be shown
        /// before a type is chosen.
        /// </summary>
        public override string ToString()
        {
            if (FluidType == null)
                return Properties.Resources.FluidOfUnknownType;
            return FluidType.FullName;
        }

    }
}
