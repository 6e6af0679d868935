/*
 * Drilling process stored in its own table and owned by a Project through an EFOwnership built in
 * the constructor, which ties this object to its Project property and to the project's
 * _DrillingProcess list. ProjectId and Project read and write through that ownership. The stand
 * length and initial mud come from the owning project, so reading them requires Project to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [Table("ProjectDrillingProcesses")]
    public class ProjectDrillingProcess : DrillingProcess
    {
        private static Expression<Func<ProjectDrillingProcess, Project>> ownerProperty = (t => t.Project);
        private static Func<Project, IList<ProjectDrillingProcess>> childsListProperty = (t => t._DrillingProcess);
        public ProjectDrillingProcess()
            : base()
        {
            _Project = new EFOwnership<Project, ProjectDrillingProcess>(this, ownerProperty, childsListProperty);
        }

        [NotMapped]
        public EFOwnership<Project, ProjectDrillingProcess> _Project { get; private set; }//Owner object


        public long? ProjectId { get { return _Project.OwnerId; } set { _Project.OwnerId = value; } }

        public Project Project { get { return _Project.Owner; } set { _Project.Owner = value; } }


        public override double _StandLength { get { return Project.Rig._StandLength; } }

        /// <summary>
        /// Null when the project has no mud in the hole.
        /// </summary>
        public override FluidProperties InitialMud { get { return Project.MudInHole.FirstOrDefault(); } }
    }
}
