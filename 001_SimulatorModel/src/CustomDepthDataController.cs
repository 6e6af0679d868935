using System.ComponentModel.DataAnnotations;

namespace SimulatorModel
{
    /// <summary>
    /// Base for controllers of <see cref="DepthData"/> <see cref="CustomErrorController"/>
    /// </summary>
    public abstract class CustomDepthDataController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aDepthData">DepthData which controller.</param>
        public CustomDepthDataController(DepthData aDepthData)
        {
            // Every derived controller reads this depth record, so it must not be null.
            DepthData = aDepthData;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reference to controler <see cref="DepthData"/>
        /// </summary>
        public DepthData DepthData { get; private set; }

        #endregion

        /// <summary>
        /// Gets uniqeue id of issue.
        /// </summary>
        public override string Id
        {
            get
            {
                // The measured depth identifies the issue, so two checks of the same kind at one
                // depth share an Id.
                return DepthData._MD.ToString();
            }
        }
    }
}
