/*
 * Defines several model entities that share one pattern. An underscore property is the stored
 * column, and a NotMapped wrapper reads it through GetMeasured and writes it through SetMeasured
 * or SetValue, with a unit domain id for measured quantities. PVTReadings holds Fann readings at
 * one temperature and pressure under a FluidPVTTest, and ResultsOfMeasurement notifies that test
 * when readings are added or removed. HoleSize, KindOfCasing and FluidGroup are small lookup
 * entities. Fluid links to a FluidGroup, owns lists of expansion factors and PVT tests that are
 * loaded on access, and adds its group to import matching.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using PropertyDisplayName = System.ComponentModel.DisplayNameAttribute;
using EFCore;
#endregion

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "FannReadings")]
    public class PVTReadings : CustomEFObject, IComparable<PVTReadings>
    {
        /// <summary>
        /// Defaults are written straight to the raw fields, not through the converting setters, so
        /// they are in stored units.
        /// </summary>
        public PVTReadings()
		{
            // The readings object is created once here, and the private Readings setter copies
            // into it, so the field is never null and keeps its reference.
            readings = InitializeComplex<FannReadings>(new FannReadings());
			_Pressure = 101.325;
			_Temperature = 46.11;
            _Owner = new EFOwnership<FluidPVTTest, PVTReadings>(this, ownerProperty,
                t => t.PVTData);
		}

        [NotMapped]
        public EFOwnership<FluidPVTTest, PVTReadings> _Owner { get; private set; }

        /// <summary>
        /// OwnerId, _Temperature and _Pressure form the unique index IX_HTHPReadings_UI in that
        /// order. One test cannot hold two readings with the same stored temperature and pressure.
        /// </summary>
        [Index ( "IX_HTHPReadings_UI", 1, IsUnique=true ) ]
        public long? OwnerId 
        { 
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        public FluidPVTTest Owner 
        { 
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; } 
        }

        [Index ( "IX_HTHPReadings_UI", 2, IsUnique=true ) ]
        public double _Temperature { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Temperature")]
        public double Temperature
        {
            get
            {
                // Passes the current raw value and the Temperature domain; the wrapper returns
                // whatever GetMeasured yields for it.
                return GetMeasured(_Temperature, SimulatorContext.DomainIds.Temperature);
            }
            set
            {
                // SetMeasured gets the current converted value, the new value, a writer for
                // _Temperature and the domain for converting back.
                SetMeasured(Temperature, value, v => _Temperature = v, SimulatorContext.DomainIds.Temperature);
            }
        }

        [Index("IX_HTHPReadings_UI", 3, IsUnique = true)]
        public double _Pressure { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Pressure")]
        public double Pressure
        {
            get
            {
                return GetMeasured(_Pressure, SimulatorContext.DomainIds.Pressure);
            }
            set
            {
                SetMeasured(Pressure, value, v => _Pressure = v, SimulatorContext.DomainIds.Pressure);
            }
        }

        private FannReadings readings;
        [DisplayNameRes(typeof(Properties.Resources), "FannReadings")]
        public FannReadings Readings
        {
            get
            {
                return readings;
            }
            // Copies the incoming contents with ReadFrom instead of replacing the field, so the
            // reference built in the constructor is kept.
            private set
            {
                readings.ReadFrom(value);
            }
        }

        /// <summary>
        /// Declared below the constructor that uses it, but static initializers run before any
        /// instance constructor, so it is set in time.
        /// </summary>
        private static Expression<Func<PVTReadings, FluidPVTTest>> ownerProperty = t => t.Owner;
        /// <summary>
        /// Orders by stored temperature, then stored pressure, so the chosen display units cannot
        /// change the order. For example, (50, 200) against (50, 100): the temperatures tie, so c
        /// is 0 and the pressure comparison returns a positive value. other must be non-null, or
        /// reading its field throws NullReferenceException.
        /// </summary>
        public int CompareTo(PVTReadings other)
        {
            int c = _Temperature.CompareTo(other._Temperature);
            if (c != 0)
                return c;
            return _Pressure.CompareTo(other._Pressure);
        }

        public override string ToString()
        {
            // Formats the converted temperature and pressure, each followed by a unit symbol
            // looked up with a fixed domain id.
            return string.Format(Properties.Resources.FannReadingAt_F4,
            Temperature, Domain.GetCurrentOUMSymbol(null, 10000),
            Pressure, Domain.GetCurrentOUMSymbol(null, 9000));
        }

        /// <summary>
        /// Errors from the Fann readings take priority; the base error is used only when the
        /// readings report a null or empty string.
        /// </summary>
        public override string Error
        {
            get
            {
                string s;
                s = Readings.Error;
                if (String.IsNullOrEmpty(s))
                    s = base.Error;
                return s;
            }
        }
    }

    /// <summary>
    /// List of PVT readings owned by a FluidPVTTest that tells the owner when its PVTData
    /// membership changes.
    /// </summary>
    public class ResultsOfMeasurement : EFList<FluidPVTTest, PVTReadings>
    {
        public ResultsOfMeasurement(FluidPVTTest aOwner, Expression<Func<FluidPVTTest, ICollection<PVTReadings>>> aChildProperty, Action<PVTReadings, FluidPVTTest> aSetter)
            :base(aOwner, aChildProperty, aSetter)
        {
        }

        /// <summary>
        /// The base handling runs first. Only ItemAdded and ItemDeleted raise PVTData on the owner;
        /// other change types, such as ItemChanged, do not.
        /// </summary>
        public override void OnListChanged(ListChangedType aChangedType, int aIndex)
        {
            base.OnListChanged(aChangedType, aIndex);
            if (aChangedType == ListChangedType.ItemDeleted || aChangedType == ListChangedType.ItemAdded)
                Owner._PropertyChanged("PVTData");
        }
    }

    /// <summary>
    /// Lookup of hole diameters, made unique by the index on the stored _Diameter.
    /// </summary>
    public class HoleSize : CustomEFObject
	{
        [System.ComponentModel.Browsable(false)]
        [Index("IX_HoleSize_Diameter", 1, IsUnique = true)]
        public double _Diameter { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Diameter")] 
        public double Diameter { get { return GetMeasured(() => _Diameter, SimulatorContext.DomainIds.HoleSize); } 
            set { SetMeasured(Diameter, value, v => _Diameter = v, SimulatorContext.DomainIds.HoleSize); } }		
	
        public override string ToString()
        {
            // Uses the converted diameter, so the text follows the current unit rather than the
            // stored value.
            return Diameter.ToString();
        }
    }

    /// <summary>
    /// Named kind of casing with a unique name of at most 450 characters, a description and a
    /// _SystemId that has no wrapper.
    /// </summary>
    [DisplayNameRes(typeof(Properties.Resources), "KindOfCasing")]
    public class KindOfCasing : CustomEFObject, ISystem
    {
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DataAnnotations.MaxLength(450)]
        [Index("IX_Domain_Name", IsUnique = true)]
        public string _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")] 
        public string Name { 
            get { return _Name; }
            set{SetValue(Name, value, v => _Name = v); }
        }

        [System.ComponentModel.Browsable(false)]
        public long _SystemId { get; set; }
        [System.ComponentModel.Browsable(false)]
        public string _Description { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Description")] 
        public string Description { 
            get { return _Description; }
            set{SetValue( Description, value, v => _Description = v ); }
        }	        
    }

    public class FluidGroup : CustomEFObject, ISystem
	{
        /// <summary>
        /// Named group identifiers from 1000 to 7000 in steps of 1000.
        /// </summary>
        public const long WaterBaseFluids = 1000;
        public const long OilBaseFluids = 2000;
        public const long WaterBases = 3000;
        public const long OilBases = 4000;
        public const long Spacers = 5000;
        public const long Cements = 6000;
        public const long Brines = 7000;

        /// <summary>
        /// The name has at most 450 characters and is unique through IX_FluidGroup_Name.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DataAnnotations.MaxLength(450)]
        [Index("IX_FluidGroup_Name", IsUnique = true)]
        public string _Name { get; set; }
        [NotMapped]
        public string Name
        {
            get { return _Name; }
            set { SetValue(Name, value, v => _Name = v); }
        }

        [System.ComponentModel.Browsable(false)]
        public long _SystemId { get; set; }	
	}

    [DisplayNameRes(typeof(Properties.Resources), "Fluid")]
    public class Fluid : CustomEFObject, ISystem
    {
        /// <summary>
        /// The static expressions are shared by all instances and passed to the link and list
        /// helpers built in the constructor.
        /// </summary>
        private static Expression<Func<Fluid, ICollection<FluidExpansionFactors>>> efsProperty = t => t._ExpansionFactors;
        private static Expression<Func<Fluid, ICollection<FluidPVTTest>>> pvtsProperty = t => t._PVTTests;
        private static Expression<Func<Fluid, FluidGroup>> fluidGroupProperty = t => t._FluidGroup;
        /// <summary>
        /// The link and both lists are created before any mapped property can be set, because
        /// _FluidGroupId, _FluidGroup and the list wrappers forward to them. Each list gets a
        /// setter that assigns the child's Owner to this fluid.
        /// </summary>
        public Fluid()
        {
            FluidGroupLink = new EFLink<Fluid, FluidGroup>(this, fluidGroupProperty);
            _ExpansionFactors = new EFList<Fluid, FluidExpansionFactors>(this, efsProperty, (t, v) => t.Owner = v);
            _PVTTests = new EFList<Fluid, FluidPVTTest>(this, pvtsProperty, (t, v) => t.Owner = v);
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DataAnnotations.MaxLength(450)]
        [Index("IX_Fluid_Name", IsUnique = true)]
        public string _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")] 
        public string Name { 
            get { return _Name; }
            set{SetValue(Name, value, v => _Name = v); }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FullName")]
        public string FullName
        {
            get
            {
                // Produces "Name (GroupName)", falling back to the UnknownGroup resource when no
                // group is linked. For example, name "Mud A" in group "Brines" gives "Mud A
                // (Brines)".
                return string.Format("{0} ({1})", Name, FluidGroup == null ? Properties.Resources.UnknownGroup : FluidGroup.Name);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string _Comment { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Comment")] 
        public string Comment { 
            get { return _Comment; }
            set{SetValue( Comment, value, v => _Comment = v ); }
        }		
		
        [System.ComponentModel.Browsable(false)]
        public double _SpecificGravity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SpecificGravity")]
        public double SpecificGravity
        {
            get { return _SpecificGravity; }
            // Stored and returned without unit conversion, unlike the thermal properties below,
            // which go through a domain.
            set { SetValue(SpecificGravity, value, v => _SpecificGravity = v); }
        }



        [System.ComponentModel.Browsable(false)]
        public double _ThermalConductivity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ThermalConductivity")]
        public double ThermalConductivity
        {
            get { return GetMeasured(() => _ThermalConductivity, SimulatorContext.DomainIds.ThermalConductivity); }
            set { SetMeasured(ThermalConductivity, value, v => _ThermalConductivity = v, SimulatorContext.DomainIds.ThermalConductivity); }
        }

        [System.ComponentModel.Browsable(false)]
        public double _SpecificHeatCapacity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SpecificHeatCapacity")]
        public double SpecificHeatCapacity
        {
            get { return GetMeasured(() => _SpecificHeatCapacity, SimulatorContext.DomainIds.SpecificHeatCapacity); }
            set { SetMeasured(SpecificHeatCapacity, value, v => _SpecificHeatCapacity = v, SimulatorContext.DomainIds.SpecificHeatCapacity); }
        }

        [NotMapped]
        [System.ComponentModel.Browsable(false)]
        public EFLink<Fluid, FluidGroup> FluidGroupLink { get; set; }

        /// <summary>
        /// Mapped to the FluidGroupId column; the value lives in FluidGroupLink, not in a field of
        /// its own.
        /// </summary>
        [Column("FluidGroupId")]
		[System.ComponentModel.Browsable(false)]
        public long? _FluidGroupId 
        {
            get { return FluidGroupLink.Id; }
            set { FluidGroupLink.Id = value; }
        }
 		[System.ComponentModel.Browsable(false)]
        public FluidGroup _FluidGroup 
        {
            get { return FluidGroupLink.Entity; }
            set { FluidGroupLink.Entity = value; }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FluidGroup")]
        public FluidGroup FluidGroup
        {
            get { return _FluidGroup; }
            set
            {
                _FluidGroup = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
		[ImportReplace]
        public EFList<Fluid, FluidExpansionFactors> _ExpansionFactors { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "ExpansionFactors")] 
        public EFList<Fluid, FluidExpansionFactors> ExpansionFactors 
        { 
            // Calls LoadData on every read before returning the list. IsCompress and
            // ConstantEFactors use this wrapper, so they always see loaded data.
            get 
            {
                _ExpansionFactors.LoadData();
                return _ExpansionFactors;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public EFList<Fluid, FluidPVTTest> _PVTTests { get; private set; }

        [DisplayNameRes(typeof(Properties.Resources), "RheologyHTHPTests")] 
        [NotMapped]
        public EFList<Fluid, FluidPVTTest> PVTTests 
        { 
            get 
            {
                _PVTTests.LoadData();
                return _PVTTests;
            }
        }

        /// <summary>
        /// Matches only after the base check passes. The applicant's group must then be the same
        /// object that the import context matched to this fluid's group. The applicant is cast with
        /// as, so a non-Fluid applicant makes the member access throw.
        /// </summary>
        public override bool AllowToMatch(CustomEFObject aApplicant, ImportContext aImportContext)
        {
            if (!base.AllowToMatch(aApplicant, aImportContext))
                return false;
            var fluidGroup = aImportContext.GetMatched(FluidGroup) as FluidGroup;
            return (aApplicant as Fluid).FluidGroup == fluidGroup;
        }

        [NotMapped]
		[System.ComponentModel.Browsable(false)]
        public bool IsCompress
        {
            get 
            {
                // A fluid counts as compressible exactly when it has at least one expansion
                // factor.
                return ExpansionFactors.Count > 0;
            }
            set 
            {
                // Returns early when the value is unchanged, so setting true never adds a second
                // factor. Setting false deletes every factor. ConstantEFactors is raised after
                // either change.
                if (value == IsCompress)
                    return;
                if (value)
                    ExpansionFactors.Add(true);
                else
                    ExpansionFactors.DeleteAll();

                _PropertyChanged("ConstantEFactors");
            }
        }

        [NotMapped]
		[System.ComponentModel.Browsable(false)]
        public FluidExpansionFactors ConstantEFactors
        {
            get 
            {                
                // The first expansion factor, or null when the fluid is not compressible.
                return ExpansionFactors.FirstOrDefault();
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public long _SystemId { get; set; }	
    }
}
