/*
 * Turbulent flow control choices Not 0, OpenHole 1, Annulus 2 and Everywhere 3; each uses one key
 * for display name and description, and Not is the default value.
 */
namespace SimulatorModel
{
    public enum TurbulentFlowControl
    {
        [DisplayNameRes(typeof(Properties.Resources), "Not")]
        [DescriptionRes(typeof(Properties.Resources), "Not")]
        Not = 0,
        [DisplayNameRes(typeof(Properties.Resources), "OpenHole")]
        [DescriptionRes(typeof(Properties.Resources), "OpenHole")]
        OpenHole = 1,
        [DisplayNameRes(typeof(Properties.Resources), "Annulus")]
        [DescriptionRes(typeof(Properties.Resources), "Annulus")]
        Annulus = 2,
        [DisplayNameRes(typeof(Properties.Resources), "Everywhere")]
        [DescriptionRes(typeof(Properties.Resources), "Everywhere")]
        Everywhere = 3
    }
}
