/*
 * Single pore pressure gradient entry owned by a project and kept in that project's
 * PorePressureProfile list. One ownership object holds both the project reference and its id, and
 * ties the entry to that list. A change of TVD moves the entry to its new place in the list, and
 * any property change raises a list reset after the base handling.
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
	public class ProjectPorePressureGradient: PressureGradient
	{
		private static Expression<Func<ProjectPorePressureGradient, Project>> ownerProperty = t => t.Project;

		public ProjectPorePressureGradient()
		{
			_Project = new EFOwnership<Project, ProjectPorePressureGradient>(this, ownerProperty, t => t.PorePressureProfile);
		}

		#region Project
		[NotMapped]
		public EFOwnership<Project, ProjectPorePressureGradient> _Project { get; set; }
		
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
		
		protected override IPressureGradientOwner Owner
        {
            get { return Project; }
        }

		protected override void OnTVDChanged()
		{
			Project.PorePressureProfile.UpdatePosition(this, true);
		}
	    public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
	    {
	        base._PropertyChanged(aProperty);
	        // A Reset with index -1 tells list listeners that the whole list changed rather than
	        // one item.
	        Project.PorePressureProfile.OnListChanged(ListChangedType.Reset, -1);
        }

        protected override IEnumerable<PressureGradient> OwnedList { get { return Project.PorePressureProfile; } }
	}
}
