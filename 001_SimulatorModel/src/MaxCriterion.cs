/*
 * Criteria with fixed values 0 to 7, each tagged with a display-name resource key. Several keys
 * differ from member names, such as PumpsOutput with MaxPumpFlowRate and SPPressure with
 * MaxStandpipePressure, so search by key when changing text. Unknown is 0, the default.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimulatorModel
{
    public enum MaxCriterion
    {
        [DisplayNameRes(typeof(Properties.Resources), "Unknown")]
        Unknown = 0,
        [DisplayNameRes(typeof(Properties.Resources), "MaxPumpFlowRate")]
        PumpsOutput = 1,
        [DisplayNameRes(typeof(Properties.Resources), "MaxStandpipePressure")]
        SPPressure = 2,
        [DisplayNameRes(typeof(Properties.Resources), "AvoidTurbulentFlow")]
        TurbulentFlow = 3,
        [DisplayNameRes(typeof(Properties.Resources), "ECDatShoe")]
        ECDatShoe = 4,
        [DisplayNameRes(typeof(Properties.Resources), "ECDatBottom")]
        ECDatBottom = 5,
        [DisplayNameRes(typeof(Properties.Resources), "ECD")]
        ECD = 6,
        [DisplayNameRes(typeof(Properties.Resources), "MaximumSpeed")]
        MaximumSpeed = 7
    }
}
