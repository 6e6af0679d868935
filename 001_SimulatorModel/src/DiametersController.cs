namespace SimulatorModel
{
    /// <summary>
    /// Validate drillpipe diameter
    /// </summary>
    public class DiametersController : CustomDepthDataController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aDepthData">Checking depthdata.</param>
        public DiametersController(DepthData aDepthData)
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
                return 101;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(Properties.Resources.PipeDiameterGreaterThanHoleDiameter_F1, DepthData.MD);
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
        /// Check correctness of drillpipe (diameter greater than diameter of well) diameter.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Open hole and annulus rows always pass; only the other hole types compare diameters.
            return DepthData._HoleType == CalcLibrary.WellDesign.WCDetailType.OpenHole ||
                   DepthData._HoleType == CalcLibrary.WellDesign.WCDetailType.Annulas ||
                   DepthData._HoleDiameter > DepthData._PipeID;
        }
        #endregion
    }
}
