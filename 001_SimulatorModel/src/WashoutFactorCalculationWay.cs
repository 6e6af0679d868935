/*
 * Two washout factor methods, ExcessVolume 0 and ExcessDiameter 1, each with a display-name key
 * and a Desc-suffixed description key.
 */
namespace SimulatorModel
{
    public enum WashoutFactorCalculationWay
    {
        [DisplayNameRes(typeof(Properties.Resources), "ExcessVolume")]
        [DescriptionRes(typeof(Properties.Resources), "ExcessVolumeDesc")]
        ExcessVolume = 0,
        [DisplayNameRes(typeof(Properties.Resources), "ExcessDiameter")]
        [DescriptionRes(typeof(Properties.Resources), "ExcessDiameterDesc")]
        ExcessDiameter = 1
    }
}
