/*
 * Describes a mud motor by its full-load pressure drop and a table of no-load pressure loss
 * against flow rate, and adds the motor's pressure loss to hydraulics results through
 * ICustomHydraulicData.AddData. AddData reads the current flow rate from the SimulationProcess,
 * takes the no-load loss from the table, and adds the current activity's DifferentialPressure when
 * that property exists and passes its check. PDVsFlowRate rows belong to one MudMotorPerformance
 * through EFOwnership and derive their allowed differential pressure from the owner's full-load
 * drop, so changing that drop resets the row list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Hydraulic;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using CalcLibrary;
using CalcLibrary.Interpolation;
using EFCore.ValidationExt;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "MudMotorPerformance")]
    [DescriptionRes(typeof(Properties.Resources), "MudMotorPerformanceDesc")]
    [Table("DTDS_MudMotorPerformance")]
    [Applicability(5000)]
    public class MudMotorPerformance : DTDataSection, ICustomHydraulicData
    {
        #region With database

        public MudMotorPerformance()
        {
            // Binds the PressureLoss rows to this owner through frDataProperty, setting each row's
            // Owner to this object.
            _PressureLoss = new EFList<MudMotorPerformance, PDVsFlowRate>(this, frDataProperty, (t, v) => t.Owner = v);
        }

        [Browsable(false)]
        public Double _PressureDropFullLoad { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureDropFullLoad")]
        [GreaterThan(0.0)]
        public Double PressureDropFullLoad
        {
            get { return GetMeasured(() => _PressureDropFullLoad, SimulatorContext.DomainIds.Pressure); }
            set { SetMeasured(PressureDropFullLoad, value, (v) => _PressureDropFullLoad = v, SimulatorContext.DomainIds.Pressure); }
        }

        [Browsable(false)]
        public EFList<MudMotorPerformance, PDVsFlowRate> _PressureLoss { get; private set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "PressureLosses")]
        public EFList<MudMotorPerformance, PDVsFlowRate> PressureLoss
        {
            get
            {
                _PressureLoss.LoadData();
                return _PressureLoss;
            }
        }

        /// <summary>
        /// The Reset runs before the base handler because each row's MaxAllowableDiffPressure
        /// depends on PressureDropFullLoad.
        /// </summary>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            if (aProperty.PropertyName.Equals("PressureDropFullLoad"))
            {
                PressureLoss.OnListChanged(ListChangedType.Reset, -1);
            }

            base._PropertyChanged(aProperty);
        }

        #region Property Expressions

        private static System.Linq.Expressions.Expression<Func<MudMotorPerformance, ICollection<PDVsFlowRate>>> frDataProperty = (t) => t._PressureLoss;

        #endregion

        #endregion

        #region ICustomHydraulicData Members

        /// <summary>
        /// Returns without touching aTo when the flow rate is zero or negative. The table part runs
        /// only when the missing-data check on PressureLoss passes; otherwise a warning is raised
        /// and only the flow type is set.
        /// </summary>
        void ICustomHydraulicData.AddData(double aMudWeight, IRPMData aFannReadings, SimulationProcess aSP, HydraulicsData aTo)
        {
            Double flowRate = aSP.DrillingParameters._FlowRate;
            if (flowRate <= 0.0) return;

            aTo._FlowType = FlowType.HighFlowRate;
            if (SimulationError.HandleError(aSP, new MissingDataController(SEType.Warning, this, "PressureLoss"), true) ==
                HandleErrorResult.DataIsCorrect)
            {
                // The branch is chosen by the first row in list order. With that row at flow rate
                // 400 and a current rate of 300, Linear gets the origin and that row as its two
                // points; at 500, GetIntermediate works over all rows, mapping _FlowRate to
                // _NoLoadPL.
                PDVsFlowRate v = PressureLoss.FirstOrDefault();
                if (PressureLoss.FirstOrDefault()._FlowRate > 0.0 && aSP.DrillingParameters._FlowRate < v._FlowRate)
                    aTo._PressureLoss = CalcLibrary.Interpolation.Calculator.Linear(0, 0, v._FlowRate, v._NoLoadPL, flowRate);
                else
                    aTo._PressureLoss = PressureLoss.GetIntermediate(t => t._FlowRate, t => t._NoLoadPL, aSP.DrillingParameters._FlowRate);

                if (aSP.CurrentActivity != null)
                {
                    // Looks up DifferentialPressure by name on the activity's runtime type, so
                    // only activities declaring it add load pressure; the cast unboxes the value,
                    // so the property must be Double.
                    PropertyInfo pi = aSP.CurrentActivity.GetType().GetProperty("DifferentialPressure");
                    if (pi != null)
                    {
                        // The value is read only when the check passes; otherwise the warning notes
                        // that only no-load loss is used.
                        if (SimulationError.HandleError(aSP, new MissingDataController(SEType.Warning, aSP.CurrentActivity, "DifferentialPressure") { DescriptionExt = Properties.Resources.PLNoLoadUsed }, true) ==
                            HandleErrorResult.DataIsCorrect)
                        aTo._PressureLoss += (Double)pi.GetValue(aSP.CurrentActivity, null);
                    }
                }
            }
        }

        #endregion

        public override string Description
        {
            get {
                // Lists each row as flow rate and no-load loss in display form, joined with "; ",
                // and passes the list with the full-load drop and unit symbols to the resource
                // format.
                string pLs = String.Join("; ", PressureLoss.Select(t => String.Format("{0} - {1}", t.FlowRate, t.NoLoadPL)));
                return String.Format(Properties.Resources.MudMotorPerformanceDesc_F5, 
                    PressureDropFullLoad, Domain.GetCurrentOUMSymbol(Context, 9000), 
                    Domain.GetCurrentOUMSymbol(Context, 17000), Domain.GetCurrentOUMSymbol(Context, 9000), pLs); }
        }
    }

    /// <summary>
    /// One point of the motor's no-load pressure-loss curve, ordered by raw flow rate through
    /// CompareTo.
    /// </summary>
    public class PDVsFlowRate : CustomEFObject, IComparable<PDVsFlowRate>
    {
        #region With database

        public PDVsFlowRate()
        {
            // The ownership helper ties this row to its owner's PressureLoss collection; OwnerId
            // and Owner forward to it.
            _Owner = new EFOwnership<MudMotorPerformance, PDVsFlowRate>(this, ownerProperty, t => t.PressureLoss);
        }

        [NotMapped]
        public EFOwnership<MudMotorPerformance, PDVsFlowRate> _Owner { get; private set; }
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public MudMotorPerformance Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        [Browsable(false)]
        public Double _FlowRate { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FlowRate")]
        [GreaterThan(0.0)]
        public Double FlowRate
        {
            get { return GetMeasured(() => _FlowRate, SimulatorContext.DomainIds.FlowRate); }
            set { SetMeasured(FlowRate, value, (v) => _FlowRate = v, SimulatorContext.DomainIds.FlowRate); }
        }

        [Browsable(false)]
        public Double _NoLoadPL { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "NoLoad")]
        [GreaterThan(0.0)]
        [CustomValidation(typeof(PDVsFlowRate), "NoLoadPLLessThanMaxAvailable")]
        public Double NoLoadPL
        {
            get { return GetMeasured(() => _NoLoadPL, SimulatorContext.DomainIds.Pressure); }
            set { SetMeasured(NoLoadPL, value, (v) => _NoLoadPL = v, SimulatorContext.DomainIds.Pressure); }
        }

        [Browsable(false)]
        public Double _MaxAllowableDiffPressure
        {
            // Full-load drop minus this row's no-load loss in raw values, e.g. 800 − 300 = 500; it
            // reads Owner, so the row must be attached.
            get { return Owner._PressureDropFullLoad - _NoLoadPL; }
        }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "MaxAllowableDiffPressure")]
        [GreaterThan(0.0)]
        public Double MaxAllowableDiffPressure
        {
            get { return GetMeasured(() => _MaxAllowableDiffPressure, SimulatorContext.DomainIds.Pressure); }
        }

        #region Property validation

        /// <summary>
        /// Rejects a no-load loss equal to or above the owner's measured full-load drop: with a
        /// drop of 800, 799 passes and 800 fails, keeping the row's allowed differential pressure
        /// above zero.
        /// </summary>
        public static ValidationResult NoLoadPLLessThanMaxAvailable(Double value, ValidationContext context)
        {
            PDVsFlowRate intance = (context.ObjectInstance as PDVsFlowRate);
            if (value >= intance.Owner.PressureDropFullLoad)
                return new ValidationResult(String.Format(Properties.Resources.ValueShouldBeLassThan_F1, Properties.Resources.PressureDropFullLoad));
            return ValidationResult.Success;
        }

        #endregion

        #region Property Expressions

        private static System.Linq.Expressions.Expression<Func<PDVsFlowRate, MudMotorPerformance>> ownerProperty = (t) => t.Owner;

        #endregion

        #endregion

        #region IComparable<PDVsFlowRate> Members

        public int CompareTo(PDVsFlowRate other)
        {
            // Compares raw _FlowRate values, so the order does not depend on display units.
            return _FlowRate.CompareTo(other._FlowRate);
        }

        #endregion
    }
}
