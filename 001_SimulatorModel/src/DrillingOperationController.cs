using System;

namespace SimulatorModel
{
    /// <summary>
    /// Define <see cref="DrillingOperation"/> controler. Uses as base in data checkers.
    /// </summary>
    public abstract class CustomOperationController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aOperation">Operation that should be checked.</param>
        public CustomOperationController(DrillingOperation aOperation)
        {
            Operation = aOperation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Refers checked <see cref="DrillingOperation"/>
        /// </summary>
        public DrillingOperation Operation { get; private set; }

        /// <summary>
        /// Gets issue id for saver.
        /// </summary>
        public override string Id
        {
            get
            {
                // The position of the operation identifies the issue.
                return Operation._Position.ToString();
            }
        }
        #endregion
    }

    /// <summary>
    /// Defines that operation should be skipped in calculation.
    /// </summary>
    public class OperationDurationController : CustomOperationController
    {
        #region Constructors

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="aOperation">Operation to check.</param>
        public OperationDurationController(DrillingOperation aOperation)
            : base(aOperation)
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
                return 107;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(Properties.Resources.SimulationOfOperationSkipped_F1, Operation);
            }
        }


        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                return SEType.Warning;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check does duration od operation greater than TimeSpa.Zero.
        /// </summary>
        /// <returns>Result of check.</returns>
        public override bool Check()
        {
            // A zero or negative duration fails, and the operation is reported as skipped rather
            // than stopping the run.
            return Operation.OperationDuration > TimeSpan.Zero;
        }

        #endregion
    }
}
