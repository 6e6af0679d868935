/*
 * A single survey point, holding depth, angle and azimuth, that belongs to one wellbore's path.
 * Ownership is kept in an EFOwnership object, so OwnerId and Owner stay consistent with the
 * owner's HolePath collection. The owner is also exposed through the IDeviationSurveyOwner
 * interface that the survey base type expects.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// Точка траектории скважины.
    /// </summary>
    public class WellboreDeviationSurvey : DeviationSurvey
    {
        private static Expression<Func<WellboreDeviationSurvey, Wellbore>> ownerProperty = t => t.Owner;

        public WellboreDeviationSurvey()
        {
            // The ownership helper is created before anything else, because OwnerId and Owner
            // forward to it; the lambda names the wellbore's HolePath as the collection on the
            // owner side.
            _Owner = new EFOwnership<Wellbore, WellboreDeviationSurvey>(this, ownerProperty, t => t.HolePath);
        }

        /// <summary>
        /// ИД владельца.
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public EFOwnership<Wellbore, WellboreDeviationSurvey> _Owner { get; set; }

        /// <summary>
        /// ИД владельца.
        /// </summary>
        [Browsable(false)]
        public long? OwnerId
        {
            get => _Owner.OwnerId;
            set => _Owner.OwnerId = value;
        }

        /// <summary>
        /// Владелец.
        /// </summary>
        [Browsable(false)]
        public Wellbore Owner
        {
            get => _Owner.Owner;
            set => _Owner.Owner = value;
        }



        [Browsable(false)]
        public override IDeviationSurveyOwner dsOwner => Owner;
    }
}
