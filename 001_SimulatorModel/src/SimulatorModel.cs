/*
 * Defines the checks run on a drilling-simulation project before a run, and the stored entities
 * for steel grades, rock layers, surface pipework and temperature-gradient intervals. Three
 * controllers derive from error-controller bases, and each pairs a Check test with a message, a
 * code, an Id and a severity. Most entity values are stored raw in an underscore-prefixed property
 * and shown through a wrapper that converts units with GetMeasured/SetMeasured and a unit code.
 * Strata and temperature intervals are owned by a Project and derive their top from the item
 * before them in the owner's list, so list order decides each item's top. New list items get
 * default depths in FillNew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Collections;

using EFCore;
using CalcLibrary;
using CalcLibrary.ComponentConfiguration;
using TimeProcess;

using CalcLibrary.BHA;
using CalcLibrary.rotatingprofile;
using CalcLibrary.BHA.Poset;

namespace SimulatorModel
{
	/// <summary>
	/// Runs data-annotation validation on one entity and turns the failures into one critical
	/// message. Check must run before Description, because Description only reads the list that
	/// Check fills.
	/// </summary>
	public class ValidationController : CustomErrorController
	{
		#region Fields

		private CustomEFObject _object;

		private List<ValidationResult> errors = new();

		#endregion

		#region Initialization

		public ValidationController(CustomEFObject aObject)
		{
			_object = aObject;
		}

		#endregion

		#region CustomErrorController

		public override int Code => 122;

		/// <summary>
		/// A result that names members is shown as "DisplayName: message", using the first member
		/// name; otherwise only its message is shown. Exactly one result uses ErrorIn_F2. Any other
		/// count uses ErrorsIn_F2, with each line prefixed by a newline and " - ". For two errors
		/// the list is "\r\n - A: msg1\r\n - B: msg2".
		/// </summary>
		public override string Description
			=> errors.Select(
				t => !t.MemberNames.Any()
					? t.ErrorMessage
					: $"{_object.GetType().GetDisplayName(t.MemberNames.FirstOrDefault())}: {t.ErrorMessage}"
				).Count() == 1
				? Properties.Resources.ErrorIn_F2.FormatStr(_object.ToString()
					, errors.Select(
						t => !t.MemberNames.Any() ? t.ErrorMessage :
						$"{_object.GetType().GetDisplayName(t.MemberNames.FirstOrDefault())}: {t.ErrorMessage}"
					).FirstOrDefault())
				: Properties.Resources.ErrorsIn_F2.FormatStr(_object.ToString()
					, "\r\n - " + string.Join("\r\n - ",
						 errors.Select(
							t => !t.MemberNames.Any() ? t.ErrorMessage :
							$"{_object.GetType().GetDisplayName(t.MemberNames.FirstOrDefault())}: {t.ErrorMessage}")
					 ));

		public override SEType ErrorType => SEType.Critical;

		public override string Id => "OVC";

		public override bool Check()
		{
			// The final true validates every annotated property, not only Required ones. Failures
			// are appended to errors, and Check passes only when the list is empty.
			errors.Clear();
			Validator.TryValidateObject(_object, new ValidationContext(_object, null, null), errors, true);
			return errors.Count == 0;
		}

		#endregion
	}

	public class InitialDepthController : CustomDPDataController
	{
		#region Initialization

		public InitialDepthController(SimulationProcess aSimulationProcess) : base(aSimulationProcess) { }

		#endregion

		#region CustomErrorController

		public override int Code => 125;

		/// <summary>
		/// Gives the allowed range (interval TopMD to BottomMD), then the corrected depth, both in
		/// the current depth unit (code 1000).
		/// </summary>
		public override string Description => Properties.Resources.ValueOfFIeldInsideRange_F4.FormatStr(Properties.Resources.InitialHoleDepth,
			SimulationProcess.Interval.TopMD, SimulationProcess.Interval.BottomMD, EFCore.Domain.GetCurrentOUMSymbol(null, 1000l)) + ". " +
			Properties.Resources.InsteadWillBeUsed_F2
				.FormatStr(SimulationProcess.GetMeasured(SimulationProcess._CorrectedInitialDepth, 1000l), EFCore.Domain.GetCurrentOUMSymbol(null, 1000l));

		public override SEType ErrorType => SEType.Warning;

		public override string Id => "IDC";

		/// <summary>
		/// Passes only when the corrected depth exactly equals the entered depth, meaning no
		/// correction was made.
		/// </summary>
		public override bool Check() => SimulationProcess._InitialDepth == SimulationProcess._CorrectedInitialDepth;

		#endregion
	}

	public class ColumnTypeController : CustomDPDataController
	{
		#region Initialization

		public ColumnTypeController(SimulationProcess aSimulationProcess) : base(aSimulationProcess) { }

		#endregion

		#region CustomErrorController

		public override int Code => 130;

		public override string Description => Properties.Resources.DSRequiredForDrilling;

		public override SEType ErrorType => SEType.Critical;

		public override string Id => "DSR";

		/// <summary>
		/// Passes when ROP is zero or negative, meaning no drilling, or when the column is a drill
		/// string. It fails only for a positive ROP on another column type.
		/// </summary>
		public override bool Check() => SimulationProcess.DrillingParameters._ROP <= 0 ||
			SimulationProcess.Column._ColumnType == ColumnType.DrillString;

		#endregion
	}

	#region Stratum

	[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.SteelGrade))]
	public class SteelGrade : CustomEFObject
	{
		#region Initialization

		public SteelGrade()
		{
			physicalProperties = InitializeComplex(new PhysicalProperties());
		}

		#endregion

		#region Fields

		/// <summary>
		/// Unique index: two steel grades cannot share a name. MaxLength 450 keeps the column
		/// indexable.
		/// </summary>
		[Browsable(false), MaxLength(450), Index("IX_SteelGrade_Name", 1, IsUnique = true)]
		public string _Name { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.Name))]
		public string Name
		{
			get => _Name;
			set => SetValue(_Name, value, (v) => _Name = v);
		}

		#endregion

		#region Properties

		PhysicalProperties physicalProperties;
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.PhysicalProperties))]
		public PhysicalProperties PhysicalProperties
		{
			get => physicalProperties;
			// Copies the values into the instance built in the constructor instead of replacing
			// the reference.
			private set
			{
				physicalProperties.ReadFrom(value, null, null);
			}
		}

		#endregion
	}

	/// <summary>
	/// Only the bottom depth is stored. The top is the previous stratum's bottom, or the project
	/// top for the first stratum. With bottoms 100 and 250, the second stratum spans 100 to 250.
	/// </summary>
	[Table("Stratums"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.Stratum))]
	public class Stratum : CustomEFObject, IComparable<Stratum>
	{
		#region Initialization

		public Stratum()
		{
			// RockLink and the ownership object are created here, because _RockId, _Rock, Project
			// and ProjectId all delegate to them.
			RockLink = new(this, rockProperty);
			_Project = new StratumProject(this);
		}

		#endregion

		#region Fields

		[NotMapped, Browsable(false)]
		public virtual double _Top
		{
			get
			{
				// Requires Project to be set. Previous returns the stratum before this one in the
				// project's Lithology.
				Stratum? lPreviousStratum = Project.Lithology.Previous(this);
				return lPreviousStratum == null ? Project._Top : lPreviousStratum._Bottom;
			}
		}
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.FormationTop))]
		public double Top => GetMeasured(() => _Top);
		[Browsable(false)]
		public double _Bottom { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.FormationBottom))]
		public double Bottom
		{
			get => GetMeasured(() => _Bottom);
			set => SetMeasured(Bottom, value, (v) => _Bottom = v);
		}

		#region Rock

		[NotMapped]
		public EFLink<Stratum, Rock> RockLink { get; set; }
		[Column("RockId"), Browsable(false)]
		public long? _RockId { get => RockLink.Id; set => RockLink.Id = value; }
		[Browsable(false)]
		public Rock? _Rock { get => RockLink.Entity; set => RockLink.OnContextLoad(value); }
		static Expression<Func<Stratum, Rock>> rockProperty = (t) => t._Rock;
		[NotMapped, EFCore.ValidationExt.Required, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.Rock))]
		public Rock? Rock
		{
			get => _Rock;
			set => SetValue(_Rock, value, (v) => RockLink.Entity = value);
		}

		#endregion

		#region Project

		[Browsable(false)]
		public EFOwnership<Project, Stratum> _Project { get; set; }
		public long? ProjectId { get => _Project.OwnerId; set => _Project.OwnerId = value; }
		public Project Project { get => _Project.Owner; set => _Project.Owner = value; }

		#endregion

		#endregion

		#region Methods

		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			// The next stratum's top is this stratum's bottom. When Bottom changes and the next
			// stratum's bottom is still deeper, that row is signalled as changed so its derived
			// Top refreshes. For example, moving this bottom from 100 to 120 changes the next
			// stratum's top to 120.
			if (aProperty.PropertyName.Equals(nameof(Bottom)))
			{
				int fIndex = Project.Lithology.IndexOf(this);
				if (fIndex < Project.Lithology.Count - 1 && _Bottom < Project.Lithology[fIndex + 1]._Bottom)
				{
					Project.Lithology.OnListChanged(ListChangedType.ItemChanged, fIndex + 1);
				}
			}
			base._PropertyChanged(aProperty);
		}

		/// <summary>
		/// Orders strata by stored bottom depth, the same value that each following stratum uses as
		/// its top.
		/// </summary>
		public int CompareTo(Stratum other)
		{
			return _Bottom.CompareTo(other._Bottom);
		}

		public override string ToString()
		{
			return $"{(Rock != null ? Rock.Name : Properties.Resources.Unknown)}: {Top} - {Bottom} {Domain.GetCurrentOUMSymbol(Context, 1000)}";
		}

		#endregion

		#region WashoutFactor

		[Browsable(false)]
		public double _WashoutFactor { get; set; }
		/// <summary>
		/// The lower bound of -100.0 applies in the unit for code 31000.
		/// </summary>
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.WashoutFactor)), EFCore.ValidationExt.GreaterThan(-100.0, 31000)]
		public double WashoutFactor
		{
			get => GetMeasured(_WashoutFactor, 31000);
			set => SetMeasured(WashoutFactor, value, (v) => _WashoutFactor = v, 31000);
		}

		#endregion
	}

	public class ProjectLithology : EFList<Project, Stratum>
	{
		#region Initialization

		public ProjectLithology(Project aOwner, Action<Stratum, Project> aSetter) : base(aOwner, childsProperty, aSetter) { }

		#endregion

		#region Methods

		static Expression<Func<Project, ICollection<Stratum>>> childsProperty =
			(t) => t._Lithology;

		/// <summary>
		/// A new stratum is made 50 display units thick: its bottom is its derived top plus 50,
		/// converted to stored units. Below a stratum ending at 200, the new bottom is 250.
		/// </summary>
		protected override void FillNew(Stratum aChild)
		{
			aChild._Bottom = aChild._Top + UnitSystem.ToSource(50.0);
		}

		#endregion
	}

	public class StratumProject : EFOwnership<Project, Stratum>
	{
		#region Initialization

		/// <summary>
		/// Binds a stratum to its owning project through the project's Lithology list.
		/// </summary>
		public StratumProject(Stratum aChild) : base(aChild, ownerProperty, (t) => t.Lithology) { }

		#endregion

		#region Methods

		static Expression<Func<Stratum, Project>> ownerProperty = (t) => t.Project;


		#endregion
	}

	#endregion

	#region SurfaceEquipment

	/// <summary>
	/// Inner diameters use unit code 2000, and lengths use the default depth unit.
	/// </summary>
	public class SurfaceEquipment : CustomEFObject
	{
		#region Name

		[Browsable(false), MaxLength(450), Index("IX_SE_Name", 1, IsUnique = true)]
		public string _Name { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.Name)), EFCore.ValidationExt.Required]
		public string Name
		{
			get => _Name;
			set => SetValue(Name, value, (v) => _Name = v);
		}

		#endregion

		#region HoseID

		[Browsable(false)]
		public double _HoseID { get; set; }
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.HoseID)), NotMapped]
		public double HoseID
		{
			get => GetMeasured(() => _HoseID, 2000);
			set => SetMeasured(HoseID, value, (v) => _HoseID = v, 2000);
		}

		#endregion

		#region HoseLength

		[Browsable(false)]
		public double _HoseLength { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.HoseLength))]
		public double HoseLength
		{
			get => GetMeasured(() => _HoseLength);
			set => SetMeasured(HoseLength, value, (v) => _HoseLength = v);
		}

		#endregion

		#region KellyID

		[Browsable(false)]
		public double _KellyID { get; set; }
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.KellyID)), NotMapped]
		public double KellyID
		{
			get => GetMeasured(() => _KellyID, 2000);
			set => SetMeasured(KellyID, value, (v) => _KellyID = v, 2000);
		}

		#endregion

		#region KellyLength

		[Browsable(false)]
		public double _KellyLength { get; set; }
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.KellyLength)), NotMapped]
		public double KellyLength
		{
			get => GetMeasured(() => _KellyLength);
			set => SetMeasured(KellyLength, value, (v) => _KellyLength = v);
		}

		#endregion

		#region StandPipeID

		[Browsable(false)]
		public double _StandPipeID { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.StandpipeID))]
		public double StandPipeID
		{
			get => GetMeasured(() => _StandPipeID, 2000);
			set => SetMeasured(StandPipeID, value, (v) => _StandPipeID = v, 2000);
		}

		#endregion

		#region StandPipeLength

		[Browsable(false)]
		public double _StandPipeLength { get; set; }
		[NotMapped, DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.StandpipeLength))]
		public double StandPipeLength
		{
			get => GetMeasured(() => _StandPipeLength);
			set => SetMeasured(StandPipeLength, value, (v) => _StandPipeLength = v);
		}

		#endregion

		#region SwivelID

		[Browsable(false)]
		public double _SwivelID { get; set; }
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.SwivelID)), NotMapped]
		public double SwivelID
		{
			get => GetMeasured(() => _SwivelID, 2000);
			set => SetMeasured(SwivelID, value, (v) => _SwivelID = v, 2000);
		}

		#endregion

		#region SwivelLength

		[Browsable(false)]
		public double _SwivelLength { get; set; }
		[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.SwivelLength)), NotMapped]
		public double SwivelLength
		{
			get => GetMeasured(() => _SwivelLength);
			set => SetMeasured(SwivelLength, value, (v) => _SwivelLength = v);
		}

		#endregion
	}

	#endregion

	#region TemperatureGradient

	/// <summary>
	/// Each interval stores only its bottom TVD and gradient. Its top is the previous interval's
	/// TVD, and its temperature is computed over the whole profile.
	/// </summary>
	[DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.TemperatureGradient))]
	public class TemperatureGradient : CustomEFObject, CalcLibrary.TemperatureGradient.IDataPoint, IComparable<TemperatureGradient>
	{
		#region Initialization

		public TemperatureGradient()
		{
			_Project = new(this, ownerProperty, (t) => t.TemperatureProfile);
		}

		#endregion

		#region Fields

		#region TopTVD

		[Browsable(false)]
		public double _TopTVD
		{
			get
			{
				if (Project != null)
				{
					int index = Project.TemperatureProfile.IndexOf(this);
					// An index of 0 or less covers both the first interval and an item not in the
					// list (-1). Either way the rig air gap is used as the top.
					if (index <= 0)
					{
						return Project.Rig._AirGap;
					}
					return Project.TemperatureProfile[index - 1]._TVD;
				}
				// Without a project there is no list to look back into, so the top is 0.
				return 0;
			}
		}
		[Category("Interval"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.From))]
		public double TopTVD => GetMeasured(_TopTVD);

		#endregion

		#region TVD

		[Browsable(false)]
		public double _TVD { get; set; }
		[NotMapped, Category("Interval"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.To)), CustomValidation(typeof(TemperatureGradient), "BottomOfInterval")]
		public double TVD
		{
			get => GetMeasured(() => _TVD);
			set => SetMeasured(TVD, value, (v) => _TVD = v);
		}

		#endregion

		#region Gradient

		[Browsable(false)]
		public double _Gradient { get; set; }
		[NotMapped, Category("Temperature"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.Gradient))]
		public double Gradient
		{
			get => GetMeasured(() => _Gradient, 11000);
			set
			{
				// The whole profile is reset only when SetMeasured reports a change, because every
				// deeper interval's temperature depends on this gradient.
				if (SetMeasured(Gradient, value, (v) => _Gradient = v, 11000))
				{
					Project?.TemperatureProfile.OnListChanged(ListChangedType.Reset, -1);
				}
			}
		}

		#endregion

		#region Temperature

		[NotMapped, Browsable(false)]
		public double _Temperature
		{
			get
			{
				// Computed from the owner's full profile at this interval's bottom depth, so
				// Project must be set.
				return CalcLibrary.TemperatureGradient.Calculator.GetTemperatureAtDepth(Project.TemperatureProfile, _TVD);
			}
		}
		[NotMapped, Category("Temperature"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.AtTheEndOfInterval)), Calculated2Ways("Gradient")]
		public double Temperature
		{
			get => GetMeasured(() => _Temperature, 10000);
			// Works backwards from a target temperature to the gradient: (temperature − previous
			// temperature) / (TVD − TopTVD), in stored units. With a previous temperature of 20, a
			// target of 50 and depths 1000 to 2000, the gradient is 0.03. A zero-thickness
			// interval leaves the gradient unchanged. _Gradient is written directly, so the
			// Gradient setter's profile reset does not run here.
			set
			{
				if (Project != null)
				{
					int index = Project.TemperatureProfile.IndexOf(this);
					// The first interval starts from the project's surface temperature. Later
					// intervals start from the temperature computed at the previous interval's
					// bottom.
					double previousTemperature = index == 0 ? Project._SurfaceTemperature : Project.TemperatureProfile[index - 1]._Temperature;
					if (_TVD - _TopTVD != 0)
					{
						value = UnitSystem.ToSource(value, 10000);
						_Gradient = (value - previousTemperature) / (_TVD - _TopTVD);
					}
				}
			}
		}

		#endregion

		#region GainPerInterval

		[Category("Temperature"), DisplayNameRes(typeof(Properties.Resources), nameof(Properties.Resources.GainPerInterval))]
		public double GainPerInterval
		{
			get
			{
				int index = Project.TemperatureProfile.IndexOf(this);
				// Both temperatures are display values, so the gain is in display temperature
				// units.
				double previousTemperature = index == 0 ? Project.SurfaceTemperature : Project.TemperatureProfile[index - 1].Temperature;
				return Temperature - previousTemperature;
			}
		}

		#endregion

		#region Project

		[NotMapped]
		public EFOwnership<Project, TemperatureGradient> _Project { get; set; }
		public long? ProjectId { get => _Project.OwnerId; set => _Project.OwnerId = value; }
		static Expression<Func<TemperatureGradient, Project>> ownerProperty = (t) => t.Project;
		public Project Project { get => _Project.Owner; set => _Project.Owner = value; }

		#endregion

		#endregion
		#region IDataPoint

		/// <summary>
		/// The calculator reads the raw stored depth and gradient, not the converted display
		/// values.
		/// </summary>
		double CalcLibrary.TemperatureGradient.IDataPoint.Depth => _TVD;

		double CalcLibrary.TemperatureGradient.IDataPoint.Gradient => _Gradient;

		#endregion

		#region Methods

		public int CompareTo(TemperatureGradient other)
		{
			return _TVD.CompareTo(other._TVD);
		}

		public override string ToString()
		{
			return Properties.Resources.AtDepth_F4.FormatStr(Gradient, Domain.GetCurrentOUMSymbol(Context, 11000), TVD, Domain.GetCurrentOUMSymbol(Context, 1000));
		}

		/// <summary>
		/// Applies only to the first interval of a project: its entered bottom must be deeper than
		/// its top, the air gap. Both sides are display values. Returning null means valid.
		/// </summary>
		public static ValidationResult? BottomOfInterval(double value, ValidationContext context)
		{
			TemperatureGradient fItem = context.ObjectInstance as TemperatureGradient;
			if (fItem.Project != null && fItem.Project.TemperatureProfile.FirstOrDefault() == fItem && fItem.TopTVD >= value)
			{
				return new ValidationResult(Properties.Resources.BottomOfIntervalGreaterThanEnd);
			}
			return null;
		}

		#endregion
	}

	/// <summary>
	/// A generic list of intervals for any owner type, which also serves as the data source for the
	/// temperature calculator.
	/// </summary>
	public class TemperatureProfile<Entity1> : EFList<Entity1, TemperatureGradient>, CalcLibrary.TemperatureGradient.IDataSource
		where Entity1 : CustomEFObject
	{
		#region Initialization

		public TemperatureProfile(Entity1 aOwner, Expression<Func<Entity1, ICollection<TemperatureGradient>>> aChildsProperty, Action<TemperatureGradient, Entity1> aSetter)
			: base(aOwner, aChildsProperty, aSetter)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// FillNew runs when the new child is already the last item. With Count 1 it is the only
		/// item and gets InitialDepth. Otherwise it is placed 50 display units below the previous
		/// item (index Count − 2), so a previous TVD of 1500 gives 1550.
		/// </summary>
		protected override void FillNew(TemperatureGradient aChild)
		{
			if (Count == 1)
			{
				aChild._TVD = InitialDepth;
			}
			else
			{
				aChild._TVD = this[Count - 2]._TVD + UnitSystem.ToSource(50.0);
			}
		}

		#endregion

		#region CalcLibrary.TemperatureGradient.IDataSource

		CalcLibrary.TemperatureGradient.IDataPoint CalcLibrary.TemperatureGradient.IDataSource.this[int Index] => this[Index];

		/// <summary>
		/// The base list starts at 0 temperature and 0 depth. Derived profiles may override these.
		/// </summary>
		public virtual double InitialTemperature => 0;

		public virtual double InitialDepth => 0;

		#endregion
	};

	#endregion
}
