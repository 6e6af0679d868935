/*
 * Three choices whose values 0, 1, 2 follow declaration order.
 */
namespace SimulatorModel
{
    public enum OptimizationWay
    {
        HPPA,
        JIF,
        Manual
    }
}
