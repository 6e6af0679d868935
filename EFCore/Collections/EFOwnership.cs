using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// The owner side of a child entity: keeps the owner and its id, and finds the owner's list.
	/// </summary>
	/// <typeparam name="T">Owner type.</typeparam>
	/// <typeparam name="U">Child type.</typeparam>
	public class EFOwnership<T, U> : IEFOwnership
		where T : CustomEFObject
		where U : CustomEFObject
	{
		readonly Func<T, IList<U>> childList;
		T owner;
		long? ownerId;

		/// <param name="aChild">The child entity.</param>
		/// <param name="aOwnerProperty">The child's property that holds the owner.</param>
		/// <param name="aChildList">The owner's list of children.</param>
		public EFOwnership(U aChild, Expression<Func<U, T>> aOwnerProperty, Func<T, IList<U>> aChildList)
		{
			childList = aChildList;
		}

		/// <summary>The owner's id (the foreign key); 0 while the owner is not stored yet.</summary>
		public long? OwnerId
		{
			get { return owner != null ? owner.Id : ownerId; }
			set { ownerId = value; }
		}

		/// <summary>The owner. Setting it raises no change and leaves the owner's list alone: the list that takes the child sets it, and a child made for a calculation only points at its owner.</summary>
		public T Owner
		{
			get { return owner; }
			set
			{
				if (ReferenceEquals(owner, value))
					return;
				owner = value;
				ownerId = value != null && value.Id != 0 ? value.Id : (long?)null;
			}
		}

		/// <summary>The owner's list that holds the child, or null without an owner.</summary>
		public IList<U> List => owner != null ? childList?.Invoke(owner) : null;

		CustomEFObject IEFOwnership.OwnerEntity => owner;

		IEnumerable IEFOwnership.OwnerList => List;
	}
}
