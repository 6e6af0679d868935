/*
 * Drilling mode with fixed values 0 to 3; Unknown is 3, so a default-initialized field reads as
 * Rotary, not Unknown.
 */
namespace SimulatorModel
{
    public enum DrillingMode
    {
        [DescriptionRes(typeof(Properties.Resources), "Rotary")]
        Rotary = 0,
        [DescriptionRes(typeof(Properties.Resources), "Sliding")]
        Sliding = 1,
        [DescriptionRes(typeof(Properties.Resources), "Combine")]
        Combine = 2,
        [DescriptionRes(typeof(Properties.Resources), "Unknown")]
        Unknown = 3
    }
}
