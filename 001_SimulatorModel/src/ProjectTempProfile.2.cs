using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// The class managing the temperature profile in one particular <see cref="Project"/>'s circulation.
    /// </summary>
    public class ProjectTempProfile : TemperatureProfile<Project>
    {
        //------------------------------------------------------------------------------
        #region Inherited
        #region Construction

        /// <summary>
        /// A new instance associated with a <see cref="Project"/> object.
        /// </summary>
        public ProjectTempProfile(Project aOwner, Action<TemperatureGradient, Project> aSetter) : base(aOwner, tgProperty, aSetter)
        {
        }

        #endregion

        //--------------------
        #region Values

        /// <summary>
        /// The beginning point (MD) of the profile (= riser top).
        /// </summary>
        public override double InitialDepth
        {
            // The profile starts at the rig air gap rather than at zero depth, so depths above the
            // air gap are not covered by the gradients.
            get
            {
                // Requires Owner.Rig to be set; a project without a rig throws here.
                return Owner.Rig._AirGap;
            }
        }

        /// <summary>
        /// The temperature at the beginning point (= seabed temperature = surface temperature).
        /// </summary>
        public override double InitialTemperature
        {
            // The project's surface temperature is also used as the starting value at
            // InitialDepth.
            get
            {
                return Owner._SurfaceTemperature;
            }
        }

        #endregion
        #endregion //Inherited

        //------------------------------------------------------------------------------
        #region Attributes

        private static Expression<Func<Project, ICollection<TemperatureGradient>>> tgProperty = (t) => t._TemperatureProfile;
        #endregion
    }
}
