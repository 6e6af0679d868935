/*
 * Two choices; ConstantDifference carries a literal Description text instead of a resource key.
 */
using System.ComponentModel;

namespace SimulatorModel
{
    public enum InletTemperature
    {
        [DescriptionRes(typeof(Properties.Resources), "ConstantInjection")]
        ConstantInjection = 0,
        [Description("ConstantDifference")]
        ConstantDifference = 1
    }
}
