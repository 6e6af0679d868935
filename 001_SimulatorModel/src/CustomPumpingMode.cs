/*
 * Base for pumping modes that belong to an owner object: ownership lives in an EFOwnership
 * instance that each derived constructor creates, OwnerId and Owner read and write through it, and
 * a change to TurnOnAfter or FlowRate also raises change notices for Duration, Strokes and StrokesPerMin.
 */
using System;
using EFCore;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public abstract class CustomPumpingMode<T, U> : BasePumpingMode where T : CustomEFObject, IPumpingModeOwner where U : CustomPumpingMode<T, U>, new() 
    {
        /// <summary>
        /// Shared by every instance of one closed generic type; derived constructors hand it to
        /// EFOwnership to name the Owner property.
        /// </summary>
        protected static Expression<Func<U, T>> ownerProperty = t => t.Owner;

        [Browsable(false)]
        [NotMapped]
        public EFOwnership<T, U> _Owner { get; protected set; }

        /// <summary>
        /// Both accessors go through _Owner, so a derived constructor must assign it before either
        /// is used, as PumpingMode does.
        /// </summary>
        [Browsable(false)]
        public long? OwnerId
        {
            get { return _Owner.OwnerId; }
            set { _Owner.OwnerId = value; }
        }
        
        [Browsable(false)]
        public T Owner
        {
            get { return _Owner.Owner; }
            set { _Owner.Owner = value; }
        }

        public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
        {
            base._PropertyChanged(aProperty);
            if (!notificationsLocked)
            {
                if (aProperty.PropertyName.Equals("TurnOnAfter") || aProperty.PropertyName.Equals("FlowRate"))
                {
                    _PropertyChanged(new SkipItemChanged("Duration"));
                    _PropertyChanged(new SkipItemChanged("Strokes"));
                    _PropertyChanged(new SkipItemChanged("StrokesPerMin"));
                }
            }
        }
    }
}
