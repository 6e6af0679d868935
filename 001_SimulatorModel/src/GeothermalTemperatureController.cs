using System.Linq;

namespace SimulatorModel
{
    /// <summary>
    /// Controller for check of geothermal gradient data
    /// </summary>
    public class GeothermalTemperatureController : CustomDepthDataController
    {
        #region Constructors

        public GeothermalTemperatureController(DepthData aDepthData)
            : base(aDepthData)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                // Code 1031 means there is no profile at all; 1032 means the profile ends above
                // this depth.
                if (!IsEmpty)
                    return 1032;
                else return 1031;
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                if (!IsEmpty)
                    return string.Format(Properties.Resources.ProgramUseLastKnownTemperature_F1, DepthData.SimulationProcess.Project.TemperatureProfile.LastOrDefault().TVD);

                return Properties.Resources.NoDataOnGeothermalGradient;
            }
        }

        /// <summary>
        /// Gets type of error.
        /// </summary>
        public override SEType ErrorType
        {
            get
            {
                if (!IsEmpty)
                    return SEType.Warning;
                else return SEType.Critical;
            }
        }

        /// <summary>
        /// Check is temperature data avalable. Using last known temperature data shoud be selected if TVD > Last item in temperature data.
        /// </summary>
        bool IsEmpty
        {
            get
            {
                // Only the first element is tested, so a profile whose first entry is null also
                // counts as empty.
                return DepthData.SimulationProcess.Project.TemperatureProfile.FirstOrDefault() == null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check correctness if stored temperature data
        /// </summary>
        /// <returns>Resilt of audition</returns>
        public override bool Check()
        {
            // The last point is taken to be the deepest, so the check relies on the profile being
            // ordered by TVD. A profile reaching 3000 passes at TVD 3000 and fails at 3001.
            return DepthData.SimulationProcess.Project.TemperatureProfile.LastOrDefault() != null && DepthData.SimulationProcess.Project.TemperatureProfile.LastOrDefault()._TVD >= DepthData._TVD;
        }

        /// <summary>
        /// Gets reference issue id for owner saver.
        /// </summary>
        public override string Id
        {
            get
            {
                // When data exists the Id is the last profile TVD, so every failing depth below it
                // shares one issue.
                if (!IsEmpty)
                    return DepthData.SimulationProcess.Project.TemperatureProfile.LastOrDefault()._TVD.ToString();

                return base.Id;
            }
        }

        #endregion
    }
}
