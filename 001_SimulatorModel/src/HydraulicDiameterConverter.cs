/*
 * Treats the equipment as a flow path with a given hydraulic diameter and length. Pressure loss is
 * the calculation library's pressure-loss gradient multiplied by the length. Both dimensions are
 * stored in base units and shown in annular-diameter and bit-depth units. An edit to either one
 * also raises a Description change.
 */
using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using static CalcLibrary.AnnularSection;

namespace SimulatorModel
{
    [Table("HydraulicDiameterConverter")]
    [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.HydraulicDiameter))]
    public class HydraulicDiameterConverter : CustomPressureLossConverter
    {
        public HydraulicDiameterConverter() { }

        [Browsable(false)]
        public double _HydraulicDiameter { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.HydraulicDiameter))]
        [EFCore.ValidationExt.GreaterThanAttribute(0d)]
        public double HydraulicDiameter
        {
            get { return GetMeasured(_HydraulicDiameter, SimulatorContext.DomainIds.PipeSize); }
            set { SetMeasured(HydraulicDiameter, value, (double v) => { _HydraulicDiameter = v; }, SimulatorContext.DomainIds.PipeSize); }
        }

        [Browsable(false)]
        public double _Length { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), nameof(SimulatorModel.Properties.Resources.Length))]
        [EFCore.ValidationExt.GreaterThanAttribute(0d)]
        public double Length
        {
            get { return GetMeasured(_Length, SimulatorContext.DomainIds.DepthAndLength); }
            set { SetMeasured(Length, value, (double v) => { _Length = v; }, SimulatorContext.DomainIds.DepthAndLength); }
        }

        public override string Description
        {
            get
            {
                return $"Ø: {HydraulicDiameter} {Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.PipeSize)}, " +
                        $"{SimulatorModel.Properties.Resources.Length}: {Length} {Domain.GetCurrentOUMSymbol(null, SimulatorContext.DomainIds.DepthAndLength)}";
            }
        }
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Description depends on both values, so a change to either one also announces
            // Description, wrapped in SkipItemChanged, before the base handler runs.
            if (aProperty.PropertyName.Equals(nameof(Length)) || aProperty.PropertyName.Equals(nameof(HydraulicDiameter)))
                _PropertyChanged(new SkipItemChanged(nameof(Description)));
            base._PropertyChanged(aProperty);
        }

        public override double GetPressureLoss(double aFlowRate, string aRheologyModel, double aMudWeight, IRPMData aFannReadings)
        {
            // Only an exact zero returns early; a negative flow rate still goes through the
            // calculation.
            if (aFlowRate == 0)
                return 0;
            double lm2 = Area(_HydraulicDiameter);
            // The area is divided by 1e6 before it divides the flow rate. For example, an area of
            // 5000 becomes 0.005, and a flow rate of 0.02 gives a linear rate of 4.
            double lLinearFlowRate = aFlowRate / (lm2 / 1e6);
            var lLoss = Calculator.PressureLoss(aRheologyModel, _HydraulicDiameter, 0, aMudWeight, aFannReadings, lLinearFlowRate);
            // PLGradient is a loss per unit length, so multiplying by the base-unit length gives
            // the total: a gradient of 0.3 over a length of 100 gives 30.
            return lLoss.PLGradient * _Length;
        }
    }
}
