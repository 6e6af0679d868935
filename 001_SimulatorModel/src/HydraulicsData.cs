/*
 * Holds one set of hydraulic results: mud and critical velocity, critical flow rate, flow type,
 * Reynolds number, pressure loss gradient and pressure loss. Each is a raw stored property with a
 * wrapper for display. Only MudVelocity and CriticalVelocity can be set through a wrapper; the
 * rest are filled by Read, either from a PLData result or from another HydraulicsData, and are
 * cleared by Reset. ComplexHydraulicsData is the variant other entities embed, as SESection does.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public class HydraulicsData : CustomEFObject
    {
        [Browsable(false)]
        public double _MudVelocity { get; set; }
        [DisplayNameRes(typeof(Resources), "MudVelocity")]
        [NotMapped]
        public double MudVelocity
        {
            get => GetMeasured(() => _MudVelocity, MeasureType.Speed);
            set => SetMeasured(MudVelocity, value, (v) => _MudVelocity = v, MeasureType.Speed);
        }

        [Browsable(false)]
        public double _CriticalVelocity { get; set; }
        [DisplayNameRes(typeof(Resources), "CriticalVelocity")]
        [NotMapped]
        public double CriticalVelocity
        {
            get => GetMeasured(() => _CriticalVelocity, MeasureType.Speed);
            set => SetMeasured(CriticalVelocity, value, (v) => _CriticalVelocity = v, MeasureType.Speed);
        }

        [Browsable(false)]
        public double _CriticalFlowRate { get; set; }
        [DisplayNameRes(typeof(Resources), "CriticalFlowRate")]
        [NotMapped]
        public double CriticalFlowRate => GetMeasured(() => _CriticalFlowRate, MeasureType.CirculationRate);

        [Browsable(false)]
        public FlowType _FlowType { get; set; }
        [DisplayNameRes(typeof(Resources), "FlowType")]
        [NotMapped]
        public FlowType FlowType => _FlowType;

        [Browsable(false)]
        public double _ReinoldsNumber { get; set; }
        [DisplayNameRes(typeof(Resources), "ReinoldsNumber")]
        [NotMapped]
        public double ReinoldsNumber => _ReinoldsNumber;

        [Browsable(false)]
        public double _PLGradient { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PressureLossGradient")]
        public double PLGradient => GetMeasured(() => _PLGradient, MeasureType.PressureLossGradient);

        [Browsable(false)]
        public double _PressureLoss { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "PressureLoss")]
        public double PressureLoss => GetMeasured(() => _PressureLoss, MeasureType.Pressure);

        public virtual void Reset()
        {
            _PressureLoss = 0.0;
            _MudVelocity = 0.0;
            _PLGradient = 0.0;
            _FlowType = default(FlowType);
            _CriticalFlowRate = 0.0;
            _CriticalVelocity = 0.0;
            _ReinoldsNumber = 0.0;
        }

        /// <summary>
        /// Copies four values from PLData; mud velocity, critical flow rate and pressure loss keep
        /// whatever they held before, so call Reset first if stale values must not remain.
        /// </summary>
        public void Read(PLData aDataSource)
        {
            _PLGradient = aDataSource.PLGradient;
            _ReinoldsNumber = aDataSource.ReinoldsNumber;
            _CriticalVelocity = aDataSource.CriticalVelocity;
            _FlowType = aDataSource.FlowType;
        }

        /// <summary>
        /// Copies all seven raw values by writing the underscore properties directly, so
        /// SetMeasured is never called for any of them.
        /// </summary>
        public void Read(HydraulicsData aDataSource)
        {
            _PLGradient = aDataSource._PLGradient;
            _ReinoldsNumber = aDataSource._ReinoldsNumber;
            _CriticalVelocity = aDataSource._CriticalVelocity;
            _FlowType = aDataSource._FlowType;

            _MudVelocity = aDataSource._MudVelocity;
            _CriticalFlowRate = aDataSource._CriticalFlowRate;
            _PressureLoss = aDataSource._PressureLoss;
        }
    }

    /// <summary>
    /// [ComplexType] tells Entity Framework to store this type's properties inside the owning
    /// entity rather than as a separate entity.
    /// </summary>
    [ComplexType]
    public class ComplexHydraulicsData : HydraulicsData
    {
    }
}
