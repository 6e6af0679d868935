/*
 * Four profile choices valued 0 to 3, each with a display-name key and a separate description key
 * ending in Desc. The two dynamic members use shortened keys, DynamicConstInlet and
 * DynamicFloatInlet, so look them up by key rather than member name.
 */
namespace SimulatorModel
{
    public enum TemperatureProfile
    {
        [DisplayNameRes(typeof(Properties.Resources), "InletTemperature")]
        [DescriptionRes(typeof(Properties.Resources), "InletTemperatureDesc")]
        InletTemperature = 0,
        [DisplayNameRes(typeof(Properties.Resources), "StaticGeothermal")]
        [DescriptionRes(typeof(Properties.Resources), "StaticGeothermalDesc")]
        StaticGeothermal = 1,
        [DisplayNameRes(typeof(Properties.Resources), "DynamicConstInlet")]
        [DescriptionRes(typeof(Properties.Resources), "DynamicConstInletDesc")]
        DynamicWithConstantInlet = 2,
        [DisplayNameRes(typeof(Properties.Resources), "DynamicFloatInlet")]
        [DescriptionRes(typeof(Properties.Resources), "DynamicFloatInletDesc")]
        DynamicWithFloatIntlet = 3,
    }
}
