/*
 * Four tripping types valued 0 to 3 whose display keys differ from member names, such as RIH with
 * DSRIH and CasingRun_OE with CasingRunningOE.
 */
namespace SimulatorModel
{
    public enum TypeOfTripping
    {
        [DisplayNameRes(typeof(Properties.Resources), "DSRIH")]
        RIH = 0,
        [DisplayNameRes(typeof(Properties.Resources), "DSPOOH")]
        POOH = 1,
        [DisplayNameRes(typeof(Properties.Resources), "CasingRunning")]
        CasingRun = 2,
        [DisplayNameRes(typeof(Properties.Resources), "CasingRunningOE")]
        CasingRun_OE = 3
    }
}
