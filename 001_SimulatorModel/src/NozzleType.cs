/*
 * Nozzle kinds Central 0, Fixed 1 and Additional 2, each tagged with a matching description key.
 */
namespace SimulatorModel
{
    public enum NozzleType
    {
        [DescriptionRes(typeof(Properties.Resources), "Central")]
        Central = 0,
        [DescriptionRes(typeof(Properties.Resources), "Fixed")]
        Fixed = 1,
        [DescriptionRes(typeof(Properties.Resources), "Additional")]
        Additional = 2
    }
}
