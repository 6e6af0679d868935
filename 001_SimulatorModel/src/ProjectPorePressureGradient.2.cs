using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using EFCore;

namespace SimulatorModel
{
    /// <summary>Describes one particular pore pressure gradient (point) of a <see cref="Project"/>.
    /// </summary>
    public class ProjectPorePressureGradient : PressureGradient
    {
        //------------------------------------------------------------------------------
        #region In database
        #region Construction

        /// <summary>Constructs an new instance.
        /// </summary>
        public ProjectPorePressureGradient() : base()
        {
            // The ownership is created in the constructor so ProjectId and Project can be used
            // straight away, before EF loads the entity.
            _Project = new EFOwnership<Project, ProjectPorePressureGradient>(this, ownerProperty, t => t.PorePressureProfile);
        }
        #endregion

        //----------------
        #region Properties

        /// <summary>
        /// Identifier of associated Project.
        /// </summary>
        public long? ProjectId
        {
            get
            {
                // ProjectId and Project are both stored through _Project, which keeps the key and
                // the navigation value in one place.
                return _Project.OwnerId;
            }
            set
            {
                _Project.OwnerId = value;
            }
        }
        #endregion

        //----------------
        #region Navigation

        /// <summary>
        /// The associated Project.
        /// </summary>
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
        #endregion //In database

        //------------------------------------------------------------------------------
        #region Project
        /// <summary>
        /// Mirror navigational property in PressureGradient for tying this point to a project.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFOwnership<Project, ProjectPorePressureGradient> _Project { get; set; }

        /// <summary>
        /// Common interface implementation.
        /// </summary>
        protected override IPressureGradientOwner Owner
        {
            // Owner and OwnedList both go through Project, so they throw while the point has no
            // project.
            get { return this.Project; }
        }

        /// <summary>Starts associated Pressure gradient list rebuilding.
        /// </summary>
        protected override void OnTVDChanged()
        {
            // A TVD change can change this point's place in the depth-ordered profile, so it is
            // repositioned in the owning list.
            Project.PorePressureProfile.UpdatePosition(this, true);
        }

        /// <summary>Starts associated pressure list rebuild.
        /// </summary>
        /// <param name="aProperty">Overridden.</param>
        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            // Here the base handler runs before the list reset, so listeners on the profile see
            // the property already updated.
            base._PropertyChanged(aProperty);
            // A Reset with index -1 tells binders to reload the whole profile rather than a single
            // row.
            Project.PorePressureProfile.OnListChanged(ListChangedType.Reset, -1);
        }

        /// <summary>
        /// Common interface implementation.
        /// </summary>
        protected override IEnumerable<PressureGradient> OwnedList
        {
            get { return this.Project.PorePressureProfile; }
        }
        #endregion //Project

        //------------------------------------------------------------------------------
        #region Attributes

        private static Expression<Func<ProjectPorePressureGradient, Project>> ownerProperty = t => t.Project;
        #endregion

    }
}
