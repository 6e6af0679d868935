using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// A single child of an entity, mapped as a one-to-many navigation collection that holds at most
	/// one item. <see cref="ChildExist"/> makes or drops the child.
	/// </summary>
	/// <typeparam name="T">Owner type.</typeparam>
	/// <typeparam name="U">Child type.</typeparam>
	public class EFSingleChild<T, U> : EFList<T, U>
		where T : CustomEFObject
		where U : CustomEFObject, new()
	{
		readonly bool createOnRead;

		/// <param name="aOwner">The entity that owns the child.</param>
		/// <param name="aProperty">The mapped navigation collection of the owner.</param>
		/// <param name="aSetOwner">Sets the owner (second argument) of the child (first argument).</param>
		/// <param name="aCreateOnRead">Makes the child when <see cref="Child"/> is read and there is none.</param>
		public EFSingleChild(T aOwner, Expression<Func<T, ICollection<U>>> aProperty, Action<U, T> aSetOwner, bool aCreateOnRead = false)
			: base(aOwner, aProperty, aSetOwner)
		{
			createOnRead = aCreateOnRead;
		}

		/// <summary>The child, or null.</summary>
		public U Child
		{
			get
			{
				LoadData();
				if (Count == 0 && createOnRead)
					ChildExist = true;
				return this.FirstOrDefault();
			}
			set
			{
				LoadData();
				if (Count == 1 && ReferenceEquals(this[0], value))
					return;
				Clear();
				if (value != null)
					Add(value);
			}
		}

		/// <summary>Replaces the child with a new one of <paramref name="aType"/>.</summary>
		public override U AddChild(Type aType, bool aFillNew = true, bool saveChanges = false)
		{
			LoadData();
			Clear();
			return base.AddChild(aType, aFillNew, saveChanges);
		}

		/// <summary>Whether there is a child; setting true makes a new child (filled with its defaults), false drops it.</summary>
		public bool ChildExist
		{
			get
			{
				LoadData();
				return Count > 0;
			}
			set
			{
				if (ChildExist == value)
					return;
				if (value)
				{
					var child = new U();
					child.FillNew();
					Add(child);
				}
				else
					Clear();
			}
		}
	}
}
