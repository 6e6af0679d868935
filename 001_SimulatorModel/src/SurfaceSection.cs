/*
 * Four surface sections with fixed values Hose 0 through Swivel 3, each tagged only with a
 * description key of the same name.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimulatorModel
{
    public enum SurfaceSection
    {
        [DescriptionRes(typeof(Properties.Resources), "Hose")]
        Hose = 0,
        [DescriptionRes(typeof(Properties.Resources), "Kelly")]
        Kelly = 1,
        [DescriptionRes(typeof(Properties.Resources), "Standpipe")]
        Standpipe = 2,
        [DescriptionRes(typeof(Properties.Resources), "Swivel")]
        Swivel = 3
    }
}
