/*
 * Describes pumping stages, each starting once a cumulative pumped volume (TurnOnAfter) is reached
 * and running at a flow rate. A stage's volume runs until the next stage's start, or until the
 * owner's total for the last stage. Strokes, strokes per minute and duration are derived from that
 * volume and from the owner's pump output. Number ranks stages by their start. CustomPumpingMode
 * adds the typed owner link and notifications for derived values, and PumpingMode binds it to
 * Displacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using EFCore.ValidationExt;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using CalcLibrary;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "PumpingMode")]
    public abstract class BasePumpingMode : CustomEFObject, IComparable<BasePumpingMode>
    {
        [Browsable(false)]
        public double _TurnOnAfter { get; set; }
        [NotMapped]
        [CustomValidation(typeof(BasePumpingMode), "CV_TurnOnAfter")]
        [DisplayNameRes(typeof(Resources), "TurnOnAfter")]
        [DescriptionRes(typeof(Resources), "TurnOnAfter_Desc")]
        public double TurnOnAfter { get { return this.GetMeasured(_TurnOnAfter, 5000); } set { this.SetMeasured(TurnOnAfter, value, v => _TurnOnAfter = v, 5000); } }

        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped]
        [GreaterThan(0d)]
        [DisplayNameRes(typeof(Resources), "FlowRate")]
        public double FlowRate { get { return this.GetMeasured(_FlowRate, 17000); } set { this.SetMeasured(FlowRate, value, v => _FlowRate = v, 17000); } }
        public double GetVolumeToBePumped()
        {
            var lPMs = this.GetOwnerList();
            if (lPMs != null)
            {
                // Takes the first later-starting entry in list order. Example with starts 0, 20,
                // 50 and an owner total of 80: the stages get 20, 30 and 30.
                var lNextPartStage = (lPMs as IEnumerable<BasePumpingMode>).FirstOrDefault(t => t._TurnOnAfter > this._TurnOnAfter);
                if (lNextPartStage != null)
                    return lNextPartStage._TurnOnAfter - this._TurnOnAfter;
                else
                {
                    var lOwner = this.GetOwner();
                    if ((lOwner as IPumpingModeOwner) != null)
                    {
                        // A start beyond the owner's total yields 0 instead of a negative volume.
                        return Math.Max(0, (lOwner as IPumpingModeOwner)._VolumeToBePumped - this._TurnOnAfter);
                    }
                    else
                        return 0;
                }
            }
            else
                return 0;
        }
        [Browsable(false)]
        public double _VolumeToBePumped { get { return GetCalculated(this.GetVolumeToBePumped) ?? 0; } }
        [DisplayNameRes(typeof(Resources), "VolumeToBePumped")]
        [DescriptionRes(typeof(Resources), "VolumeToBePumped_PM_Desc")]
        public double VolumeToBePumped { get { return this.GetMeasured(_VolumeToBePumped, 5000); } }

        public int GetStrokes()
        {
            var lOwner = this.GetOwner();
            if (!(lOwner is IPumpingModeOwner))
                return 0;

            // The /1000 scaling is applied before dividing; a zero or negative output raises an
            // error instead of dividing by it.
            double lPumpsOutputPerStroke = (lOwner as IPumpingModeOwner)._PumpsOutputPerStroke / 1000;

            if (lPumpsOutputPerStroke <= 0)
                throw new ApplicationException(Resources.PumpsOutputShouldBeGreaterThanZero);

            // Rounds up so that partial strokes count. Example: 10 units at 0.05 per stroke gives
            // 200 strokes, and 10.01 units gives 201.
            return Convert.ToInt32(Math.Ceiling(GetVolumeToBePumped() / lPumpsOutputPerStroke));
        }
        [Browsable(false)]
        public int? _Strokes { get { return GetCalculated(this.GetStrokes); } }
        [DisplayNameRes(typeof(Resources), "Strokes")]
        public int? Strokes { get { return _Strokes; } }

        public int GetStrokesPerMin()
        {
            var lOwner = this.GetOwner();
            if (!(lOwner is IPumpingModeOwner))
                return 0;

            double lPumpsOutputPerStroke = (lOwner as IPumpingModeOwner)._PumpsOutputPerStroke / 1000;
            if (lPumpsOutputPerStroke <= 0)
                throw new ApplicationException(Resources.PumpsOutputShouldBeGreaterThanZero);

            // Like GetStrokes, but divides the flow rate instead of the volume, rounding up.
            return Convert.ToInt32(Math.Ceiling(_FlowRate / lPumpsOutputPerStroke));
        }
        [Browsable(false)]
        public int? _StrokesPerMin { get { return GetCalculated(this.GetStrokesPerMin); } }
        [DisplayNameRes(typeof(Resources), "StrokesPerMin")]
        public int? StrokesPerMin { get { return _StrokesPerMin; } }

        public TimeSpan GetDuration()
        {
            double lFlowRate = _FlowRate;
            if (lFlowRate <= 0)
                throw new ApplicationException(Resources.FlowRateShouldBeGreaterThanZero);
            // Minutes of pumping converted to whole seconds. Example: 30 units at 2 units/min
            // gives 15 min, which is 900 s.
            return TimeSpan.FromSeconds(Math.Round(GetVolumeToBePumped() / lFlowRate * 60));
        }
        [Browsable(false)]
        public TimeSpan _Duration { get { return GetCalculated(this.GetDuration) ?? TimeSpan.Zero; } }
        [DisplayNameRes(typeof(Resources), "Duration")]
        public TimeSpan Duration { get { return _Duration; } }

        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Position")]
        public int Number
        {
            get
            {
                var lPMs = this.GetOwnerList();
                if (lPMs != null)
                    return (lPMs as IEnumerable<BasePumpingMode>).Count(t => t._TurnOnAfter < this._TurnOnAfter) + 1;
                else
                    return 0;
            }
        }

        public static BasePumpingMode GetActiveMode(IEnumerable<BasePumpingMode> aModes, double aPumpedVolume)
        {
            // Inclusive test, so a stage becomes active exactly when the pumped volume reaches its
            // start.
            return aModes.LastOrDefault(t => t._TurnOnAfter <= aPumpedVolume);
        }
        public override string ToString()
        {
            return string.Format("{0} - {1}", Resources.Stage, Number);
        }

        [DisplayNameRes(typeof(Resources), "Description")]
        public string Description
        {
            get
            {              
                // The first stage is described by its starting rate alone. Later stages also state
                // the volume at which they switch on.
                if (Number == 1)
                    return string.Format(Resources.StartOperationWithFlowRate_F2, FlowRate, Domain.GetCurrentOUMSymbol(null, 17000));
                else
                    return string.Format(Resources.PumpAtRate_F4, FlowRate, Domain.GetCurrentOUMSymbol(null, 17000), TurnOnAfter, Domain.GetCurrentOUMSymbol(null, 5000));
            }
        }
        public int CompareTo(BasePumpingMode other)
        {
            return this._TurnOnAfter.CompareTo(other._TurnOnAfter);
        }
        public static ValidationResult CV_TurnOnAfter(double value, ValidationContext context)
        {
            BasePumpingMode aBasePumpingMode = context.ObjectInstance as BasePumpingMode;
            IPumpingModeOwner aPumpingModeOwner = aBasePumpingMode.GetOwner() as IPumpingModeOwner;
            // A stage must start below the owner's total volume. Stages whose owner is not an
            // IPumpingModeOwner always pass.
            if (aPumpingModeOwner != null && aBasePumpingMode._TurnOnAfter >= aPumpingModeOwner._VolumeToBePumped)
                return new ValidationResult(Resources.LatePMStart);
            return null;
        }
    }

    public abstract class CustomPumpingMode<T, U> : BasePumpingMode
        where T : CustomEFObject, IPumpingModeOwner
        where U : CustomPumpingMode<T, U>, new()
    {
        /// <summary>
        /// Being static in a generic class, each closed type such as PumpingMode has its own copy
        /// of this expression.
        /// </summary>
        protected static Expression<Func<U, T>> ownerProperty = t => t.Owner;
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<T, U> _Owner { get; protected set; }
        [Browsable(false)]
        public long? OwnerId
        {
            get
            {
                return _Owner.OwnerId;
            }
            set
            {
                _Owner.OwnerId = value;
            }
        }
        [Browsable(false)]
        public T Owner
        {
            get
            {
                return _Owner.Owner;
            }
            set
            {
                _Owner.Owner = value;
            }
        }

        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (!notificationsLocked)
            {
                // Duration, Strokes and StrokesPerMin are all derived from TurnOnAfter and
                // FlowRate, so they are re-raised whenever either changes, unless notifications
                // are locked.
                if (aProperty.PropertyName.Equals("TurnOnAfter") || aProperty.PropertyName.Equals("FlowRate"))
                {
                    this._PropertyChanged(new SkipItemChanged("Duration"));
                    this._PropertyChanged(new SkipItemChanged("Strokes"));
                    this._PropertyChanged(new SkipItemChanged("StrokesPerMin"));
                }
            }
        }
    }

    public class PumpingMode : CustomPumpingMode<Displacement, PumpingMode>
    {
        public PumpingMode()
        {
            this._Owner = new EFOwnership<Displacement, PumpingMode>(this, ownerProperty, t => t.Modes);
        }

        /// <summary>
        /// Also tells the owning displacement about the change, since the total duration and the
        /// neighbouring stages' volumes depend on this stage's start and rate.
        /// </summary>
        public override void _PropertyChanged(System.ComponentModel.PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (!notificationsLocked)
            {
                if (aProperty.PropertyName.Equals("TurnOnAfter") || aProperty.PropertyName.Equals("FlowRate"))
                {
                    if (Owner != null)
                    {
                        Owner._PropertyChanged(new SkipItemChanged("OperationDuration"));
                        Owner._PropertyChanged(new SkipItemChanged("Modes"));
                    }
                }
            }
        }
    }
}
