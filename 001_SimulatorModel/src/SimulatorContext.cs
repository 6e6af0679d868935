/*
 * Defines the Entity Framework 6 context for the simulator's data model on top of CoreContext. A
 * constructor picks the connection, and EF then calls OnModelCreating, which lets the base class
 * do its setup first and then adds this model's entity configuration classes and complex-type
 * mappings. Reference data is exposed in pairs. A hidden DbSet property is discovered and filled
 * by EF, and a public EFSet property hands GetEntities a backing field by reference together with
 * that DbSet. DomainIds and Ok are static, so their values are shared by all context instances.
 */
using EFCore;
using System.Data.Entity;


namespace SimulatorModel
{
	public class SimulatorContext : CoreContext
	{
		/// <summary>
		/// This is a mutable static field rather than a constant. Any code can reassign it, and
		/// every context and caller in the process then sees the new value.
		/// </summary>
		public static long Ok = 1000;

		/// <summary>
		/// Numeric ids for physical-quantity domains, one per kind of measurement. They start at
		/// 1000 and step by 1000 up to 34000, with no gaps or repeats. Because each is const, its
		/// value is copied into calling assemblies at compile time, so renumbering one means
		/// rebuilding everything that uses it. A new id needs an unused value, such as 35000, to
		/// stay distinct.
		/// </summary>
		public static class DomainIds
		{
			public const long DepthAndLength = 1000;
			public const long PipeSize = 2000;
			public const long PumpStrokeLength = 3000;
			public const long LinerSizeAndRodDiameter = 4000;
			public const long Volume = 5000;
			public const long PipeWeight = 6000;
			public const long HoleSize = 7000;
			public const long StrokeDisplacement = 8000;//Volume x comprimento
			public const long Pressure = 9000;
			public const long Temperature = 10000;
			public const long TempGradient = 11000;
			public const long Density = 12000;
			public const long AzimuthInclination = 13000;
			public const long JetSize = 14000;
			public const long FlowArea = 15000;
			public const long ROP = 16000;
			public const long FlowRate = 17000;
			public const long WeightAndForce = 18000;
			public const long Velocity = 19000;
			public const long SpecificHeatCapacity = 20000;
			public const long ThermalConductivity = 21000;
			public const long PlasticViscosity = 22000;
			public const long YieldPoint = 23000;
			public const long SolidsConcentration = 24000;
			public const long PercentageRatio = 25000;
			public const long MassFraction = 26000;
			public const long PressureGradient = 27000;
			public const long HydraulicPower = 28000;
			public const long JetsVelocity = 29000;
			public const long HydraulicPowerPerArea = 30000;
			public const long WashoutFactor = 31000;
			public const long ConsistencyIndex = 32000;
			public const long Mass = 33000;
			public const long VolumeChange = 34000;
		}


		#region Constructors
		/// <summary>
		/// The parameterless constructor reads the connection from the application settings entry
		/// CSLocal and passes it to CoreContext. Every context created this way therefore targets
		/// the same configured database.
		/// </summary>
		public SimulatorContext() : base(Properties.Settings.Default.CSLocal)
		{
		}

		/// <summary>
		/// Hands the caller's connection name or string straight to CoreContext, for targeting a
		/// database other than the one in the CSLocal setting.
		/// </summary>
		public SimulatorContext(string nameOrConnectionString) : base(nameOrConnectionString)
		{
		}

		/// <summary>
		/// EF6 calls this while building the model and caches the result per context type, so edits
		/// here take effect only when the model is built again, not for each new instance. The body
		/// is a flat registration list. Each Add hands EF a configuration class from
		/// EntitiesConfiguration, and each ComplexType call maps a class that gets no table of its
		/// own.
		/// </summary>
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// Runs CoreContext's model setup first, so the configurations registered below are
			// added after, and on top of, whatever the base defines.
			base.OnModelCreating(modelBuilder);

			modelBuilder.Configurations.Add(new EntitiesConfiguration.Project());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.Pipe());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.Rig());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TemperatureGradient());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProjectPorePressureGradient());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProjectFracturePressureGradient());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.Stratum());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DrillingInterval());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DSSection());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.BitJet());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.CasingString());

			// Mapping Cuttings as a complex type stores its values in columns of the owning
			// entity's table. Id is ignored because a complex type has no key, and otherwise that
			// property would become one more column. The same pattern repeats for every
			// ComplexType call below.
			modelBuilder.ComplexType<Cuttings>().Ignore(t => t.Id);


			#region Inherit Tables

			// Read with the note on AnnularSection, the trailing numbers in this region give each
			// configuration's depth under a base: 0 for a base and higher for types below it,
			// counted relative to a named parent where one is given.
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DrillingProcess());//0

			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProjectDrillingProcess());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.SpeedMode());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.Fluid());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FluidProperties());//2
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FluidDetail());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.MudDetails());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProjectInitialMud());

			modelBuilder.ComplexType<FannReadings>()
			.Ignore(t => t.Id);
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FluidPVTTest());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.PVTReadings());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.SimulationProcess());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TimeRecord());

			// These complex types have no DbSet or configuration class of their own. They exist in
			// the database only as columns of the entities that contain them, so a type embedded
			// in two entities is stored in both tables.
			modelBuilder.ComplexType<SectionData>()
			.Ignore(t => t.Id);
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DepthData());

			modelBuilder.ComplexType<DensitiesData>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<DrillingParameters>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<HydraulicsSummary>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<HoleCleaningSummary>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<ComplexHydraulicsData>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<IterationRange>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<ValueRange>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<PhysicalProperties>()
			.Ignore(t => t.Id);

			modelBuilder.Configurations.Add(new EntitiesConfiguration.WCDetail());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.MudPortion());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.WellConstruction());//2

			modelBuilder.Configurations.Add(new EntitiesConfiguration.SESection());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.HoleSection());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.AnnularSection());//1 of HoleSection
			modelBuilder.Configurations.Add(new EntitiesConfiguration.WCPipeSection());//2
			modelBuilder.Configurations.Add(new EntitiesConfiguration.PumpingMode());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.CustomOptimization());//0

			// CalculationSettings and Restrictions follow the same inline mapping. Under EF's
			// default naming, renaming one of their properties changes the column names in every
			// table that embeds them.
			modelBuilder.ComplexType<CalculationSettings>()
			.Ignore(t => t.Id);

			modelBuilder.ComplexType<Restrictions>()
			.Ignore(t => t.Id);

			#region BitOptimization

			// The bit optimization group uses the same depth markers, with DataAtFlowRate and
			// FlowRateVsROP each starting a chain at 0.
			modelBuilder.Configurations.Add(new EntitiesConfiguration.BOBitJet());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.DataAtFlowRate());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ActiveDataAtFlowRate());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.VariableBitJet());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DOPumpingMode());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FlowRateAtPumpedVolume());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.OptSpeedMode());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.SpeedAtDepth());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FeedingConcentration());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.FlowRateVsROP());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ActiveFlowRateVsROP());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.CustomPressureLossConverter());//1
			modelBuilder.Configurations.Add(new EntitiesConfiguration.FlowRateCheckPoint());//2


			#endregion BitOptimization

			modelBuilder.Configurations.Add(new EntitiesConfiguration.DSDownholeEquipment());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DTDataSection());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ToolJointPinBox());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.TopConnectionDTDS());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TopBottomConnectionDTDS());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.CrossoverConnectionDTDS());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.PDVsFlowRate());
			#region PDHID

			// Wellbore at 0 and SideTrack at 1 form one more base-and-derived pair within the
			// PDHID group.
			modelBuilder.Configurations.Add(new EntitiesConfiguration.Wellbore());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.SideTrack());//1

			modelBuilder.Configurations.Add(new EntitiesConfiguration.WellboreDeviationSurvey());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProjectDrillString());

			//Fluid In Hole
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ECFluidInHole());//0
			modelBuilder.Configurations.Add(new EntitiesConfiguration.SPFluidInHole());//1

					//Displacement Fluids
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DOFluid());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DisplacementFluid());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DispOptOperationDuration());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TOOperationDuration());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.DMTFluid());
			//Mud Detail
			modelBuilder.Configurations.Add(new EntitiesConfiguration.MudDetail());


			modelBuilder.Configurations.Add(new EntitiesConfiguration.IntervalDrillingMap());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.VariableParameter());

			modelBuilder.Configurations.Add(new EntitiesConfiguration.CustomResult());



			#endregion PDHID

			// These configurations sit outside the named subregions but still inside Inherit
			// Tables, and the SetOfValues mapping after them is the last step of model setup.
			modelBuilder.Configurations.Add(new EntitiesConfiguration.DataAtHoleDepth());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TrippingData());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.TrippingSpeed());
			modelBuilder.Configurations.Add(new EntitiesConfiguration.ProfileData());

			modelBuilder.ComplexType<SetOfValues>()
			.Ignore(t => t.Id);

			#endregion Inherit Tables
		}

		#region DBSets

		/// <summary>
		/// EF6 finds the public DbSet properties with setters on the context and assigns them when
		/// the context is created, so these underscore properties are filled automatically.
		/// Browsable(false) keeps them out of property grids and designers that honour
		/// System.ComponentModel attributes, leaving only the EFSet wrappers visible there.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public DbSet<Project> _Projects { get; set; }

		/// <summary>
		/// The display label comes from the Wells resource key, so users see this projects
		/// collection labelled as wells. The getter passes the projects field by reference together
		/// with _Projects, which lets GetEntities store the wrapper it builds in that field.
		/// </summary>
		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "Wells")]
		public EFSet<Project> Projects { get { return GetEntities(ref projects, _Projects); }}

		/// <summary>
		/// Private backing field written through the reference passed by Projects. It starts null
		/// for each new context instance.
		/// </summary>
		EFSet<Project> projects;

		[System.ComponentModel.Browsable(false)]
		public DbSet<WellFunction> _WellFunctions { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "WellFunctions")]
		public EFSet<WellFunction> WellFunctions { get { return GetEntities(ref wellFunctions, _WellFunctions); }}
		EFSet<WellFunction> wellFunctions;

		[System.ComponentModel.Browsable(false)]
		public DbSet<WellType> _WellTypes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "WellTypes")]
		public EFSet<WellType> WellTypes { get { return GetEntities(ref wellTypes, _WellTypes); }}
		EFSet<WellType> wellTypes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<WellProfile> _WellProfiles { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "WellProfiles")]
		public EFSet<WellProfile> WellProfiles { get { return GetEntities(ref wellProfiles, _WellProfiles); }}
		EFSet<WellProfile> wellProfiles;

		/// <summary>
		/// _pipeTypes and _pipes break the capitalised naming used by the other DbSets, so code
		/// that looks them up by name must use the lowercase spelling.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public DbSet<PipeType> _pipeTypes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "PipeTypes")]
		public EFSet<PipeType> PipeTypes { get { return GetEntities(ref pipeTypes, _pipeTypes);}}
		EFSet<PipeType> pipeTypes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<Pipe> _pipes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "Pipes")]
		public EFSet<Pipe> Pipes { get { return GetEntities(ref pipes, _pipes);}}
		EFSet<Pipe> pipes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<RigType> _RigTypes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "RigTypes")]
		public EFSet<RigType> RigTypes {get { return GetEntities(ref  rigTypes, _RigTypes);}}
		EFSet<RigType> rigTypes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<HoleSize> _HoleSizes	{ get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "HoleSizes")]
		public EFSet<HoleSize> HoleSizes { get { return GetEntities(ref holeSizes, _HoleSizes);}}
		EFSet<HoleSize> holeSizes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<BitSize> _BitSizes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "BitSizes")]
		public EFSet<BitSize> BitSizes { get { return GetEntities(ref bitSizes, _BitSizes);}}
		EFSet<BitSize> bitSizes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<Rock> _Rocks { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "Rocks")]
		public EFSet<Rock> Rocks {get { return GetEntities(ref rocks, _Rocks);}}
		EFSet<Rock> rocks;

		[

			System.ComponentModel.Browsable(false)]
		public DbSet<Fluid> _Fluids { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "Fluids")]
		public EFSet<Fluid> Fluids { get { return GetEntities(ref fluids, _Fluids);}}
		EFSet<Fluid> fluids;
		[System.ComponentModel.Browsable(false)]
		public DbSet<FluidGroup> _FluidGroups { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "FluidGroups")]
		public EFSet<FluidGroup> FluidGroups { get { return GetEntities(ref fluidGroups, _FluidGroups);}}
		EFSet<FluidGroup> fluidGroups;

		[System.ComponentModel.Browsable(false)]
		public DbSet<SurfaceEquipment> _SurfaceEquipments { get; set; }

		/// <summary>
		/// The resource key StSurfaceEquipments differs from the property name, and the label shows
		/// whatever text that key holds in Properties.Resources.
		/// </summary>
		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "StSurfaceEquipments")]
		public EFSet<SurfaceEquipment> SurfaceEquipments { get { return GetEntities(ref surfaceEquipments, _SurfaceEquipments); }}
		EFSet<SurfaceEquipment> surfaceEquipments;

		[System.ComponentModel.Browsable(false)]
		public DbSet<RefDownholeEquipment> _DownholeEquipment { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "DownholeEquipment")]
		public EFSet<RefDownholeEquipment> DownholeEquipment { get { return GetEntities(ref downholeEquipment, _DownholeEquipment);}}
		EFSet<RefDownholeEquipment> downholeEquipment;
		[System.ComponentModel.Browsable(false)]
		public DbSet<OilField> _OilFields { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "OilFields")]
		public EFSet<OilField> OilFields { get { return GetEntities(ref oilFields, _OilFields);}}
		EFSet<OilField> oilFields;

		[System.ComponentModel.Browsable(false)]
		public DbSet<Company> _Companies { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "Companies")]
		public EFSet<Company> Companies { get { return GetEntities(ref companies, _Companies);}}
		EFSet<Company> companies;

		[System.ComponentModel.Browsable(false)]
		public DbSet<ConnectionType> _ConnectionTypes { get; set; }

		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "ConnectionTypes")]
		public EFSet<ConnectionType> ConnectionTypes { get { return GetEntities(ref connectionTypes, _ConnectionTypes); }}
		EFSet<ConnectionType> connectionTypes;

		[System.ComponentModel.Browsable(false)]
		public DbSet<SteelGrade> _SteelGrades { get; set; }

		/// <summary>
		/// Uses its own display resource key, so this collection appears under its own label.
		/// </summary>
		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "SteelGrades")]
		public EFSet<SteelGrade> SteelGrades { get { return GetEntities(ref steelGrades, _SteelGrades); }}
		EFSet<SteelGrade> steelGrades;

		[System.ComponentModel.Browsable(false)]
		public DbSet<KindOfCasing> _KindOfCasings { get; set; }

		/// <summary>
		/// KindOfCasings uses the singular KindOfCasing key, so adding a plural resource entry
		/// would not change this label.
		/// </summary>
		[System.ComponentModel.DisplayNameRes(typeof(Properties.Resources), "KindOfCasing")]
		public EFSet<KindOfCasing> KindOfCasings { get { return GetEntities(ref kindOfCasings, _KindOfCasings); }}
		EFSet<KindOfCasing> kindOfCasings;

		#endregion DBSets
		#endregion Constructors
	}
}
