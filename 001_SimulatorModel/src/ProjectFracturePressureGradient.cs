/*
 * Single fracture pressure gradient entry owned by a project and kept in that project's
 * FracturePressureProfile list. One ownership object holds both the project reference and its id.
 * A TVD change repositions the entry in that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Linq.Expressions;
using EFCore;
using CalcLibrary.Model.Geometry;
using LocalizationExt;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity;

namespace SimulatorModel
{
	public class ProjectFracturePressureGradient: PressureGradient
	{
		private static Expression<Func<ProjectFracturePressureGradient, Project>> ownerProperty = t => t.Project;

		public ProjectFracturePressureGradient()
		{
			_Project = new EFOwnership<Project, ProjectFracturePressureGradient>(this, ownerProperty, t => t.FracturePressureProfile);
		}

		#region Project
		[NotMapped]
		public EFOwnership<Project, ProjectFracturePressureGradient> _Project { get; set; }
		
		public long? ProjectId
		{
			get
			{
				return _Project.OwnerId;
			}
			set
			{
                _Project.OwnerId = value;
			}
		}

		public Project Project
		{
			get
			{
				return _Project.Owner;
			}
			set
			{
                _Project.Owner = value;
			}
		}
		#endregion

		
		/// <summary>
		/// Both change handlers dereference Project, so the entry must belong to a project before
		/// its TVD or other properties change.
		/// </summary>
		protected override void OnTVDChanged()
		{
			Project.FracturePressureProfile.UpdatePosition(this, true);
		}

		protected override IPressureGradientOwner Owner
        {
            get { return Project; }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Here the reset is raised before the base handling, so list listeners hear of the
            // change before the base class reacts to it; the pore pressure entry uses the opposite
            // order.
            Project.FracturePressureProfile.OnListChanged(ListChangedType.Reset, -1);            
            base._PropertyChanged(aProperty);
        }

        protected override IEnumerable<PressureGradient> OwnedList { get { return Project.FracturePressureProfile; } }
	}
}
