namespace SimulatorModel
{
    /// <summary>
    /// Validate data of operation window.
    /// </summary>
    public class OperationWindowController : CustomDepthDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="aDepthData">Controling depthdata.</param>
        public OperationWindowController(DepthData aDepthData)
            : base(aDepthData)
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
                return 105;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(Properties.Resources.OperationWindowIsCollapsed_F1, DepthData.MD);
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

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of operation window data.
        /// </summary>
        /// <returns>Retult of audit.</returns>
        public override bool Check()
        {
            // Strict comparison: a window where minimum equals maximum is treated as collapsed.
            return DepthData._OWMin < DepthData._OWMax;
        }

        #endregion
    }
}
