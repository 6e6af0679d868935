using CalcLibrary.WellDesign;

namespace SimulatorModel
{
    /// <summary>
    /// Defines validation of value of ECD
    /// </summary>
    public class ECDController : CustomDepthDataController
    {
        /// <summary>
        /// Creates new instance
        /// </summary>
        public ECDController(DepthData aDepthData)
            : base(aDepthData)
        {
        }

        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 121;
            }
        }

        /// <summary>
        /// Description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.ECDOutOfOperationWindow;
            }
        }

        /// <summary>
        /// Type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Warning;
            }
        }

        /// <summary>
        /// Id of issue to use in owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                return "ECDOutOfOW";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Check validation rule.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Only open hole is checked; the bounds are inclusive, so an ECD equal to either limit
            // passes.
            return DepthData._HoleType != WCDetailType.OpenHole || (DepthData.InsideAnnulas._ECD >= DepthData._OWMin && DepthData.InsideAnnulas._ECD <= DepthData._OWMax);
        }

        #endregion
    }
}
