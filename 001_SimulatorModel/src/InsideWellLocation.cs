/*
 * Three locations with fixed values 0 to 2 and no attributes.
 */
namespace SimulatorModel
{
    public enum InsideWellLocation
    {
        InsidePipe = 0,
        UnderBit = 1,
        InsideAnnulas = 2
    }
}
