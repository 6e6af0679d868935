/*
 * Column end choice; explicit values fix CloseEnd as 0 and OpenEnd as 1.
 */
namespace SimulatorModel
{
    public enum ColumnEndType
    {
        [DisplayNameRes(typeof(Properties.Resources), "CloseEnd")]
        CloseEnd = 0,
        [DisplayNameRes(typeof(Properties.Resources), "OpenEnd")]
        OpenEnd = 1
    }
}
