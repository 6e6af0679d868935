/*
 * Column kind choice with fixed values, DrillString 0 and CasingString 1.
 */
namespace SimulatorModel
{
    public enum ColumnType
    {
        [DisplayNameRes(typeof(Properties.Resources), "DrillString")]
        DrillString = 0,
        [DisplayNameRes(typeof(Properties.Resources), "CasingString")]
        CasingString = 1
    }
}
