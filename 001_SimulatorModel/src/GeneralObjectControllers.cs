using System.Linq;

namespace SimulatorModel
{
    /// <summary>
    /// Check correctness of starting conditions.
    /// </summary>
    public class FluidsInHoleController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="aSimulationProcess">Target simultinio process.</param>
        public FluidsInHoleController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 122;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.FluidInHoleRequired;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return "FIHC";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Fails when the process has no initial fluids.
            return SimulationProcess.InitialFluids.Any();
        }

        #endregion
    }

    /// <summary>
    /// Check correctness of starting conditions.
    /// </summary>
    public class DrillStringController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="aSimulationProcess">Target simultinio process.</param>
        public DrillStringController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 123;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.DrillStringRequired;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return "DSC";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            return SimulationProcess.Column != null;
        }

        #endregion
    }

    /// <summary>
    /// Check correctness of starting conditions.
    /// </summary>
    public class IntervalController : CustomDPDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="aSimulationProcess">Target simultinio process.</param>
        public IntervalController(SimulationProcess aSimulationProcess)
            : base(aSimulationProcess)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 124;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.IntervalRequired;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Critical;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return "IIR";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            return SimulationProcess.Interval != null;
        }

        #endregion
    }
}
