/*
 * Chooses whether depths are entered by MD or by TVD; values are implicit, so ByMD is 0 and ByTVD
 * 1, and inserting a member first would shift them.
 */
namespace SimulatorModel
{
    public enum DepthDataInputMethod
    {
        [DisplayNameRes(typeof(Properties.Resources), "ByMD")]
        [DescriptionRes(typeof(Properties.Resources), "ByMDDescription")]
        ByMD,
        [DisplayNameRes(typeof(Properties.Resources), "ByTVD")]
        [DescriptionRes(typeof(Properties.Resources), "ByTVDDescription")]
        ByTVD
    }
}
