/*
 * Generic base that ties a fluid-in-hole entry to an owner of type T through an EFOwnership. The
 * shared t => t.Owner expression is built once per closed type. _Owner has a protected setter, so
 * each subclass constructor must assign it before Owner or OwnerId is used.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public abstract class CustomFluidInHole<T, U> : BaseFluidInHole
       where T : CustomEFObject
       where U : CustomFluidInHole<T, U>, new()
    {
        protected static Expression<Func<U, T>> ownerProperty;

        static CustomFluidInHole()
        {
            ownerProperty = t => t.Owner;
        }

        #region Owner

        [Browsable(false)]
        [NotMapped]
        public EFOwnership<T, U> _Owner { get; protected set; }

        [Browsable(false)]
        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

        [Browsable(false)]
        public T Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

        #endregion Owner

    }
}
