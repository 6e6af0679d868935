using System.Linq;

namespace SimulatorModel
{
    /// <summary>
    /// Controller for check correctness of tool joint parameters
    /// </summary>
    public class ToolJointController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aPipe">Checked pipe</param>
        /// <param name="aHoleDiameter">Diameter of well</param>
        public ToolJointController(Pipe aPipe, double aHoleDiameter)
        {
            // The pipe must not be null, because its specification and name are read right away.
            pipe = aPipe;
            holeDiameter = aHoleDiameter;
            // Takes the first ToolJointPinBox in the specification; later ones are ignored, and TJ
            // stays null when there is none.
            TJ = pipe.Specification.FirstOrDefault(t => t is ToolJointPinBox) as ToolJointPinBox;
            // This is the default message, kept only when Check does not take the oversize branch.
            description = string.Format(Properties.Resources.MissingOrWrongTJData_F1, pipe.ToString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets ToolJointPinBox
        /// </summary>
        public ToolJointPinBox TJ { get; private set; }
        
        /// <summary>
        /// Gets structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return pipe.Id.ToString();
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return errorType;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness of TJ data
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // A joint whose outer diameter equals the hole diameter also fails, since it leaves no
            // clearance; this case is raised to Critical.
            if (TJ != null && TJ._OD >= holeDiameter)
            {
                // Error type and description are changed for good here, so a later Check that
                // passes still reports the oversize message and level.
                errorType = SEType.Critical;
                description = string.Format(Properties.Resources.TJGreaterThanHoleDiameter_F1, pipe.ToString());
                return false;
            }

            // A missing joint passes only when the pipe type does not need one; otherwise the
            // default missing-data warning applies.
            return TJ != null || !ApplicabilityAttribute.IsApplicable(typeof(ToolJointPinBox), pipe);
        }

        #endregion

        #region Attributes

        Pipe pipe;
        double holeDiameter;
        SEType errorType;
        string description;

        #endregion
    }
}
