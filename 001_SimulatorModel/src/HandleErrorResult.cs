/*
 * Three outcomes of error handling, valued 0 to 2 by declaration order.
 */
namespace SimulatorModel
{
    public enum HandleErrorResult
    {
        DataIsCorrect,
        DataIsWrong,
        ErrorAdded
    }
}
