/*
 * Temperature profile of a project, with its gradients held in the project's _TemperatureProfile
 * collection; the profile starts at the rig's air gap depth with the project's surface
 * temperature.
 */
using System;
using System.Linq.Expressions;
using CalcLibrary.Model.Geometry;
using EFCore;
using System.Collections.Generic;

namespace SimulatorModel
{
    public class ProjectTempProfile : TemperatureProfile<Project>
    {
        private static Expression<Func<Project, ICollection<TemperatureGradient>>> tgProperty = t => t._TemperatureProfile;

        public ProjectTempProfile(Project aOwner, Action<TemperatureGradient, Project> aSetter):
			base(aOwner, tgProperty, aSetter)
        { }

        public override double InitialDepth
        {
			get
			{
				return Owner.Rig._AirGap;
			}
    	}

		public override double InitialTemperature
		{
			get
			{
				return Owner._SurfaceTemperature;
			}
		}
	}
}
