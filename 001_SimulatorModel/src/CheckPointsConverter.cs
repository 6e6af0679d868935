/*
 * Derives pressure loss from a table of user-entered check points, each pairing a flow rate with a
 * pressure loss, by interpolating at the requested flow rate. Rheology, mud weight and Fann
 * readings are ignored. The converter owns the points in an EFList whose ListChanged event raises
 * a Description change, so the summary text refreshes when points are added, removed or edited.
 * Each FlowRateCheckPoint belongs to one converter, stores both values in base units, must have
 * positive values, and sorts by flow rate.
 */
using CalcLibrary.Hydraulic;
using EFCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SimulatorModel
{
    [Table("CheckPointsConverters")]
    [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.CheckPoints))]
    public class CheckPointsConverter : CustomPressureLossConverter
    {
        public CheckPointsConverter()
        {
            _CheckPoints = new EFList<CheckPointsConverter, FlowRateCheckPoint>(this, childsProperty, ownerSetter);
            // Subscribed in the constructor, so every instance reports Description changes from
            // the start.
            _CheckPoints.ListChanged += _CheckPoints_ListChanged;
        }

        private void _CheckPoints_ListChanged(object sender, ListChangedEventArgs e)
        {
            _PropertyChanged(nameof(Description));
        }

        [Browsable(false)]
        public EFList<CheckPointsConverter, FlowRateCheckPoint> _CheckPoints { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.CheckPoints))]
        [ListIsEmpty]
        public EFList<CheckPointsConverter, FlowRateCheckPoint> CheckPoints
        {
            // Loads the stored points on every access before returning the list; code that reads
            // _CheckPoints directly skips this load.
            get { _CheckPoints.LoadData(); return _CheckPoints; }
        }

        [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.Description))]
        public override string Description
        {
            get
            {
                // With no points, shows the "values are not specified" message naming check
                // points. Otherwise it joins each point's text with "; ", so two points read
                // "first; second".
                return CheckPoints.Count == 0 ? string.Format(EFCore.Properties.Resources.ValuesAreNotSpecified_F1,
                        SimulatorModel.Properties.Resources.CheckPoints) : string.Join("; ", CheckPoints);
            }
        }

        public override double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight,
            IRPMData aFannReadings)
        {
            // A zero or negative flow rate gives no loss and skips the table.
            if (aFlowRate <= 0)
                return 0;
            // Interpolates over the base-unit fields, so aFlowRate must also be in base units.
            double lResult = CheckPoints.GetIntermediate(t => t._FlowRate, t => t._PressureLoss, aFlowRate);
            // Negative interpolated values are clamped, so a result of -5 returns 0.
            return Math.Max(0, lResult);
        }

        private static System.Linq.Expressions.Expression<Func<CheckPointsConverter, System.Collections.Generic.ICollection<FlowRateCheckPoint>>>
                    childsProperty = t => t._CheckPoints;

        private static Action<FlowRateCheckPoint, CheckPointsConverter> ownerSetter = (t, v) => { t.Owner = v; };
    }

    [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.CheckPoint))]
    public class FlowRateCheckPoint : CustomEFObject, IComparable<FlowRateCheckPoint>
    {
        public FlowRateCheckPoint()
        {
            _Owner = new EFOwnership<CheckPointsConverter, FlowRateCheckPoint>(this, ownerProperty, childsListProperty);
        }

        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }

        /// <summary>
        /// Владалец, ссылка на объект, содержащий этот и остальные объекты EF
        /// </summary>
        [NotMapped]
        public EFOwnership<CheckPointsConverter, FlowRateCheckPoint> _Owner { get; private set; }
        /// <summary>
        /// Ссылка на соответствующий владелец
        /// </summary>
        public CheckPointsConverter Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        [Browsable(false)]
        public double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        [EFCore.ValidationExt.GreaterThanAttribute(0d)]
        public double FlowRate
        {
            get { return GetMeasured(_FlowRate, SimulatorContext.DomainIds.FlowRate); }
            set { SetMeasured(FlowRate, value, (double v) => { _FlowRate = v; }, SimulatorContext.DomainIds.FlowRate); }
        }
        [Browsable(false)]
        public double _PressureLoss { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureLosses")]
        [EFCore.ValidationExt.GreaterThanAttribute(0d)]
        public double PressureLoss
        {
            get { return GetMeasured(_PressureLoss, SimulatorContext.DomainIds.Pressure); }
            set { SetMeasured(PressureLoss, value, (double v) => { _PressureLoss = v; }, SimulatorContext.DomainIds.Pressure); }
        }

        private static System.Linq.Expressions.Expression<Func<FlowRateCheckPoint, CheckPointsConverter>>
            ownerProperty =  t => t.Owner;

        private static Func<CheckPointsConverter, System.Collections.Generic.IList<FlowRateCheckPoint>>
            childsListProperty = t => t._CheckPoints;

        /// <summary>
        /// Orders points by base-unit flow rate; the other point must not be null.
        /// </summary>
        public int CompareTo(FlowRateCheckPoint other)
        {
            return _FlowRate.CompareTo(other._FlowRate);
        }

        /// <summary>
        /// Shows pressure loss and flow rate in current display units, each with its unit symbol,
        /// through a four-argument resource pattern.
        /// </summary>
        public override string ToString()
        {
            return string.Format(SimulatorModel.Properties.Resources.ValueAtValue_F4, PressureLoss,
                Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.Pressure), FlowRate, Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.FlowRate));
        }
    }
}
