using System;

namespace SimulatorModel
{
    /// <summary>
    /// Defines hook to ErrorHandler
    /// </summary>
    public class ErrorController : CustomErrorController
    {
        /// <summary>
        /// The delegate decides the whole check, so this controller holds no rule of its own; any
        /// state the delegate reads is captured when it is built.
        /// </summary>
        Func<bool> auditor;
        int code;
        string id;
        string description;
        SEType errorType;

        #region Constructors

        /// <summary>
        /// Create new instance with reffered to code property
        /// </summary>
        /// <param name="aAuditor">Delegate which defines condition for working out error</param>
        /// <param name="aCode">Code of error</param>
        /// <param name="aId">Id of object</param>
        /// <param name="aDescription">Description of error</param>
        /// <param name="aErrorType">Type of error</param>
        public ErrorController(Func<bool> aAuditor, int aCode = 0, string aId = null, string aDescription = null, SEType aErrorType = SEType.Warning)
        {
            // Every value but the auditor is optional, so Code defaults to 0, Id and Description
            // to null, and ErrorType to Warning unless the caller passes them.
            auditor = aAuditor;
            code = aCode;
            id = aId;
            description = aDescription;
            errorType = aErrorType;
        }

        #endregion

        #region Properties

        public override int Code
        {
            get
            {
                return code;
            }
        }

        public override string Id
        {
            get
            {
                return id;
            }
        }

        public override string Description
        {
            get
            {
                return description;
            }
        }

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
        /// Passes the delegate result through unchanged; an exception thrown by the delegate
        /// reaches the caller of Check.
        /// </summary>
        public override bool Check()
        {
            return auditor();
        }

        #endregion
    }
}
