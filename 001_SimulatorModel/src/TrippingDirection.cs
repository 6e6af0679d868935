/*
 * Tripping direction with implicit values Pulling 0, Lowering 1 and Unidentified 2, so reordering
 * changes the numbers; each member uses one key for description and display name.
 */
namespace SimulatorModel
{
    public enum TrippingDirection
    {
        [DescriptionRes(typeof(Properties.Resources), "Pulling")]
        [DisplayNameRes(typeof(Properties.Resources), "Pulling")]
        Pulling,
        [DescriptionRes(typeof(Properties.Resources), "Lowering")]
        [DisplayNameRes(typeof(Properties.Resources), "Lowering")]
        Lowering,
        [DescriptionRes(typeof(Properties.Resources), "Unidentified")]
        [DisplayNameRes(typeof(Properties.Resources), "Unidentified")]
        Unidentified
    }
}
