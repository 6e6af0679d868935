/*
 * Models one lithology layer of a project. Each Stratum stores only its bottom depth, rock and
 * washout factor, and its top is derived from the preceding stratum's bottom, or from the project
 * top for the first stratum. Strata compare by bottom depth. The rock reference goes through an
 * EFLink that holds both the foreign-key id and the entity. Ownership goes through StratumProject,
 * which ties the stratum to Project.Lithology. ProjectLithology is the owning list; it gives each
 * new stratum a bottom 50 display MD units below its top. Changing Bottom makes the list report
 * the next stratum as changed, because that stratum's top moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
namespace SimulatorModel
{
	/// <summary>
	/// Представляет стратиграфическую единицу
	/// </summary>
	[Table("Stratums")]
	[DisplayNameRes(typeof(Resources), "Stratum")]
	public class Stratum : CustomEFObject, IComparable<Stratum>
	{
		/// <summary>
		/// One static expression identifying the _Rock navigation is shared by every instance's
		/// EFLink.
		/// </summary>
		private static Expression<Func<Stratum, Rock>> rockProperty = t => t._Rock;

		public Stratum()
		{
			// Both helpers are created here, because _RockId, _Rock, Rock, ProjectId and Project
			// all dereference them without null checks.
			RockLink = new EFLink<Stratum, Rock>(this, rockProperty);
            _Project = new StratumProject(this);
        }

		[NotMapped, Browsable(false)]
        public virtual double _Top
        {
            get
            {
                // Reading the top requires Project to be set, since Project.Lithology is used
                // without a null check.
                Stratum lPrevious = Project.Lithology.Previous(this);
                // Example: with project top 0 and strata bottoms 100 and 250, the first stratum's
                // top is 0 and the second's is 100.
                return lPrevious != null ? lPrevious._Bottom : Project._Top;
            }
        }

		#region Real field and Calculated field

		/// <summary>
		/// Top has no setter; it changes only when the previous stratum's Bottom or the project top
		/// changes.
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FormationTop")]
		public double Top { get { return GetMeasured(() => _Top, (int)UnitMeasured.MD); } }
        [Browsable(false)]
        public double _Bottom { get; set; }
		/// <summary>
		/// Gets and sets the bottom depth of the interval
		/// </summary>
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FormationBottom")]
		public double Bottom
		{
			get { return GetMeasured(() => _Bottom, (int)UnitMeasured.MD); }
			set { SetMeasured(Bottom, value, v => _Bottom = v, (int)UnitMeasured.MD); }
		}

		[NotMapped]
		public EFLink<Stratum, Rock> RockLink { get; set; }
		[Browsable(false), Column("RockId")]
		public long? _RockId
		{
			// The RockId column value is just forwarded to and from the link's id.
			get { return RockLink.Id; }
			set { RockLink.Id = value; }
		}
		[Browsable(false)]
		public Rock _Rock
		{
			get { return RockLink.Entity; }
			// Assignments from data loading go through OnContextLoad, while the public Rock setter
			// assigns RockLink.Entity inside the SetValue callback.
			set { RockLink.OnContextLoad(value); }
		}
		[EFCore.ValidationExt.Required]
		[DisplayNameRes(typeof(Resources), "Rock")]
		[NotMapped]
		public Rock Rock
		{
			get { return _Rock; }
			set
			{
                SetValue(_Rock, value,
                    v =>
                    {
                        // The callback assigns the captured value, not its parameter v.
                        RockLink.Entity = value;
                    });

            }
		}

		[Browsable(false)]
		public EFOwnership<Project, Stratum> _Project { get; set; }
		public long? ProjectId
		{
			get { return _Project.OwnerId; }
			set { _Project.OwnerId = value; }
		}


		public Project Project
		{
			get { return _Project.Owner; }
			set { _Project.Owner = value; }
		}
		#endregion
		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			// Only a change to Bottom needs extra handling, because the next stratum's derived Top
			// depends on it.
			if (aProperty.PropertyName.Equals("Bottom"))
			{
				int lPlace = Project.Lithology.IndexOf(this);
				// Example: bottoms 100 and 250; setting the first bottom to 120 gives 120 < 250,
				// so index 1 is reported as changed and its Top refreshes. No notification is sent
				// for the last stratum, or when the new bottom reaches or passes the next bottom.
				if (lPlace < Project.Lithology.Count - 1 && _Bottom < Project.Lithology[lPlace + 1]._Bottom)
					Project.Lithology.OnListChanged(ListChangedType.ItemChanged, lPlace + 1);
			}
			// The base handler runs after the extra check, for every property.
			base._PropertyChanged(aProperty);
		}

		
		public int CompareTo(Stratum other)
		{
			// Orders strata by raw bottom depth; other must not be null.
			return _Bottom.CompareTo(other._Bottom);
		}
		public override string ToString()
		{
			// Produces "rock: top - bottom unit", with the rock name first, or Resources.Unknown
			// when no rock is set.
			return string.Format("{3}: {0} - {1} {2}", Top, Bottom, Domain.GetCurrentOUMSymbol(Context, (long)UnitMeasured.MD), Rock != null ? Rock.Name : Resources.Unknown);
        }

        /// <summary>
        /// In percent mathematical
        /// </summary>
        [Browsable(false)]
        public double _WashoutFactor { get; set; }

        /// <summary>
        /// Washout Factor. in percent
        /// </summary>
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "WashoutFactor"), GreaterThan(-100, (int)UnitMeasured.Percentage)]
        public double WashoutFactor
        {
            // The stored value is passed directly rather than as a lambda. GreaterThan(-100) is
            // checked in the percentage unit, so the factor must stay above -100 percent.
            get { return GetMeasured(_WashoutFactor, (int)UnitMeasured.Percentage); }
            set { SetMeasured(WashoutFactor, value, v => _WashoutFactor = v, (int)UnitMeasured.Percentage); }
        }
	}

    public class ProjectLithology : EFList<Project, Stratum>
    {
        /// <summary>
        /// Expression pointing to the project's _Lithology collection, which the base EFList uses
        /// as the child storage.
        /// </summary>
        private static Expression<Func<Project, ICollection<Stratum>>> childsProperty = t => t._Lithology;

        public ProjectLithology(Project aOwner, Action<Stratum, Project> aSetter)
            : base(aOwner, childsProperty, aSetter)
        {
        }


        protected override void FillNew(Stratum aChild)
        {
            // The new stratum's bottom is its derived top plus 50 in the current MD unit,
            // converted to source units; for example, top 300 gives bottom 350 when the display
            // and source units match.
            aChild._Bottom = aChild._Top + 50.0.ToSource((int)UnitMeasured.MD);
        }
    }

    public class StratumProject : EFOwnership<Project, Stratum>
    {
        /// <summary>
        /// The owner is reached through the stratum's Project property, and the owner's child list
        /// through t.Lithology, so setting the owner keeps both sides linked.
        /// </summary>
        private static Expression<Func<Stratum, Project>> ownerProperty = t => t.Project;

        public StratumProject(Stratum aChild)
            : base(aChild, ownerProperty, t => t.Lithology)
        { }
    }
}
