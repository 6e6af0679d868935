using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// The owner side of a child entity: keeps the owner and its id, and moves the child from the
	/// old owner's list to the new owner's list when the owner changes.
	/// </summary>
	/// <typeparam name="T">Owner type.</typeparam>
	/// <typeparam name="U">Child type.</typeparam>
	public class EFOwnership<T, U> : IEFOwnership
		where T : CustomEFObject
		where U : CustomEFObject
	{
		readonly U child;
		readonly string propertyName;
		readonly Func<T, IList<U>> childList;
		T owner;
		long? ownerId;

		/// <param name="aChild">The child entity.</param>
		/// <param name="aOwnerProperty">The child's property that holds the owner.</param>
		/// <param name="aChildList">The owner's list of children.</param>
		public EFOwnership(U aChild, Expression<Func<U, T>> aOwnerProperty, Func<T, IList<U>> aChildList)
		{
			child = aChild;
			childList = aChildList;
			propertyName = (aOwnerProperty?.Body as MemberExpression)?.Member.Name;
		}

		/// <summary>The owner's id (the foreign key).</summary>
		public long? OwnerId
		{
			get { return owner != null && owner.Id != 0 ? owner.Id : ownerId; }
			set { ownerId = value; }
		}

		/// <summary>The owner; setting it moves the child to the new owner's list.</summary>
		public T Owner
		{
			get { return owner; }
			set
			{
				if (ReferenceEquals(owner, value))
					return;
				var old = owner;
				owner = value;
				ownerId = value != null && value.Id != 0 ? value.Id : (long?)null;
				if (old != null)
					childList?.Invoke(old)?.Remove(child);
				if (value != null)
				{
					var list = childList?.Invoke(value);
					if (list != null && !list.Contains(child))
						list.Add(child);
				}
				if (propertyName != null)
					child._PropertyChanged(propertyName);
			}
		}

		/// <summary>The owner's list that holds the child, or null without an owner.</summary>
		public IList<U> List => owner != null ? childList?.Invoke(owner) : null;

		CustomEFObject IEFOwnership.OwnerEntity => owner;

		IEnumerable IEFOwnership.OwnerList => List;
	}
}
