using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
    /// <summary>Describes one particular fracture pressure gradient (point) of a <see cref="Project"/>.
    /// </summary>
    public class ProjectFracturePressureGradient : PressureGradient
    {
        /// <summary>
        /// As for pore pressure points, the ownership exists from construction so the key and
        /// navigation work before loading.
        /// </summary>
        public ProjectFracturePressureGradient() : base()
        {
            _Project = new EFOwnership<Project, ProjectFracturePressureGradient>(this, ownerProperty, t => t.FracturePressureProfile);
        }

        #region Project

        /// <summary>
        /// Mirror navigational property in PressureGradient for tying this point to a project.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFOwnership<Project, ProjectFracturePressureGradient> _Project { get; set; }

        /// <summary>
        /// Identifier of associated Project.
        /// </summary>
        public long? ProjectId
        {
            get { return _Project.OwnerId; }
            set { _Project.OwnerId = value; }
        }

        /// <summary>
        /// The associated Project.
        /// </summary>
        public Project Project
        {
            get { return _Project.Owner; }
            set { _Project.Owner = value; }
        }

        /// <summary>Starts associated Pressure gradient list rebuilding.
        /// </summary>
        protected override void OnTVDChanged()
        {
            // Keeps the fracture profile ordered by TVD after this point's depth changes.
            Project.FracturePressureProfile.UpdatePosition(this, true);
        }

        /// <summary>
        /// Common interface implementation.
        /// </summary>
        protected override IPressureGradientOwner Owner
        {
            get { return this.Project; }
        }

        /// <summary>Starts associated pressure list rebuild.
        /// </summary>
        /// <param name="aProperty">Overridden.</param>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Unlike the pore pressure point, the list reset comes before the base handler;
            // listeners on the profile are notified before the property notification.
            this.Project.FracturePressureProfile.OnListChanged(ListChangedType.Reset, -1);
            base._PropertyChanged(aProperty);
        }

        /// <summary>
        /// Common interface implementation.
        /// </summary>
        protected override IEnumerable<PressureGradient> OwnedList
        {
            get { return this.Project.FracturePressureProfile; }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Attributes

        private static Expression<Func<ProjectFracturePressureGradient, Project>> ownerProperty = t => t.Project;
        #endregion
    }
}
