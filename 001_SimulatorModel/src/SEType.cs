/*
 * Two levels, Warning 0 and Critical 1.
 */
namespace SimulatorModel
{
    public enum SEType
    {
        Warning = 0,
        Critical = 1
    }
}
