/*
 * Ties a drilling process to a project and fills in values the base process leaves empty: stand
 * length from the project's rig and initial mud from the project's mud in hole. An EFOwnership
 * helper holds the link, pairing the Project reference with the project's _DrillingProcess list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace SimulatorModel
{
    using EFCore;
    using SimulatorModel.Validators;
    using global::InverseP;

    /// <summary>
    /// Mapped to its own ProjectDrillingProcesses table.
    /// </summary>
    [Table("ProjectDrillingProcesses")]
	public class ProjectDrillingProcess : DrillingProcess
    {
        public ProjectDrillingProcess()
            : base()
        {
            _Project = new EFOwnership<Project, ProjectDrillingProcess>(this, ownerProperty, childsListProperty);
        }


        [NotMapped]
        public EFOwnership<Project, ProjectDrillingProcess> _Project { get; private set; }

        #region ProjectId
        /// <summary>
        /// The foreign key is kept inside the ownership helper, not in this object.
        /// </summary>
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
        #endregion

        #region Project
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

        #region _StandLength
        public override double _StandLength
        {
            get
            {
                return this.Project.Rig._StandLength;
            }
        }
        #endregion

        #region InitialMud

        /// <summary>
        /// First fluid in the project's mud in hole, or null when that list is empty.
        /// </summary>
        public override FluidProperties InitialMud
        {
            get { return this.Project.MudInHole.FirstOrDefault(); }
        }

        #endregion


        /// <summary>
        /// Expressions the ownership helper uses to reach the owning project and that project's
        /// list of processes.
        /// </summary>
        private static Expression<Func<ProjectDrillingProcess, Project>> ownerProperty = (t) => t.Project;
        private static System.Func<Project, IList<ProjectDrillingProcess>> childsListProperty = (t) => t._DrillingProcess;
    }
}
