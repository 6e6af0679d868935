/*
 * Models tripping speed modes: consecutive depth intervals kept in an owner's list, each with its
 * own velocity and flow rate. A mode stores only its bottom. Its top is the previous mode's
 * bottom, or the owner's top for the first mode, so the list must stay ordered by bottom for the
 * intervals to tile the owner's range. Duration follows from interval length and velocity. Bottom
 * is validated through SpeedModeValidator, which calls ValidateBottom on the instance by
 * reflection, and SpeedMode binds the generic base to Tripping and its Modes list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace SimulatorModel
{
    [DisplayNameRes("TrippingMode", ResType = typeof(Properties.Resources))]
    public abstract class BaseTrippingMode : CustomEFObject, IComparable<BaseTrippingMode>
    {
        #region Properties
        [NotMapped]
        [Browsable(false)]
        public abstract double _Top { get; }

        [Browsable(false)]
        public double _Velocity { get; set; }

        [NotMapped]
        [GreaterThan(0d)]
        [DisplayNameRes("Velocity", ResType = typeof(Properties.Resources))]
        public double Velocity{get{return GetMeasured(_Velocity, 19000);} set{SetMeasured(Velocity, value, v=>_Velocity = v, 19000);}}

        [NotMapped]
        [DisplayNameRes("Top", ResType = typeof(Properties.Resources))]
        public double Top { get { return GetMeasured(_Top); } }

        /// <summary>
        /// This is the second column of a unique index whose first column is OwnerId, so two modes
        /// of one owner cannot share a bottom depth.
        /// </summary>
        [Index("IX_TrippingStage_Bottom", 2, IsUnique = true)]
        [Browsable(false)]
        public double _Bottom { get; set; }

        [NotMapped]
        [DisplayNameRes("Bottom", ResType = typeof(Properties.Resources))]
        [CustomValidation(typeof(SpeedModeValidator), "BottomInInterval")]
        public double Bottom { get { return GetMeasured(_Bottom); } set { SetMeasured(Bottom, value, v => _Bottom = v); } }

        [Browsable(false)]
        public TimeSpan _Duration 
        { 
            get 
            {
                // A velocity of zero or below, or a bottom that fails validation, gives zero
                // rather than a negative or infinite time.
                if (_Velocity <= 0 || SpeedModeValidator.BottomInInterval(Bottom, new ValidationContext(this, null, null)) != null) 
                    return TimeSpan.Zero;
                // Velocity is per minute. For example, top 100, bottom 400 and velocity 10 give
                // 300 / 10 = 30 minutes, and times 60 that is 1800 seconds, rounded to whole
                // seconds.
                return TimeSpan.FromSeconds(Math.Round((_Bottom - _Top) / _Velocity * 60, 0)); 
            }
        }

        [DisplayNameRes("Duration", ResType = typeof(Properties.Resources))]
        public TimeSpan Duration { get { return _Duration; } }
        #endregion

        #region IComparable<TrippingInterval> Members
        public int CompareTo(BaseTrippingMode other)
        {
            return _Bottom.CompareTo(other._Bottom);
        }
        #endregion

        #region Overrides
        public override string ToString()
        {
            // Renders as top - bottom, the depth unit symbol, x, the velocity, and the unit symbol
            // for code 19000.
            return String.Format("{0} - {1} {2} x {3} {4}", Top, Bottom, GetCurrentOUMSymbol(null), Velocity, GetCurrentOUMSymbol(null, 19000));
        }
        #endregion

        #region ITripping Members

        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes("FlowRate", ResType = typeof(Properties.Resources))]
        public double FlowRate
        {
            get { return GetMeasured(_FlowRate, 17000); }
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, 17000); }
        }

        #endregion
    }

    public abstract class CustomTrippingMode<T, U> : BaseTrippingMode
        where U : CustomTrippingMode<T, U>, new()
        where T : CustomEFObject, IDepthInterval
    { 
        protected static Expression<Func<U, T>> ownerProperty;
  
        static CustomTrippingMode()
        {
            // Builds t => t.Owner by reflection because the type of Owner depends on T. The static
            // constructor runs once per closed generic type, so each mode class gets its own
            // expression.
            ParameterExpression lParam = Expression.Parameter(typeof(U), "t");
            ownerProperty = Expression.Lambda<Func<U, T>>(
              Expression.Property(lParam, typeof(CustomTrippingMode<T, U>).GetMethod("get_Owner", new Type[] { })), lParam);
        }
  
        [NotMapped]
        public EFOwnership<T, U> _Owner { get; protected set; }
  
        [Index("IX_TrippingStage_Bottom", 1, IsUnique = true)]
        [Browsable(false)] 
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

        public T Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        [NotMapped]
        [Browsable(false)]
        public override double _Top
        {
            get
            {
                if (Owner == null) return 0;
                // For example, an owner top of 100 with bottoms 250 and 400 gives the first mode a
                // top of 100 and the second a top of 250.
                if (_Owner.List.FirstOrDefault() == this)
                    return Owner._Top;
                else 
                    return _Owner.List[_Owner.List.IndexOf(this as U) - 1]._Bottom;
            }
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            // Moving a bottom re-sorts the mode within its list, so the tops derived from
            // neighbours stay consistent; after that, the owner is told that everything changed.
            if (aProperty.PropertyName.Equals("Bottom") && _Owner.List != null)
            {
                (_Owner.List as IEFList).UpdatePosition(this, true);
            }
            if (Owner != null)
                (Owner as CustomEFObject)._PropertyChanged("All");
        }

        public ValidationResult ValidateBottom(double value)
        {
            if (_Bottom <= _Top)
                return new ValidationResult(Properties.Resources.BottomShouldBeGreaterThanTop);
            if (Owner == null)
                return null;
            // The limit is the deeper end of the owner's interval, converted with
            // UnitSystem.FromSource before it is compared with value; the check above uses the
            // stored fields instead.
            double lLimit = Math.Max(Owner._Top, Owner._Bottom);
            lLimit = UnitSystem.FromSource(lLimit);
            // For example, with an owner range of 100 to 500, the last mode must end at 500, so
            // 450 fails here, and any mode ending at 520 fails below.
            if (value < lLimit && _Owner.List.LastOrDefault() == this)
                return new ValidationResult(String.Format(Properties.Resources.BottomLastModeShouldBeEqual_F1, lLimit));

            if (value > lLimit)
                return new ValidationResult(String.Format(Properties.Resources.BottomOfModeShouldNotBeGreaterThan_F1, lLimit));
            return null;
        }
    }

    public static class SpeedModeValidator
    {
        public static ValidationResult BottomInInterval(double value, ValidationContext context)
        {
            object instance = context.ObjectInstance;
            // ValidateBottom is looked up on the runtime type, so the instance must expose a
            // public ValidateBottom(double). A null result means the value is valid.
            return instance.GetType().GetMethod("ValidateBottom").Invoke(instance, new object[] { value }) as ValidationResult;
        }
    }

    public class SpeedMode : CustomTrippingMode<Tripping, SpeedMode>
    {
        public SpeedMode()
            : base()
        {
            _Owner = new EFOwnership<Tripping, SpeedMode>(this, ownerProperty, t => t.Modes);
        }
    }
}
