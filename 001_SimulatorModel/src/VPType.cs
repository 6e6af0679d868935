/*
 * Four types valued 0 to 3; MudWeight carries a display-name key while ROP, FlowRate and RPM carry
 * description keys.
 */
namespace SimulatorModel
{
    public enum VPType
    {
        [DisplayNameRes(typeof(Properties.Resources), "MudWeight")]
        MudWeight = 0,
        [DescriptionRes(typeof(Properties.Resources), "ROP")]
        ROP = 1,
        [DescriptionRes(typeof(Properties.Resources), "FlowRate")]
        FlowRate = 2,
        [DescriptionRes(typeof(Properties.Resources), "RPM")]
        RPM = 3
    }
}
