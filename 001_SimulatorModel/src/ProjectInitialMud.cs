/*
 * Represents one mud in the hole of a Project, stored in the ProjectInitialMuds table with the
 * inherited fluid properties. An EFOwnership helper, built in the constructor, holds the owning
 * project and its MudInHole list, and ProjectId and Project both forward to it.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using PropertyDisplayName = System.ComponentModel.DisplayNameAttribute;
using System.Collections;
using System.Linq.Expressions;
using EFCore;
#endregion

namespace SimulatorModel
{
    [Table("ProjectInitialMuds")]
    [DisplayNameRes(typeof(Properties.Resources), "MudInHole")]
    public class ProjectInitialMud : FluidProperties
	{
        private static Expression<Func<ProjectInitialMud, Project>> ownerProperty = t => t.Project;
        /// <summary>
        /// A plain delegate rather than an expression; it gives the helper the project's MudInHole
        /// list.
        /// </summary>
        private static Func<Project, IList<ProjectInitialMud>> childsListProperty = t => t.MudInHole;
        public ProjectInitialMud()
		{
            // Must exist before ProjectId or Project is set, since both dereference _Project.
            _Project = new EFOwnership<Project, ProjectInitialMud>(this, ownerProperty, childsListProperty);
		}

        [Browsable(false)]
        [NotMapped]
        public EFOwnership<Project, ProjectInitialMud> _Project { get; private set; }

        /// <summary>
        /// Foreign Key field
        /// </summary>
        [Browsable(false)]
        public long? ProjectId { 
            get { return _Project.OwnerId; }
            set { _Project.OwnerId = value; }
        }

        public Project Project {
            get {
                return _Project.Owner;
            }
            set {
                _Project.Owner = value;
            }
        }

    }
}
