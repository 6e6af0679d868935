/*
 * Piecewise temperature profile. Each TemperatureGradient is one interval of a project's
 * TemperatureProfile and stores only its bottom TVD and its gradient. The interval's top is the
 * previous interval's TVD, or the rig air gap for the first interval. Bottom temperature is
 * computed by Calculator.GetTemperatureAtDepth over the whole profile, which is read through
 * IDataSource as IDataPoint depth and gradient pairs. Setting Temperature solves for the gradient
 * instead. TemperatureProfile<Entity1> is the generic owning list; it implements IDataSource and
 * assigns depths to new entries.
 */
using EFCore;
using CalcLibrary.TemperatureGradient;
using SimulatorModel.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Resources), "TemperatureGradient")]
	public class TemperatureGradient : CustomEFObject, IDataPoint, IComparable<TemperatureGradient>
	{
		
		#region Constructors (1) 

		public TemperatureGradient()
		{
			// The ownership is tied to the owner's TemperatureProfile list through the static
			// ownerProperty expression.
			_Project = new EFOwnership<Project, TemperatureGradient>(this, ownerProperty, t => t.TemperatureProfile);
		}

		#endregion Constructors 

        #region Mapped fields

        [Browsable(false)]
        public double _TopTVD
        {
            get
            {
                // Without an owning project the interval starts at 0.
                if (Project != null)
                {
                    int lPos = Project.TemperatureProfile.IndexOf(this);
                    // lPos <= 0 covers both the first interval and an interval not found in the
                    // list (-1); both start at the rig air gap.
                    if (lPos <= 0)
                        return Project.Rig._AirGap;
                    else
                        return Project.TemperatureProfile[lPos - 1]._TVD;
                }
                return 0;
            }
        }
        /// <summary>
        /// TopTVD has no setter and is converted with the MD unit code, although it holds a TVD.
        /// </summary>
        [Category("Interval"), DisplayNameRes(typeof(Resources), "From")]
        public double TopTVD { get { return GetMeasured(_TopTVD, (int)UnitMeasured.MD); } }
        /// <summary>
        /// Gets and sets a end depth of the interval
        /// </summary>
        [Browsable(false)]
        public double _TVD { get; set; }
        /// <summary>
        /// Checked by BottomOfInterval below, which rejects a first interval that ends at or above
        /// its start.
        /// </summary>
        [NotMapped, Category("Interval"), DisplayNameRes(typeof(Resources), "To")]
        [CustomValidation(typeof(TemperatureGradient), "BottomOfInterval")]
        public double TVD
        {
            get { return GetMeasured(() => _TVD, (int)UnitMeasured.MD); }
            set { SetMeasured(TVD, value, v => _TVD = v, (int)UnitMeasured.MD); }
        }



        [Browsable(false)]
        public double _Gradient { get; set; }
        /// <summary>
        /// Температурный градиент, градус Фаренгейта на 100 футов
        /// </summary>
        [NotMapped, Category("Temperature"), DisplayNameRes(typeof(Resources), "Gradient")]
        public double Gradient
        {
            get { return GetMeasured(() => _Gradient, (int)UnitMeasured.TemperatureGradient); }
            set
            {
                // The list is reset only when SetMeasured reports a change. A Reset with index -1
                // is used because every later interval's computed temperature depends on this
                // gradient.
                if (SetMeasured(Gradient, value, v => _Gradient = v, (int)UnitMeasured.TemperatureGradient))
                    // перегенерировать температуру на дне и глубину начала следующих интервалов
                    Project?.TemperatureProfile.OnListChanged(ListChangedType.Reset, -1);
            }
        }

        [Browsable(false), NotMapped]
        public double _Temperature
        {
            get
            {
                // Computed from the whole profile on every read, using this interval's bottom TVD;
                // Project must be set.
                return Calculator.GetTemperatureAtDepth((IDataSource)Project.TemperatureProfile, _TVD);
            }
        }
        /// <summary>
        /// Gets a bottom temperature in current interval
        /// </summary>
        [NotMapped, Category("Temperature"), DisplayNameRes(typeof(Resources), "AtTheEndOfInterval")]
        [Calculated2Ways("Gradient")]
        public double Temperature
        {
            get { return GetMeasured(() => _Temperature, (int)UnitMeasured.Temperature); }
            set
            {
                if (Project != null)
                {
                    int lPos = Project.TemperatureProfile.IndexOf(this);
                    // The starting temperature is the project's surface temperature for the first
                    // interval; otherwise it is the previous interval's computed bottom
                    // temperature, in source units.
                    double lPreviousTopTemperature = lPos == 0 ? Project._SurfaceTemperature : Project.TemperatureProfile[lPos - 1]._Temperature;
                    // A zero-thickness interval would divide by zero, so the assigned temperature
                    // is ignored for it.
                    if (_TVD - _TopTVD != 0)
                    {
                        value = value.ToSource((int)UnitMeasured.Temperature);
                        // Example: start temperature 20, new bottom value 50 after conversion, top
                        // TVD 1000 and bottom TVD 1600 give a gradient of (50 - 20) / 600 = 0.05
                        // per source depth unit.
                        _Gradient = (value - lPreviousTopTemperature) / (_TVD - _TopTVD);
                    }

                }
            }
        }

        [Category("Temperature"), DisplayNameRes(typeof(Resources), "GainPerInterval")]
        public double GainPerInterval
        {
            get
            {
                int lPos = Project.TemperatureProfile.IndexOf(this);
                // Works with display values, so the gain is the difference of two displayed
                // temperatures. For the first interval the project surface temperature is the
                // reference.
                double lPreviousTopTemperature = lPos==0 ? Project.SurfaceTemperature: Project.TemperatureProfile[lPos-1].Temperature;
                return Temperature - lPreviousTopTemperature;
            }
        }

        /// <summary>
        /// The ownership helper itself is not mapped; ProjectId and Project expose it.
        /// </summary>
        [NotMapped]
        public EFOwnership<Project, TemperatureGradient> _Project { get; set; }
        
        public long? ProjectId
        {
            get { return _Project.OwnerId; }
            set { _Project.OwnerId = value; }
        }
        
        public Project Project
        {
            get { return _Project.Owner; ; }
            set
            {
                _Project.Owner = value;
            }
        }
        #endregion

        /// <summary>
        /// Выражение для обращения к владельцу этого столбца
        /// </summary>
        #region Converters

        private static Expression<Func<TemperatureGradient, Project>> ownerProperty =
			t => t.Project;
		#endregion

        #region IDataPoint Members

        double IDataPoint.Depth
        {
            // The calculator receives raw source-unit values, not the converted display values.
            get { return _TVD; }
        }

        double IDataPoint.Gradient
        {
            get { return _Gradient; }
        }

        #endregion

        #region IComparable<TemperatureGradient> Members
        public int CompareTo(TemperatureGradient other)
        {
            // Intervals are ordered by raw bottom TVD.
            return _TVD.CompareTo(other._TVD);
        }
        #endregion

        public override string ToString()
        {
			// Formats the gradient and the depth, each with its current unit symbol, using the
			// resource pattern.
			return string.Format(Resources.AtDepth_F4, Gradient, Domain.GetCurrentOUMSymbol(Context, (long)UnitMeasured.TemperatureGradient),
                TVD, Domain.GetCurrentOUMSymbol(Context, (long)UnitMeasured.MD));
        }
        public static ValidationResult BottomOfInterval(double value, ValidationContext context)
        {

            TemperatureGradient instance = context.ObjectInstance as TemperatureGradient;
            // Only the first interval is checked: an error is returned when its start (the air
            // gap) is at or below the proposed bottom value. A null return means success, the same
            // value as ValidationResult.Success.
            if (instance.Project != null && instance.Project.TemperatureProfile.FirstOrDefault() == instance && instance.TopTVD >= value)
                return new ValidationResult(Resources.BottomOfIntervalGreaterThanEnd);
            return null;
        }
	}

    public class TemperatureProfile<Entity1> : EFList<Entity1, TemperatureGradient>, IDataSource where Entity1 : CustomEFObject
    {
        #region Constructors (1) 

        public TemperatureProfile(Entity1 aOwner, Expression<Func<Entity1, ICollection<TemperatureGradient>>> aChildsProperty, Action<TemperatureGradient, Entity1> aSetter)
            : base(aOwner, aChildsProperty, aSetter)
        { }

        #endregion Constructors 
		protected override void FillNew(TemperatureGradient aChild)
		{
			// FillNew runs after the child is already in the list, so Count == 1 means it is the
			// first entry and starts at InitialDepth. Otherwise it goes 50 display MD units below
			// the previous last entry at index Count - 2.
			if (this.Count == 1)
				aChild._TVD = InitialDepth;
			else
				aChild._TVD = this[Count - 2]._TVD + 50.0.ToSource((int)UnitMeasured.MD);
		}

		#region IDataSource Members

		IDataPoint IDataSource.this[int Index]
		{
			// Exposes each entry to the calculator as an IDataPoint.
			get { return this[Index]; }
		}

		/// <summary>
		/// Both defaults are 0; InitialDepth is the TVD that FillNew gives the first interval.
		/// </summary>
		public virtual double InitialTemperature { get { return 0; } }
		public virtual double InitialDepth { get { return 0; } }
		#endregion
	}

}
