/*
 * Describes a trip of the drill string between a start depth and a target depth. It answers the
 * simulator's questions about the trip: how long it takes, where the bit is at a given time, how
 * long the next time step may be, and what column speed to write. A trip runs either at one
 * running speed (TargetDepth) or through a list of speed stages (FloatSpeed). Each stage stores
 * only its bottom and velocity and takes its top from the previous stage, and together the stages
 * must reach exactly to the trip's deeper end. Notifications between stages and trip refresh
 * durations when depths or stages change.
 */
namespace SimulatorModel
{
    using EFCore;
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.Collections.Generic;
    using SimulatorModel.Properties;
    using EFCore.ValidationExt;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
	using CalcLibrary;

	[Table("DO_Tripping")]
	[DisplayNameRes(typeof(Resources), "Tripping")]
    public class Tripping : DrillingOperation, IDepthInterval
    {

        public Tripping()
            : base()
        {
            // The stage list is created once per trip and bound to it; the Modes getter loads its
            // data on each read.
            _Modes = new SpeedModes(this);
        }

        #region Coordinates

        /// <summary>
        /// The start depth is not stored: it is the base operation's bit position at time zero, so
        /// it follows that value and is never written here.
        /// </summary>
        [NotMapped, Browsable(false)]
        public virtual double _FromDepth { get { return base.GetBitPosition(TimeSpan.Zero); } }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FromDepth")]
        public double FromDepth
        {
            get
            {
                return GetMeasured(() => _FromDepth);
            }
        }

        /// <summary>
        /// Target depth in internal depth units; ToDepth exposes it through
        /// GetMeasured/SetMeasured.
        /// </summary>
        [Browsable(false)]
        public double _ToDepth { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "ToDepth")]
        [CustomValidation(typeof(Tripping), "ToDepth_Range")]
        public double ToDepth
        {
            get
            {
                return GetMeasured(() => _ToDepth);
            }
            set
            {
                SetMeasured(ToDepth, value, v => _ToDepth = v);
            }
        }

        #endregion

        #region RunningSpeed

        /// <summary>
        /// Single running speed used in TargetDepth mode, treated by the duration and position
        /// formulas as depth units per minute.
        /// </summary>
        [Browsable(false)]
        public double _RunningSpeed { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "RunningSpeed")]
        [CustomValidation(typeof(Tripping), "RunningSpeed_Range")]
        public double RunningSpeed
        {
            get
            {
                return GetMeasured(() => _RunningSpeed, CalcLibrary.MeasureType.MPS);
            }
            set
            {
                SetMeasured(RunningSpeed, value, v => _RunningSpeed = v, CalcLibrary.MeasureType.MPS);
            }
        }

        #endregion

        #region Duration
        /// <summary>
        /// FloatSpeed sums the stage durations; otherwise the duration is distance over speed,
        /// turned from minutes into whole seconds, and is zero for a speed of zero or less.
        /// Example: 1000 to 1500 at 10 per minute gives 500 / 10 * 60 = 3000 s.
        /// </summary>
        public override TimeSpan _OperationDuration
        {
            get
            {
                if (Mode == TrippingMode.FloatSpeed) return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));

                if (_RunningSpeed <= 0) return TimeSpan.Zero;

				return TimeSpan.FromSeconds(Math.Round(Math.Abs(_ToDepth - _FromDepth) / _RunningSpeed * 60));
			}
        }
        #endregion

        #region Mode


        /// <summary>
        /// Throws instead of returning a result, unlike Modes_Interval, and checks FloatSpeed trips
        /// only; an empty stage list is reported as equal depths when the two depths coincide.
        /// </summary>
        public void CheckModes()
        {
            if (Mode != TrippingMode.FloatSpeed) return;

            if (_FromDepth == _ToDepth && _Modes.Count == 0) throw new ApplicationException(Resources.DepthesFromAndToEqual);

            if (_Modes.Count == 0) throw new ApplicationException(Resources.RunningModesAreNotSpecified);

            double from = Math.Min(_FromDepth, _ToDepth);
            double to = Math.Max(_FromDepth, _ToDepth);

            // The shallower end must lie above the first stage's bottom and the deeper end must
            // equal the last stage's bottom exactly; a trip from 1000 to 1500 passes with bottoms
            // 1200 and 1500 but fails if the last bottom is 1400.
            if (from >= _Modes.FirstOrDefault()._Bottom || to != Modes.LastOrDefault()._Bottom) throw new ApplicationException(Resources.RunningModesConflictWithTrippingDepths);
        }


        /// <summary>
        /// Maps elapsed time within the trip to the stage covering it and, through the ref
        /// argument, rewrites that time as the time elapsed inside that stage.
        /// </summary>
        private SpeedMode GetActiveMode(ref TimeSpan aAtTime)
        {
            var modes = Modes.ToList();
            // Stages run from shallow to deep (each stage's top is the previous one's bottom), so
            // pulling out walks them in reverse.
            if (Direction == TrippingDirection.Pulling) modes.Reverse();

            foreach (var mode in modes)
	        {
                // A time exactly on a boundary stays in the earlier stage. Example: durations 60 s
                // and 120 s, time 90 s: 90 > 60, so 30 s remain and the second stage is returned
                // with time 30 s.
                if (aAtTime <= mode._Duration) return mode;
                aAtTime -= mode._Duration;
	        }

            // Past the end, the last stage is returned with the overflow left in aAtTime; an empty
            // list returns null.
            return modes.LastOrDefault();
        }

        /// <summary>
        /// Limits a simulation step so that in FloatSpeed mode it never crosses a stage boundary;
        /// TargetDepth trips use the base rule, and any other mode throws.
        /// </summary>
        public override TimeSpan GetNextStep(TimeSpan aAtTime, TimeSpan aRequired)
        {
            if (Mode == TrippingMode.ConstantSpeed) return base.GetNextStep(aAtTime, aRequired);

            if (Mode == TrippingMode.FloatSpeed)
            {
                if (Modes.Count == 0) return TimeSpan.Zero;

                if (aAtTime >= _OperationDuration) return TimeSpan.Zero;
                TimeSpan at = aAtTime;
                SpeedMode mode = GetActiveMode(ref aAtTime);

                // At an exact stage end the remaining time would be zero and the step would stall.
                // One tick is therefore added to move into the next stage, counted from its start.
                // Example: stages of 60 s and 120 s at time 60 s give the second stage and a step
                // of min(120 s, aRequired).
                if (mode != null && aAtTime == mode._Duration)
                {
                    at = at + TimeSpan.FromTicks(1);
                    mode = GetActiveMode(ref at);
                    aAtTime = TimeSpan.Zero;
                }
                
                if(mode == null) return TimeSpan.Zero;

                // Remaining time in the current stage, capped by the requested step.
                return TimeSpan.FromSeconds(Math.Min((mode._Duration - aAtTime).TotalSeconds, aRequired.TotalSeconds));
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Bit depth at a time since the trip started, rounded to two decimals and clamped so it
        /// never passes the target; at or after the duration it is the target itself.
        /// </summary>
        public override double GetBitPosition(TimeSpan aAtTime)
        {
            if (aAtTime >= OperationDuration) return _ToDepth;

            double from = _FromDepth;
            double to = _ToDepth;
            double velocity = _RunningSpeed;

            // In FloatSpeed the motion restarts at the active stage's near end, using that stage's
            // velocity and the time inside the stage from GetActiveMode.
            if (Mode == TrippingMode.FloatSpeed)
            {
                var mode = GetActiveMode(ref aAtTime);
                from = Direction == TrippingDirection.Lowering ? mode._Top : mode._Bottom;
                to = Direction == TrippingDirection.Lowering ? mode._Bottom : mode._Top;
                velocity = mode._Velocity;
            }

			// Speed is per minute, and the sign of to - from gives the direction. Example:
			// lowering from 1000 to 1500 at 10 per minute gives 1030 after 3 min. Equal depths
			// give sign 0, so the bit stays at the start.
			double position = Math.Round(from + aAtTime.TotalMinutes * velocity * Math.Sign(to - from), 2);
            // Min when going down and Max otherwise keep rounding or a late time from carrying the
            // bit beyond the target or stage end.
            if (Direction == TrippingDirection.Lowering) return Math.Min(to, position);
            return Math.Max(to, position);
        }

        [Browsable(false)]
        public TrippingMode _Mode { get; set; }

        [NotMapped]
        public TrippingMode Mode 
        {
            get { return _Mode; }
            set { SetValue(Mode, value, v => _Mode = v); }
        }

        /// <summary>
        /// Derived from the two depths on every read and never stored; equal depths give
        /// Unidentified.
        /// </summary>
        public TrippingDirection Direction
        {
            get
            {
                if (_FromDepth < _ToDepth) return TrippingDirection.Lowering;
                if (_FromDepth > _ToDepth) return TrippingDirection.Pulling;
                return TrippingDirection.Unidentified;
            }
        }

        /// <summary>
        /// Backing collection mapped by Entity Framework; read it through Modes so the stages are
        /// loaded first.
        /// </summary>
        public EFList<Tripping, SpeedMode> _Modes { get; private set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Modes")]
        [CustomValidation(typeof(Tripping), "Modes_Interval")]
        public EFList<Tripping, SpeedMode> Modes
        {
            get
            {
                _Modes.LoadData();
                return _Modes;
            }
        }

        /// <summary>
        /// The trip as a depth interval: the shallower and deeper of the two depths whatever the
        /// direction, used for the first stage's top and the stage bottom checks.
        /// </summary>
        double IDepthInterval._Top
        {
            get { return Math.Min(_FromDepth, _ToDepth); }
        }

        double IDepthInterval._Bottom
        {
            get { return Math.Max(_FromDepth, _ToDepth); }
        }
        #endregion


        /// <summary>
        /// The target must lie between zero and the hole's final depth and differ from the start
        /// depth; the second check is skipped while the stored depths are equal.
        /// </summary>
        public static ValidationResult ToDepth_Range(double value, ValidationContext context)
        {
            var obj = context.ObjectInstance as Tripping;

            if (value > obj.FinalDepth || value < 0) return new ValidationResult(Resources.ToDepthGreaterZeroAndLessHoleDepth);

            if (value == obj.FromDepth && obj.Direction != TrippingDirection.Unidentified) return new ValidationResult(Resources.ToDepthAndFromDepthShouldBeDifferent);

            return null;
        }

        public static ValidationResult Modes_Interval(EFList<Tripping, SpeedMode> value, ValidationContext context)
        {
            // Skipped when validation runs from the context. Otherwise it applies the same stage
            // rules as CheckModes to display-unit values and returns a result instead of throwing.
            if (CustomEFObject.ValidatingByContext) return ValidationResult.Success;

            var obj = context.ObjectInstance as Tripping;
            if (obj.Mode != TrippingMode.FloatSpeed) return null;

            if (obj._FromDepth == obj._ToDepth && obj._Modes.Count == 0) return new ValidationResult(Resources.ToDepthAndFromDepthShouldBeDifferent);

            if (obj._Modes.Count == 0) return new ValidationResult(Resources.RunningModesAreNotSpecified);

            double from = Math.Min(obj.FromDepth, obj.ToDepth);
            double to = Math.Max(obj.FromDepth, obj.ToDepth);

            if (from >= obj.Modes.FirstOrDefault().Bottom || to != obj.Modes.LastOrDefault().Bottom) return new ValidationResult(Resources.RunningModesConflictWithTrippingDepths);

            return null;
        }

        public static ValidationResult RunningSpeed_Range(double value, ValidationContext context)
        {
            var obj = context.ObjectInstance as Tripping;
            // Running speed matters only in TargetDepth mode, and a zero-length trip may keep a
            // zero speed.
            if (obj.Mode != TrippingMode.ConstantSpeed) return null;

            if(obj._RunningSpeed <= 0 && obj.Direction!= TrippingDirection.Unidentified)
                return new ValidationResult(Resources.RunningSpeedShouldBeGreaterThanZero);
            return null;
        }

        /// <summary>
        /// New trips default to staged speeds.
        /// </summary>
        public override void FillNew()
        {
            base.FillNew();
            Mode = TrippingMode.FloatSpeed;
        }

        #region Notification

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);

            // A new target moves the first stage's top and the required last bottom, so the stage
            // list is reset; in SpeedModes that reset also re-announces OperationDuration.
            if (aProperty.PropertyName.Equals("ToDepth"))
            {
                Modes.OnListChanged(System.ComponentModel.ListChangedType.Reset, -1); //The depth is changed
            }
        }
        #endregion

        public override string Description
        {
            get
            {
                // Formats the start and target depths with the current depth unit symbol.
                return String.Format(Resources.FromDepthToDepth_F4, Domain.GetCurrentOUMSymbol(Context, MeasureType.Depth), this.FromDepth, this.ToDepth);
            }
        }

        public override string OperationName
        {
            get
            {
                return Resources.Tripping;
            }
        }

        /// <summary>
        /// Copies this trip's speed, flow rate and column end into the simulator's parameters for
        /// the current step.
        /// </summary>
        internal override void Write(DrillingParameters aDrillingParameters)
        {
            aDrillingParameters._ColumnSpeed = _RunningSpeed;
            aDrillingParameters._FlowRate = _FlowRate;
            aDrillingParameters._ColumnSpeed = _RunningSpeed;
            aDrillingParameters._ColumnEnd = _ColumnEnd;

            // With stages, the speed comes from the stage active at the simulation position,
            // measured from this operation's start, instead of the single running speed.
            if (this.Mode == TrippingMode.FloatSpeed && this.DrillingProcess is SimulationProcess)
            {
                TimeSpan position = (this.DrillingProcess as SimulationProcess).Position - (this.DrillingProcess as SimulationProcess).ActiveOperationStartTime;
                var mode = GetActiveMode(ref position);
                aDrillingParameters._ColumnSpeed = mode._Velocity;
            }

            // Speeds are kept unsigned, and the sign is added here: positive when lowering,
            // negative when pulling, zero when the depths are equal.
            aDrillingParameters._ColumnSpeed *= Math.Sign(this._ToDepth - this._FromDepth);
        }


        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        public double FlowRate
        {
            get
            {
                return GetMeasured(() => _FlowRate, MeasureType.FlowRate);
            }
            set
            {
                SetMeasured(FlowRate, value, v => _FlowRate = v, MeasureType.FlowRate);
            }
        }

        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get { return _ColumnEnd; }
            set { SetValue(_ColumnEnd, value, v => _ColumnEnd = v); }
        }


        public override void UpdateHoleCleaning(DepthData aData, SimulationProcess aSimulationProcess)
        {
            //nothing for tripping operation
        }
    }
    /// <summary>
    /// Common part of one speed stage: a stored bottom and velocity, with the top supplied by the
    /// subclass, from which the stage's duration follows.
    /// </summary>
    [DisplayNameRes(typeof(Resources), "TrippingMode")]
    public abstract class BaseTrippingMode : CustomEFObject, System.IComparable<BaseTrippingMode>
    {
        #region Top

        [NotMapped, Browsable(false)]
        public abstract double _Top { get; }



        [Browsable(false)]
        public double _Velocity { get; set; }

        [NotMapped]
        [GreaterThan(0.0)]
        [DisplayNameRes(typeof(Resources), "Velocity")]
        public double Velocity
        {
            get
            {
                return GetMeasured(_Velocity, MeasureType.MPS);
            }
            set
            {
                SetMeasured(Velocity, value, v => _Velocity = v, MeasureType.MPS);
            }
        }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Top")]
        public double Top
        {
            get
            {
                return GetMeasured(_Top);
            }
        }

        #endregion

        #region Bottom

        /// <summary>
        /// Unique together with OwnerId (this is index column 2, after the owner), so one trip
        /// cannot have two stages ending at the same depth.
        /// </summary>
        [Browsable(false), Index("IX_TrippingStage_Bottom", 2, IsUnique = true)]
        public double _Bottom { get; set; }

        [NotMapped]
        [CustomValidation(typeof(SpeedModeValidator), "BottomInInterval")]
        [DisplayNameRes(typeof(Resources), "Bottom")]
        public double Bottom
        {
            get
            {
                return GetMeasured(_Bottom);
            }
            set
            {
                SetMeasured(Bottom, value, v => _Bottom = v);
            }
        }

        #endregion

        #region Duration

        /// <summary>
        /// Zero when the velocity is not positive or the bottom fails ValidateBottom; otherwise
        /// length over velocity in whole seconds. Example: top 1200, bottom 1500 at 15 per minute
        /// gives 300 / 15 * 60 = 1200 s.
        /// </summary>
        [Browsable(false)]
        public TimeSpan _Duration
        {
            get 
            {
                if (_Velocity <= 0 || SpeedModeValidator.BottomInInterval(Bottom, new ValidationContext(this, null, null)) != null) return TimeSpan.Zero;

                return TimeSpan.FromSeconds(Math.Round((_Bottom - _Top) / _Velocity * 60, 0));
            }
        }

        [DisplayNameRes(typeof(Resources), "Duration")]
        public TimeSpan Duration
        {
            get { return _Duration; }
        }
        #endregion




        /// <summary>
        /// Orders stages by bottom depth alone.
        /// </summary>
        public int CompareTo(BaseTrippingMode other)
        {
            return _Bottom.CompareTo(other._Bottom);
        }

        /// <summary>
        /// Shows the interval and velocity as top - bottom unit x velocity unit.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} - {1} {2} x {3} {4}", this.Top, this.Bottom, Domain.GetCurrentOUMSymbol(null, MeasureType.Depth), this.Velocity, Domain.GetCurrentOUMSymbol(null, MeasureType.MPS));
        }


        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        public double FlowRate
        {
            get
            {
                return GetMeasured(_FlowRate, MeasureType.FlowRate);
            }
            set
            {
                SetMeasured(FlowRate, value, v => _FlowRate = v, MeasureType.FlowRate);
            }
        }
    }
    /// <summary>
    /// Binds a stage to an owner T that is also a depth interval and keeps the stage in that
    /// owner's list; U is the concrete stage type.
    /// </summary>
    public abstract class CustomTrippingMode<T, U> : BaseTrippingMode where T : CustomEFObject, IDepthInterval where U :  CustomTrippingMode<T, U>, new()
    {
        protected static Expression<Func<U, T>> ownerProperty = (t) => t.Owner;

        [NotMapped]
        public EFOwnership<T, U> _Owner { get; protected set; }

        #region Owner

        /// <summary>
        /// First column of the unique index shared with _Bottom; the value lives in the ownership
        /// helper, not in this object.
        /// </summary>
        [Index("IX_TrippingStage_Bottom", 1, IsUnique = true), Browsable(false)]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        public T Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }
        #endregion

        #region Top
        [NotMapped, Browsable(false)]
        public override double _Top
        {
            get
            {
                // A stage without an owner starts at zero. The first stage starts at the owner's
                // shallower depth and each later one at its predecessor's bottom, so the stages
                // cover the owner's interval without gaps.
                if (Owner == null) return 0;
                if (_Owner.List.FirstOrDefault() == ((U)(CustomEFObject)this))
                    return ((IDepthInterval)Owner)._Top;

                return _Owner.List[_Owner.List.IndexOf(this as U) - 1]._Bottom;
            }
        }
        #endregion

        #region Notification

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (Owner == null) return;
            // A moved bottom is handed to the list's UpdatePosition, since stage order and every
            // later stage's top depend on it; any change is then passed to the owner under the
            // name All.
            if (aProperty.PropertyName.Equals("Bottom"))
            {
                (_Owner.List as IEFList).UpdatePosition(this, true); //position was changed
            }
            this.Owner._PropertyChanged("All");
        }

        #endregion

        /// <summary>
        /// Проверяет границу таблицы
        /// </summary>
        public ValidationResult ValidateBottom(double value)
        {
            // The stored bottom must lie below the stage's top; the owner's deeper end is then
            // converted to display units for comparison with value.
            if (_Bottom <= _Top) return new ValidationResult(Resources.BottomShouldBeGreaterThanTop);
            if (Owner == null) return null;
            double ownerBottom = Math.Max(((IDepthInterval)Owner)._Top, ((IDepthInterval)Owner)._Bottom);
            ownerBottom = UnitSystem.FromSource(ownerBottom, (long)MeasureType.Depth);

            // Only the last stage must reach the owner's deeper end, and no stage may go past it.
            // Example: for a trip to 1500, a last bottom of 1400 fails the first rule and any
            // bottom of 1600 fails the second.
            if (value < ownerBottom && _Owner.List.LastOrDefault() == ((U)(CustomEFObject)this))
                return new ValidationResult(String.Format(Resources.BottomLastModeShouldBeEqual_F1, ownerBottom));

            if (value > ownerBottom) return new ValidationResult(String.Format(Resources.BottomOfModeShouldNotBeGreaterThan_F1, ownerBottom));

            return null;
        }
    }
    /// <summary>
    /// Lets the CustomValidation attribute on Bottom reach the generic ValidateBottom through
    /// reflection. The validated object must declare a public ValidateBottom(double) returning
    /// ValidationResult, or GetMethod returns null and the Invoke call throws.
    /// </summary>
    public static class SpeedModeValidator
    {
        public static ValidationResult BottomInInterval(double value, ValidationContext context)
        {
            object obj = context.ObjectInstance;
            return obj.GetType().GetMethod("ValidateBottom").Invoke(obj, new object[] { value }) as ValidationResult;
        }
    }

    /// <summary>
    /// Concrete stage of a Tripping; its constructor wires the ownership to the trip's Modes list.
    /// </summary>
    public class SpeedMode : CustomTrippingMode<Tripping, SpeedMode>
    {
        public SpeedMode()
            : base()
        {
            _Owner = new EFOwnership<Tripping, SpeedMode>(this, ownerProperty, (t) => t.Modes);
        }
    }

    public class SpeedModes : EFList<Tripping, SpeedMode>
    {
        public SpeedModes(Tripping aOwner)
            : base(aOwner, tsProperty, (t, v) => t.Owner = v)
        {
        }

        /// <summary>
        /// A new stage starts out ending at the trip's deeper end, so a single added stage already
        /// meets the last-bottom rule.
        /// </summary>
        protected override void FillNew(SpeedMode aChild)
        {
            aChild._Bottom = Math.Max(this.Owner._ToDepth, this.Owner._FromDepth);
        }

        public override void OnListChanged(System.ComponentModel.ListChangedType aChangedType, int aIndex)
        {
            // Any list change alters the summed stage durations, so OperationDuration is announced
            // before the base handling.
            Owner._PropertyChanged("OperationDuration");
            base.OnListChanged(aChangedType, aIndex);
        }


        /// <summary>
        /// Points Entity Framework's collection mapping at the backing _Modes rather than the
        /// loading Modes property.
        /// </summary>
        private static Expression<Func<Tripping, ICollection<SpeedMode>>> tsProperty = (t) => t._Modes;


    }
}
