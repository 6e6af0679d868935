/*
 * First section kind, Riser 0 or Conductor 1; each member uses the same resource key for both
 * display name and description.
 */
namespace SimulatorModel
{
    public enum FirstSectionType
    {
        [DisplayNameRes(typeof(Properties.Resources), "Riser")]
        [DescriptionRes(typeof(Properties.Resources), "Riser")]
        Riser = 0,
        [DisplayNameRes(typeof(Properties.Resources), "Conductor")]
        [DescriptionRes(typeof(Properties.Resources), "Conductor")]
        Conductor = 1
    }
}
