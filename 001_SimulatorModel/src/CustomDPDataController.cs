using System.ComponentModel.DataAnnotations;

namespace SimulatorModel
{
    /// <summary>
    /// Base for controllers of <see cref="SimulationProcess"/> <see cref="CustomErrorController"/>
    /// </summary>
    public abstract class CustomDPDataController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aSimulationProcess">SimulationProcess which controller.</param>
        public CustomDPDataController(SimulationProcess aSimulationProcess)
        {
            // Every derived check reads this process; it must not be null.
            SimulationProcess = aSimulationProcess;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reference to controler <see cref="SimulationProcess"/>
        /// </summary>
        public SimulationProcess SimulationProcess { get; private set; }
        #endregion
    }
}
