/*
 * Drilling operation that moves the bit from FromDepth, which is the bit position at the
 * operation's start, to ToDepth; the direction follows the sign of the difference. In
 * ConstantSpeed mode a single running speed covers the whole run. In FloatSpeed mode the run is
 * split into SpeedModes that tile the range between the shallower and deeper ends. Elapsed time is
 * mapped to a mode by walking the modes in travel order, which is reversed when pulling.
 * GetNextStep, GetBitPosition and Write all rely on that mapping, and CheckModes and
 * Modes_Interval require that the modes match the depths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.ComponentModel;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes("Tripping", ResType = typeof(Properties.Resources))]
    [Table("DO_Tripping")]
    public class Tripping : DrillingOperation, IDepthInterval
    {
        #region Constructors
        public Tripping()
            : base()
        {
            _Modes = new SpeedModes(this);
        }
        #endregion

        #region Properties TrippingMode
        [Browsable(false)]
        [NotMapped]
        public virtual double _FromDepth { get { return base.GetBitPosition(TimeSpan.Zero); } }//Bit position at the beginning of the operation

        [DisplayNameRes("FromDepth", ResType = typeof(Resources))]
        [NotMapped]
        public double FromDepth { get { return GetMeasured(() => _FromDepth); }}

        [Browsable(false)]
        public double _ToDepth { get; set; }

        [DisplayNameRes("ToDepth", ResType = typeof(Resources))]
        [CustomValidation(typeof(Tripping), "ToDepth_Range")]
        [NotMapped]
        public double ToDepth { get { return GetMeasured(() => _ToDepth); } set { SetMeasured(ToDepth, value, (v => _ToDepth = v)); } }

        [Browsable(false)]
        public double _RunningSpeed { get; set; } 

        [DisplayNameRes("RunningSpeed", ResType = typeof(Properties.Resources))]
        [CustomValidation(typeof(Tripping), "RunningSpeed_Range")]
        [NotMapped]
        public double RunningSpeed { get { return GetMeasured(() => _RunningSpeed, 19000); } set { SetMeasured(RunningSpeed, value, (v => _RunningSpeed = v), 19000); } }


        public override TimeSpan _OperationDuration
        {
            get
            {
                if (Mode == TrippingMode.FloatSpeed)
                    return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds));
                else
                {
                    if (_RunningSpeed <= 0) return TimeSpan.Zero;
                    // For example, going from 1000 to 400 at speed 20 takes 600 / 20 = 30 minutes,
                    // which is 1800 seconds.
                    return TimeSpan.FromSeconds(Math.Round(Math.Abs(_ToDepth-_FromDepth) / _RunningSpeed * 60));
                }
            }
        }
        #endregion

        #region Modes
        public void CheckModes()
        {
            if (Mode != TrippingMode.FloatSpeed) return;
            if (_FromDepth == _ToDepth && _Modes.Count == 0) throw new ApplicationException(Properties.Resources.DepthesFromAndToEqual);
            if (_Modes.Count == 0) throw new ApplicationException(Properties.Resources.RunningModesAreNotSpecified);
            double _top = Math.Min(_FromDepth, _ToDepth), _bottom = Math.Max(_FromDepth, _ToDepth);
            // For example, going from 1000 to 400 gives top 400 and bottom 1000. Mode bottoms 600
            // and 1000 pass, while a last bottom of 950 or a first bottom of 400 throws. The
            // bottom check uses exact equality.
            if ((_top >= _Modes.FirstOrDefault()._Bottom) || (_bottom != Modes.LastOrDefault(). _Bottom))
                throw new ApplicationException(Properties.Resources.RunningModesConflictWithTrippingDepths);
        }

        /// <summary>
        /// Subtracts the durations of the modes already passed, so on return aAtTime holds the time
        /// spent inside the returned mode. A time exactly at a mode's end still returns that mode.
        /// A time past every mode returns the last one with the leftover time, and an empty list
        /// returns null. For example, with durations of 600 and 900 seconds, lowering at 700
        /// seconds returns the second mode with 100 seconds.
        /// </summary>
        private SpeedMode GetActiveMode(ref TimeSpan aAtTime)
        { 
            List<SpeedMode> lModes = Modes.ToList();
            if (Direction == TrippingDirection.Pulling) lModes.Reverse();
            foreach (SpeedMode t in lModes)
            {
                if (aAtTime <= t._Duration) return t;
                else aAtTime = aAtTime - t._Duration;
            }
            return lModes.LastOrDefault();
        }

        public override TimeSpan GetNextStep(TimeSpan aAtTime, TimeSpan aRequired)
        {
            // Any mode other than ConstantSpeed and FloatSpeed throws NotSupportedException.
            if (Mode == TrippingMode.ConstantSpeed) return base.GetNextStep(aAtTime, aRequired);
            else if (Mode == TrippingMode.FloatSpeed)
            {
                if (Modes.Count == 0) return TimeSpan.Zero;
                if (aAtTime >= _OperationDuration) return TimeSpan.Zero;//Working time is out

                TimeSpan lPosition = aAtTime;//Time for comparisons
                SpeedMode lActiveMode = GetActiveMode(ref aAtTime);//0 at the start of run of the last mode
                // At a mode boundary, GetActiveMode returns the finished mode with no time left.
                // Adding one tick moves the lookup into the next mode, and the offset is reset to
                // zero. For example, with durations of 600 and 900 seconds at exactly 600 seconds,
                // the step becomes the second mode's full 900 seconds, capped by aRequired.
                if (lActiveMode != null && aAtTime == lActiveMode._Duration)//At the end of previous run of last mode
                {
                    lPosition = lPosition.Add(TimeSpan.FromTicks(1)); //Switch to next run of new mode
                    lActiveMode = GetActiveMode(ref lPosition);//0 at the start of run of a new mode
                    aAtTime = TimeSpan.Zero;
                }

                if (lActiveMode == null) return TimeSpan.Zero;//No modes left
                else return TimeSpan.FromSeconds(Math.Min((lActiveMode._Duration - aAtTime).TotalSeconds, aRequired.TotalSeconds));
            }
            else
                throw new NotSupportedException();
        }

        public override double GetBitPosition(TimeSpan aAtTime)
        {
            if (aAtTime >= OperationDuration) return _ToDepth;
            double lFrom = _FromDepth, lTo = _ToDepth;
            double velocity = _RunningSpeed;
            if (Mode == TrippingMode.FloatSpeed)
            {
                SpeedMode lActiveMode = GetActiveMode(ref aAtTime);

                // Start and end become the active mode's ends in travel order, and aAtTime is now
                // the offset inside that mode.
                lFrom = Direction == TrippingDirection.Lowering ? lActiveMode._Top : lActiveMode._Bottom;
                lTo = Direction == TrippingDirection.Lowering ? lActiveMode._Bottom : lActiveMode._Top;
                velocity = lActiveMode._Velocity;
            }
            // For example, lowering through a mode from 400 to 700 at velocity 20, five minutes
            // in, gives 400 + 100 = 500. Pulling through the same mode gives 700 - 100 = 600. The
            // result is rounded to two decimals and then clamped so it never overshoots lTo.
            double result = Math.Round(lFrom + aAtTime.TotalMinutes * velocity * Math.Sign(lTo - lFrom), 2);
            if (Direction == TrippingDirection.Lowering)
                return Math.Min(lTo, result);
            else
                return Math.Max(lTo, result);
        }



        #endregion

        #region ITripping Members
        public override string Description { get { return string.Format(Resources.FromDepthToDepth_F4, GetCurrentOUMSymbol(Context), FromDepth, ToDepth); } }
        #endregion

        #region Validators
        public static ValidationResult ToDepth_Range(double value, ValidationContext context)
        {
            Tripping item = context.ObjectInstance as Tripping;
            // ToDepth must lie between 0 and FinalDepth, and it must differ from FromDepth unless
            // the two are already equal, in which case Direction is Unidentified.
            if (value > item.FinalDepth || value < 0)
                return new ValidationResult(Resources.ToDepthGreaterZeroAndLessHoleDepth);
            else if (value == item.FromDepth && item.Direction != TrippingDirection.Unidentified)
                return new ValidationResult(Resources.ToDepthAndFromDepthShouldBeDifferent);
            else return null;
        }

        public static ValidationResult Modes_Interval(EFList<Tripping, SpeedMode> value, ValidationContext context)
        {
            // Skipped while ValidatingByContext is set. Otherwise this follows CheckModes, but it
            // returns results instead of throwing and compares the measured FromDepth, ToDepth and
            // Bottom.
            if (CustomEFObject.ValidatingByContext) return ValidationResult.Success;
            Tripping item = context.ObjectInstance as Tripping;

            if (item.Mode != TrippingMode.FloatSpeed) return null;
            if (item._FromDepth == item._ToDepth && item._Modes.Count == 0) return new ValidationResult(Resources.ToDepthAndFromDepthShouldBeDifferent);
            if (item._Modes.Count == 0) return new ValidationResult(Resources.RunningModesAreNotSpecified);

            double _top = Math.Min(item.FromDepth, item.ToDepth), _bottom = Math.Max(item.FromDepth, item.ToDepth);
            if ((_top >= item.Modes.FirstOrDefault().Bottom) || (_bottom != item.Modes.LastOrDefault().Bottom))
                return new ValidationResult(Resources.RunningModesConflictWithTrippingDepths);
            return null;
        }

        public static ValidationResult RunningSpeed_Range(double value, ValidationContext context)
        {
            Tripping item = context.ObjectInstance as Tripping;

            // Checks the stored speed, and only in ConstantSpeed mode once a direction exists.
            if (item.Mode == TrippingMode.ConstantSpeed && item._RunningSpeed <= 0 && item.Direction != TrippingDirection.Unidentified)
                return new ValidationResult(Resources.RunningSpeedShouldBeGreaterThanZero);
            return null;
        }
        #endregion

        #region Properties TrippingMode
        [Browsable(false)]
        public TrippingMode _Mode { get; set; }//Tripping Mode (FloatSpeed|ConstantSpeed)

        [NotMapped]
        public TrippingMode Mode //Tripping Mode (FloatSpeed|ConstantSpeed)
        {
            get { return _Mode; }
            set { SetValue(Mode, value, v => _Mode = v); }
        }

        public TrippingDirection Direction { get { if (_FromDepth < _ToDepth) return TrippingDirection.Lowering; else if (_FromDepth > _ToDepth) return TrippingDirection.Pulling; return TrippingDirection.Unidentified; } }//Tripping direction (Lowering|Pulling|Unidentified)


        #region Modes
        public EFList<Tripping, SpeedMode> _Modes { get; private set; } //Tripping Modes

        [DisplayNameRes("Modes", ResType = typeof(Properties.Resources))]
        [CustomValidation(typeof(Tripping), "Modes_Interval")]
        [NotMapped]
        public EFList<Tripping, SpeedMode> Modes { get { _Modes.LoadData(); return _Modes; } }//Tripping Modes
        #endregion
        #endregion

        #region IDepthInterval Members
        /// <summary>
        /// The shallower and deeper ends are what the first mode's top and the ValidateBottom limit
        /// read from the owner.
        /// </summary>
        double IDepthInterval._Top { get { return Math.Min(_FromDepth, _ToDepth); } }
        double IDepthInterval._Bottom { get { return Math.Max(_FromDepth, _ToDepth); } }
        #endregion

        #region Overrides
        public override void FillNew()
        {
            base.FillNew();
            Mode = TrippingMode.FloatSpeed;
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (aProperty.PropertyName.Equals("ToDepth"))
            {
                // The modes list is reset so the mode bounds and durations are read again; through
                // SpeedModes this also raises OperationDuration.
                Modes.OnListChanged(System.ComponentModel.ListChangedType.Reset, -1);
            }
        }
        #region Interface members
        public override string OperationName { get { return Resources.Tripping; } }
        #endregion

        #region Other overloads

        /// <summary>
        /// Copies the trip's speed, flow rate and column end into the parameters. The tripping's
        /// own flow rate is used even in FloatSpeed mode.
        /// </summary>
        internal override void Write(DrillingParameters aDrillingParameters)
        {
            aDrillingParameters._ColumnSpeed = _RunningSpeed;
            aDrillingParameters._FlowRate = _FlowRate;
            aDrillingParameters._ColumnSpeed = _RunningSpeed;
            aDrillingParameters._ColumnEnd = _ColumnEnd;

            if (Mode == TrippingMode.FloatSpeed && DrillingProcess is SimulationProcess)
            {
                // The active mode is chosen from the time elapsed since the active operation
                // started in the simulation.
                TimeSpan position = (DrillingProcess as SimulationProcess).Position - (DrillingProcess as SimulationProcess).ActiveOperationStartTime;
                SpeedMode lActiveMode = GetActiveMode(ref position);
                aDrillingParameters._ColumnSpeed = lActiveMode._Velocity;
            }

            // The sign makes the speed negative when pulling and zero when the depths are equal.
            aDrillingParameters._ColumnSpeed *= Math.Sign(_ToDepth - _FromDepth);
        }
        #endregion
        #endregion
    
        #region ITripping Members

        [Browsable(false)]
        public double _FlowRate { get; set; }

        [NotMapped]
        [DisplayNameRes("FlowRate", ResType = typeof(Resources))]
        public double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, 17000); }
            set { SetMeasured(FlowRate, value, v => _FlowRate = v, 17000); }
        }

        [Browsable(false)]
        public ColumnEndType _ColumnEnd { get; set; }

        [NotMapped]
        public ColumnEndType ColumnEnd
        {
            get { return _ColumnEnd; }
            set { SetValue(_ColumnEnd, value, v => _ColumnEnd = v); }
        }

        #endregion
        public override void UpdateHoleCleaning(DepthData aData, SimulationProcess aSimulationProcess)
        {
        }
    }
}
