/*
 * Three speed modes with fixed values 0 to 2.
 */
namespace SimulatorModel
{
    public enum TrippingMode
    {
        ConstantSpeed = 0,
        FloatSpeed = 1,
        MaximumPossable = 2
    }
}
