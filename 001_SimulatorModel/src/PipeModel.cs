/*
 * Models drilling tools as Pipe entities that reference a PipeType, a manufacturer Company and a
 * SteelGrade through EFLink objects and own a list of DTDataSection specifications. Each link
 * keeps the foreign key and the entity in one place; mapped underscore properties forward to it,
 * while public properties change it through SetValue. Pipes are checked for OD above ID, matched
 * on import by type and rounded diameters, and list their data sections as synthetic properties.
 * CasingPipe narrows a casing string's choices to casing narrower than the hole, and
 * PhysicalProperties is a complex type embedded in PipeType as its defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Globalization;

using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;


namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "DrillingTools")]
    public class Pipe : CustomEFObject, IValidatableObject
    {
        /// <summary>
        /// Identifies the navigation property that PipeTypeLink manages; the other two links and
        /// the specification list get similar expressions.
        /// </summary>
        private static Expression<Func<Pipe, PipeType>> pipeTypeProperty = t => t._PipeType;
        [Browsable(false), NotMapped]
        public EFLink<Pipe, PipeType> PipeTypeLink { get; private set; }

        [Browsable(false), Column("PipeTypeId")]
        public long? _PipeTypeId
        {
            get { return PipeTypeLink.Id; }
            set { PipeTypeLink.Id = value; }
        }

        /// <summary>
        /// EF writes the loaded entity through this setter, which hands it to OnContextLoad instead
        /// of setting Entity, so loading bypasses the SetValue path that the public PipeType setter
        /// takes.
        /// </summary>
        [Browsable(false), Column("PipeType")]
        public PipeType _PipeType
        {
            get { return PipeTypeLink.Entity; }
            set { PipeTypeLink.OnContextLoad(value); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "PipeType"), NotMapped]
        public PipeType PipeType
        {
            get { return _PipeType; }
            set { SetValue(_PipeType, value, v => PipeTypeLink.Entity = value); }
        }

        /// <summary>
        /// All three links and the list must be created here, before EF assigns ids or entities,
        /// since the mapped properties dereference them. The list's setter makes this pipe the
        /// Owner of each added section.
        /// </summary>
        public Pipe() : base()
        {
            PipeTypeLink = new EFLink<Pipe, PipeType>(this, pipeTypeProperty);
            ManufacturerLink = new EFLink<Pipe, Company>(this, manufacturerProperty);
            SteelGradeLink = new EFLink<Pipe, SteelGrade>(this, steelGradeProperty);
            _Specification = new EFList<Pipe, DTDataSection>(this, specificationProperty, (t, v) => t.Owner = v);
        }

        /// <summary>
        /// During import, a candidate matches only if the base check passes, its PipeType equals
        /// this pipe's type as mapped by the import context, and the stored OD and ID agree to two
        /// decimals. For example, 127.004 and 126.996 both round to 127.00 and match, while 127.004
        /// and 127.006 give 127.00 and 127.01 and do not.
        /// </summary>
        public override bool AllowToMatch(CustomEFObject aApplicant, ImportContext aImportContext)
        {
            if (!base.AllowToMatch(aApplicant, aImportContext))
                return false;

            PipeType aPipeType = aImportContext.GetMatched(this.PipeType) as PipeType;

            return ((aApplicant as Pipe).PipeType == aPipeType &&
                Math.Round((aApplicant as Pipe)._OD, 2) == Math.Round(_OD, 2) &&
                Math.Round((aApplicant as Pipe)._ID, 2) == Math.Round(_ID, 2));
        }

        public override string ToString()
        {
            // Produces a leading space, then the type name (or ??? when no type is set), then OD x
            // ID as returned by GetMeasured.
            return string.Format(" {0} - {1} x {2}", (_PipeType != null) ? _PipeType.Name : "???", OD, ID);
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> retVal = new List<ValidationResult>();

            // Compares the stored fields, so an OD equal to the ID, such as 100 and 100, is also
            // rejected. A valid pipe yields an empty list.
            if (_OD <= _ID)
                retVal.Add(new ValidationResult(Properties.Resources.ODGreaterThanID));

            return retVal;
        }

        [Browsable(false), MaxLength(450)]
        public string _Description { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Description")]
        public string Description
        {
            get { return _Description; }
            set { SetValue(Description, value, v => _Description = v); }
        }

        [Browsable(false)]
        public double _OD { get; set; }
        /// <summary>
        /// OD and ID pass the same code, 2000, to GetMeasured and SetMeasured, so both diameters
        /// are handled alike, while Validate and AllowToMatch read the stored _OD and _ID directly.
        /// </summary>
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "OD"), GreaterThan(0.0)]
        public double OD
        {
            get { return GetMeasured(() => _OD, 2000); }
            set { SetMeasured(OD, value, v => _OD = v, 2000); }
        }

        [Browsable(false)]
        public double _ID { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "ID"), GreaterThan(0.0)]
        public double ID
        {
            get { return GetMeasured(() => _ID, 2000); }
            set { SetMeasured(ID, value, v => _ID = v, 2000); }
        }


        private static Expression<Func<Pipe, Company>> manufacturerProperty = t => t._Manufacturer;

        [Browsable(false), NotMapped]
        public EFLink<Pipe, Company> ManufacturerLink { get; set; }

        [Browsable(false)]
        public long? _ManufacturerId
        {
            get { return ManufacturerLink.Id; }
            set { ManufacturerLink.Id = value; }
        }

        [Browsable(false)]
        public Company _Manufacturer
        {
            get { return ManufacturerLink.Entity; }
            set { ManufacturerLink.OnContextLoad(value); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "Manufacturer"), NotMapped]
        public Company Manufacturer
        {
            get { return _Manufacturer; }
            set { SetValue(_Manufacturer, value, v => ManufacturerLink.Entity = v); }
        }


        private static Expression<Func<Pipe, ICollection<DTDataSection>>> specificationProperty = t => t._Specification;

        /// <summary>
        /// Marked ImportReplace and exposed read-only. Reading it directly skips LoadData, so code
        /// that needs the stored sections should go through Specification.
        /// </summary>
        [Browsable(false), ImportReplace]
        public EFList<Pipe, DTDataSection> _Specification { get; private set; }

        [DisplayNameRes(typeof(Properties.Resources), "Specification"), NotMapped]
        public EFList<Pipe, DTDataSection> Specification
        {
            get
            {
                // Loads the sections before returning the list, so each read of Specification goes
                // through LoadData first.
                _Specification.LoadData();
                return _Specification;
            }
        }

        [Browsable(false)]
        public double _Length { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Length")]
        public double Length
        {
            // Length uses its own code, 1000, unlike the diameters.
            get { return GetMeasured(() => _Length, 1000); }
            set { SetMeasured(Length, value, v => _Length = v, 1000); }
        }

        private static Expression<Func<Pipe, SteelGrade>> steelGradeProperty = t => t._SteelGrade;

        [Browsable(false), NotMapped]
        public EFLink<Pipe, SteelGrade> SteelGradeLink { get; set; }

        [Browsable(false)]
        public long? _SteelGradeId
        {
            get { return SteelGradeLink.Id; }
            set { SteelGradeLink.Id = value; }
        }

        [Browsable(false)]
        public SteelGrade _SteelGrade
        {
            get { return SteelGradeLink.Entity; }
            set { SteelGradeLink.OnContextLoad(value); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "SteelGrade"), NotMapped]
        public SteelGrade SteelGrade
        {
            get { return _SteelGrade; }
            set { SetValue(_SteelGrade, value, v => SteelGradeLink.Entity = v); }
        }

        /// <summary>
        /// Presents one data-section type as if it were a property of Pipe. Its name and type come
        /// from the section type, attribute lookups by type are answered from that type's
        /// attributes, and it reports itself as writable.
        /// </summary>
        internal class DSProperty : PropertyInfo
        {
            private Type dsType;

            internal DSProperty(Type aDSType)
            {
                dsType = aDSType;
            }

            public override PropertyAttributes Attributes
            {
                get { throw new NotImplementedException(); }
            }

            public override bool CanRead
            {
                get { throw new NotImplementedException(); }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override Type DeclaringType
            {
                get { return typeof(Pipe); }
            }

            public override string Name
            {
                get { return dsType.Name; }

            }

            public override Type PropertyType
            {
                get { return dsType; }
            }

            public override Type ReflectedType
            {
                get { throw new NotImplementedException(); }
            }

            public override MethodInfo[] GetAccessors(bool nonPublic)
            {
                throw new NotImplementedException();
            }

            public override object[] GetCustomAttributes(bool inherit)
            {
                throw new NotImplementedException();
            }

            public override object[] GetCustomAttributes(Type attributeType, bool inherit)
            {
                return dsType.GetCustomAttributes(attributeType, inherit);
            }

            public override MethodInfo GetGetMethod(bool nonPublic)
            {
                throw new NotImplementedException();
            }

            public override ParameterInfo[] GetIndexParameters()
            {
                throw new NotImplementedException();
            }

            public override MethodInfo GetSetMethod(bool nonPublic)
            {
                throw new NotImplementedException();
            }

            public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
            {
                // Returns the first section in Specification whose runtime type is exactly dsType,
                // so a subclass does not match, or null when the pipe has no section of that type.
                // The Specification getter loads the list first.
                return (obj as Pipe).Specification.FirstOrDefault(t => t.GetType().Equals(dsType));
            }

            public override bool IsDefined(Type attributeType, bool inherit)
            {
                throw new NotImplementedException();
            }

            public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Replaces the reported properties with one DSProperty per section type from
        /// DTDataSection.GetDataSections(this, false), so Pipe's own declared properties are not
        /// part of the result. No section types give an empty array.
        /// </summary>
        public override PropertyInfo[] GetProperties()
        {
            IEnumerable<Type> aDSTypes = DTDataSection.GetDataSections(this, false);
            List<PropertyInfo> aResult = new List<PropertyInfo>();

            foreach (Type type in aDSTypes)
                aResult.Add(new DSProperty(type));

            return aResult.ToArray();
        }
    }

    /// <summary>
    /// A pipe link for casing strings whose selectable pipes depend on the owner's hole diameter.
    /// </summary>
    public class CasingPipe<Entity1> : EFLink<Entity1, Pipe> where Entity1 : CasingString
    {
        public CasingPipe(Entity1 Owner, Expression<Func<Entity1, Pipe>> aPipeProperty)
            : base(Owner, aPipeProperty)
        { }

        public override List<Pipe> AvailableEntities
        {
            get
            {
                // Recomputed on each read from the owner's current context and hole diameter, so a
                // changed diameter changes the list.
                return GetSuitablePipes(Owner.Context, Owner._HoleDiameter);
            }
        }

        public static List<Pipe> GetSuitablePipes(CoreContext aContext, double _HoleDiameter)
        {
            // Keeps pipes whose type has _SystemId equal to CasingId and whose stored OD is
            // strictly below the hole diameter: with a hole of 215.9, an OD of 177.8 qualifies and
            // an OD of 215.9 does not. The query runs at ToList.
            return aContext.Set<Pipe>().Where(t => t._PipeType._SystemId == PipeType.CasingId && t._OD < _HoleDiameter).ToList();
        }
    }

    /// <summary>
    /// A kind of drilling tool, identified by a fixed system id from the constants below and
    /// carrying default physical properties.
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "TypesOfDrillingTools")]
    public class PipeType : CustomEFObject, ISystem
    {
        /// <summary>
        /// Values for _SystemId. CasingPipe filters on CasingId, and the unique index keeps each id
        /// on at most one type.
        /// </summary>
        public const int CasingId = 1000;
        public const int DrillCollarId = 2000;
        public const int DrillPipeId = 3000;
        public const int HWDPId = 4000;
        public const int MudMotorId = 5000;
        public const int MWDId = 6000;
        public const int RiserId = 7000;
        public const int TubingId = 8000;
        public const int BitId = 9000;
        public const int CrossoverId = 10000;
        public const int JarId = 11000;
        public const int FloatSubId = 12000;
        public const int CatcherSubId = 13000;
        public const int ValveSubId = 14000;
        public const int NMDCId = 15000;
        public const int StabilizerId = 16000;
        public const int FilterSubId = 17000;
        public const int DirectionalToolId = 18000;
        public const int CirculationSubId = 19000;
        public const int MiscellaneousId = 100000;

        PhysicalProperties defaultProps;

        public PipeType() : base()
        {
            // Created once per instance through InitializeComplex; the DefaultProps setter copies
            // into it rather than replacing it.
            defaultProps = InitializeComplex(new PhysicalProperties());
        }

        [Browsable(false), Index("IX_DT_SystemId", 1, IsUnique = true)]
        public long _SystemId { get; set; }

        [Browsable(false), MaxLength(450), Index("IX_Project_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set { SetValue(_Name, value, v => _Name = v); }
        }

        [DisplayNameRes(typeof(Properties.Resources), "DefaultPhisicalProperties")]
        public PhysicalProperties DefaultProps
        {
            get { return defaultProps; }
            private set
            {
                // Copies values from the incoming object with ReadFrom, so the instance created in
                // the constructor stays the one held and existing references to it stay current.
                defaultProps.ReadFrom(value);
            }
        }

        [Browsable(false)]
        public bool _ClosesColumn { get; set; }
    }

    [DisplayNameRes(typeof(Properties.Resources), "ConnectionType")]
    public class ConnectionType : CustomEFObject
    {
        [Browsable(false), MaxLength(450), Index("IX_Project_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set { SetValue(_Name, value, v => _Name = v); }
        }
    }

    /// <summary>
    /// Mapped as an EF complex type, so its fields are stored as columns of the owning entity, here
    /// PipeType's DefaultProps, instead of in a table of their own.
    /// </summary>
    [ComplexType, DisplayNameRes(typeof(Properties.Resources), "PhysicalProperties")]
    public class PhysicalProperties : CustomEFObject
    {
        [Browsable(false)]
        public double _Density { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Density"), GreaterThan(0.0)]
        public double Density
        {
            // All three values carry GreaterThan(0.0). Density uses code 12000, and the thermal
            // pair use the same codes as Rock.
            get { return GetMeasured(_Density, 12000); }
            set { SetMeasured(Density, value, v => _Density = v, 12000); }
        }

        [Browsable(false)]
        public double _ThermalConductivity { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "ThermalConductivity"), GreaterThan(0.0)]
        public double ThermalConductivity
        {
            get { return GetMeasured(() => _ThermalConductivity, 21000); }
            set { SetMeasured(ThermalConductivity, value, v => _ThermalConductivity = v, 21000); }
        }

        [Browsable(false)]
        public double _SpecificHeatCapacity { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "SpecificHeatCapacity"), GreaterThan(0.0)]
        public double SpecificHeatCapacity
        {
            get { return GetMeasured(() => _SpecificHeatCapacity, 20000); }
            set { SetMeasured(SpecificHeatCapacity, value, v => _SpecificHeatCapacity = v, 20000); }
        }

    }
}
