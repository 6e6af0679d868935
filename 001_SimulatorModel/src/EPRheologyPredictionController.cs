using System;
using CalcLibrary.Hydraulic;

namespace SimulatorModel
{
    /// <summary>
    /// Validate correctness of rheology prediction data
    /// </summary>
    public class RheologyPredictionController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aMudPortion">Mud portion thats rheology prediction data should be checked.</param>
        public RheologyPredictionController(FluidProperties aMudPortion)
        {
            mudPortion = aMudPortion;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets definneted code of error.
        /// </summary>
        public override int Code
        {
            get
            {
                return 104;
            }
        }

        /// <summary>
        /// Gets id of Issue in sender. Is empty string by default.
        /// </summary>
        public override string Id
        {
            get
            {
                // Mud portions are identified by their position; other fluids by their own Id.
                if (mudPortion is MudPortion)
                    return (mudPortion as MudPortion).Position.ToString();
                else return mudPortion.Id.ToString();
            }
        }

        /// <summary>
        /// Gets description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return Properties.Resources.RheologyTestIsNotSelected;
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
        /// Check if rheology prediction data assigned.
        /// </summary>
        /// <returns>Result of audit.</returns>
        public override bool Check()
        {
            // Only checks that a test is assigned, not whether it can be calculated.
            return mudPortion.PVTTest != null;
        }
        #endregion

        #region Attributes

        FluidProperties mudPortion;

        #endregion
    }

    /// <summary>
    /// Validate possibility of rheology prediction data calculation.
    /// </summary>
    public class RheologyPredictionCalcController : CustomErrorController
    {
        #region Constructors

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="pvtTest">Target pvt tests.</param>
        /// <param name="temperature">Target temperature.</param>
        /// <param name="pressure">Target pressure.</param>
        /// <param name="target">Data to write in case of success calculation.</param>
        /// <param name="onError">Data to write in case of fail calculation.</param>
        public RheologyPredictionCalcController(FluidPVTTest pvtTest, double temperature, double pressure, IRPMData target, IRPMData onError)
        {
            this.pvtTest = pvtTest;
            this.temperature = temperature;
            this.pressure = pressure;
            this.target = target;
            this.onError = onError;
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
                return 1041;
            }
        }

        /// <summary>
        /// Gets unique id of Issue in sender.
        /// </summary>
        public override string Id
        {
            get
            {
                return id;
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
                return SEType.Warning;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Try to calculate target rheology prediction
        /// </summary>
        /// <returns>Fails or succes validation.</returns>
        public override bool Check()
        {
            // Any exception from the calculation becomes a warning; it is never passed on.
            try
            {
                pvtTest.FillMudData(temperature, pressure, target);
                return true;
            }
            catch (Exception e)
            {
                // Description and Id are set only on failure and are null until the first failure.
                description = pvtTest.Owner.Name + " - " + pvtTest.Name + ". " + e.Message;
                // The message goes into the Id so that different failures of one test are reported
                // as separate issues.
                id = pvtTest.Owner.Name + "+" + pvtTest.Name + "+" + e.Message;
                // The fallback data is written into the target, so callers get usable values even
                // when prediction fails.
                CalcLibrary.Hydraulic.RPMData.Write(onError, target);
                return false;
            }
        }

        #endregion

        #region Atributes

        FluidPVTTest pvtTest;
        double temperature;
        double pressure;
        IRPMData target;
        IRPMData onError;
        string description;
        string id;

        #endregion
    }
}
