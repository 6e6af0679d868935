/*
 * Two parts, Pin 0 and Box 1, with display-name keys.
 */
namespace SimulatorModel
{
    public enum TJParts
    {
        [DisplayNameRes(typeof(Properties.Resources), "Pin")]
        Pin = 0,
        [DisplayNameRes(typeof(Properties.Resources), "Box")]
        Box = 1
    }
}
