/*
 * Derives a bit size multiplier from the lithology washout factor at a given measured depth. It
 * reports a warning when lithology data is missing or does not reach that depth. All the work
 * happens in the constructor, and Check only reports whether the constructor left a description.
 */
using CalcLibrary.WellDesign;
using EFCore;
using System;
using System.Linq;

namespace SimulatorModel
{
    /// <summary>
	/// Defines validation of washout factor
	/// </summary>
	public class WashoutFactorController : CustomErrorController
    {
        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="aSP">Simulation process</param>
        /// <param name="aMD">Measured depth</param>
        public WashoutFactorController(SimulationProcess aSP, double aMD)
        {
            var tvd = aSP.Interval.Wellbore.GetTVD(aMD);
            // The measured depth is converted to TVD, and the last lithology entry whose top is
            // not below it is taken. With tops 0, 500 and 1200 in that order and a TVD of 800, the
            // entry at 500 is chosen.
            var stratum = aSP.Project.Lithology.LastOrDefault(t => t._Top <= tvd);

            if (stratum == null)
            {
                // When nothing matches, the last entry is still used for the factor, and the
                // description names its bottom.
                stratum = aSP.Project.Lithology.LastOrDefault();

                if (stratum == null)
                {
                    description = Properties.Resources.NoDataAboutWashout;
                }
                else
                {
                    description = string.Format(Properties.Resources.NotDataAboutWashoutForWholeInterval_F2, stratum.Bottom, aSP.Project.Context.GetCurrentOUMSymbol(1000));
                }
            }
            
            if (stratum != null && stratum._WashoutFactor != 0)
            {
                // A factor of 21 gives 1.21. With the excess volume method the square root, 1.1,
                // is used, so the squared multiplier equals the volume excess.
                BitSizeMultiplier = 1 + stratum._WashoutFactor/100;

                if (aSP.Project.WayToUseWashout == WashoutFactorCalculationWay.ExcessVolume)
                    BitSizeMultiplier = Math.Sqrt(BitSizeMultiplier);
            }
        }

        #region Attributes

        string description;

        #endregion

        #region Properties

        /// <summary>
        /// Structural error code.
        /// </summary>
        public override int Code
        {
            get
            {
                return 120;
            }
        }

        /// <summary>
        /// Description of issue.
        /// </summary>
        public override string Description
        {
            get
            {
                return description;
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
                return "Washout";
            }
        }

        /// <summary>
        /// Starts at 1, so a missing stratum or a zero factor leaves the bit size unchanged.
        /// </summary>
        public double BitSizeMultiplier { get; private set; } = 1;
        #endregion

        #region Methods

        /// <summary>
        /// Check validation rule.
        /// </summary>
        /// <returns>Result of audit</returns>
        public override bool Check()
        {
            // Passes when the constructor set no description; a null description and an empty one
            // both count as none.
            return string.IsNullOrEmpty(description);
        }

        #endregion
    }
}
