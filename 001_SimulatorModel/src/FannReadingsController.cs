using CalcLibrary.Hydraulic;
using static CalcLibrary.Hydraulic.Calculator;

namespace SimulatorModel
{
    /// <summary>
    /// Validate Fann readings.
    /// </summary>
    public class FannReadingsController : CustomDepthDataController
    {
        #region Constructor

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aDepthData">Checking depthdata.</param>
        /// <param name="aLocation">Location of Fann data to check.</param>
        public FannReadingsController(DepthData aDepthData, DepthData.Location aLocation)
            : base(aDepthData)
        {
            // The location picks both the readings checked and the code, 1021 for annulus and 1022
            // for pipe.
            Location = aLocation;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Return Location of Fann data or controling.
        /// </summary>
        public DepthData.Location Location { get; private set; }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                // Any location other than the annulus is reported as inside the pipe.
                string locationString = Location == DepthData.Location.InsideAnnulas ? Properties.Resources.inside_annulus : Properties.Resources.inside_pipe;
                // Runs the rheology check again to build the message text, so the text follows the
                // readings at the time the description is read.
                return string.Format(Properties.Resources.AtDepth_F3, DepthData.MD, locationString, Rheology.Check(FannReadings));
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

        #region Validation

        /// <summary>
        /// Check correctness of Fann readings data.
        /// </summary>
        /// <returns>Result of audit</returns>
        /// <remarks><see cref="Rheology.Check"/></remarks>
        public override bool Check()
        {
            // An empty result from the rheology check means the readings are accepted; any text is
            // the reason they fail.
            return Rheology.Check(FannReadings) == string.Empty;
        }

        /// <summary>
        /// Return target Fann readings.
        /// </summary>
        /// <remarks>Depends on value of <see cref="FannReadingsController.Location"/></remarks>
        public SectionData FannReadings
        {
            get
            {
                // Any value other than the annulus falls back to the pipe section.
                if (Location == DepthData.Location.InsideAnnulas)
                    return DepthData.InsideAnnulas;

                else return DepthData.InsidePipe;
            }
        }

        /// <summary>
        /// Structural code.
        /// </summary>
        public override int Code
        {
            get
            {
                if (Location == DepthData.Location.InsideAnnulas)
                    return 1021;
                else return 1022;
            }
        }

        #endregion
    }
}
