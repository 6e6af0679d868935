/*
 * Rig location; member Land uses the Onshore resource key for both display name and description,
 * and Offshore is 1.
 */
namespace SimulatorModel
{
    public enum RigLocation
    {
        [DisplayNameRes(typeof(Properties.Resources), "Onshore")]
        [DescriptionRes(typeof(Properties.Resources), "Onshore")]
        Land = 0,
        [DisplayNameRes(typeof(Properties.Resources), "Offshore")]
        [DescriptionRes(typeof(Properties.Resources), "Offshore")]
        Offshore = 1
    }
}
