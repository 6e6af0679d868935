using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// The children of an entity: a navigation collection that sets the owner of each item it takes,
	/// loads its items from the owner's context on <see cref="LoadData"/>, and reports changes to the owner.
	/// </summary>
	/// <typeparam name="T">Owner type.</typeparam>
	/// <typeparam name="U">Child type.</typeparam>
	public class EFList<T, U> : IList<U>, IList, IEFList, INotifyCollectionChanged
		where T : CustomEFObject
		where U : CustomEFObject
	{
		readonly List<U> items = new List<U>();
		readonly Expression<Func<T, ICollection<U>>> property;
		readonly Action<U, T> setOwner;
		readonly string propertyName;
		protected bool loaded;
		int updating;
		bool changedWhileUpdating;

		/// <param name="aOwner">The entity that owns the list.</param>
		/// <param name="aProperty">The mapped navigation property of the owner that holds the list.</param>
		/// <param name="aSetOwner">Sets the owner (second argument) of a child (first argument).</param>
		public EFList(T aOwner, Expression<Func<T, ICollection<U>>> aProperty, Action<U, T> aSetOwner)
		{
			Owner = aOwner;
			property = aProperty;
			setOwner = aSetOwner;
			propertyName = (aProperty?.Body as MemberExpression)?.Member.Name;
		}

		/// <summary>The entity that owns the list.</summary>
		public T Owner { get; }

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>Raised by <see cref="OnListChanged"/> after each change (once for a whole update).</summary>
		public event ListChangedEventHandler ListChanged;

		/// <summary>Whether <see cref="AddNew"/> may create items.</summary>
		public virtual bool AllowNew => true;

		/// <summary>Whether the items may be edited in place.</summary>
		public virtual bool AllowEdit => true;

		/// <summary>Loads the children from the owner's context once, when the owner is stored there.</summary>
		public virtual void LoadData()
		{
			if (loaded)
				return;
			var context = Owner.Context;
			if (context == null || property == null)
				return;
			// The state is read without DetectChanges, which would scan the whole context on every call.
			System.Data.Entity.Core.Objects.ObjectStateEntry state;
			if (!((System.Data.Entity.Infrastructure.IObjectContextAdapter)context).ObjectContext.ObjectStateManager.TryGetObjectStateEntry(Owner, out state)
				|| state.State == EntityState.Added)
				return;
			loaded = true;
			var collection = context.Entry(Owner).Collection(property);
			// The items the load puts in are no change of the list: nothing is reported.
			bool changed = changedWhileUpdating;
			updating++;
			try
			{
				if (!collection.IsLoaded)
					collection.Load();
				// Positioned items stand in the order of their positions, whatever order the store gives.
				if (typeof(IPositional).IsAssignableFrom(typeof(U)))
					items.Sort((a, b) => ((IPositional)a).Position.CompareTo(((IPositional)b).Position));
			}
			finally
			{
				updating--;
				changedWhileUpdating = changed;
			}
		}

		void Changed(NotifyCollectionChangedEventArgs aArgs)
		{
			if (updating > 0)
			{
				changedWhileUpdating = true;
				return;
			}
			CollectionChanged?.Invoke(this, aArgs);
			switch (aArgs.Action)
			{
				case NotifyCollectionChangedAction.Add:
					OnListChanged(ListChangedType.ItemAdded, aArgs.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Remove:
					OnListChanged(ListChangedType.ItemDeleted, aArgs.OldStartingIndex);
					break;
				case NotifyCollectionChangedAction.Replace:
					OnListChanged(ListChangedType.ItemChanged, aArgs.NewStartingIndex);
					break;
				default:
					OnListChanged(ListChangedType.Reset, -1);
					break;
			}
		}

		/// <summary>Reports a change of the list: raises <see cref="ListChanged"/> and the owner's property change.</summary>
		public virtual void OnListChanged(ListChangedType aChangedType, int aIndex)
		{
			ListChanged?.Invoke(this, new ListChangedEventArgs(aChangedType, aIndex));
			if (propertyName != null)
				Owner._PropertyChanged(propertyName);
		}

		/// <summary>Holds the change notifications back until the matching <see cref="EndUpdate"/>.</summary>
		public void BeginUpdate()
		{
			updating++;
		}

		/// <summary>Ends an update; the outermost one reports the changes made meanwhile as one reset.</summary>
		public void EndUpdate()
		{
			if (updating > 0 && --updating == 0 && changedWhileUpdating)
			{
				changedWhileUpdating = false;
				Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
		}

		/// <summary>Fills a new item that <see cref="AddNew"/> created and added, after its own FillNew.</summary>
		protected virtual void FillNew(U aChild)
		{
		}

		/// <summary>Creates an item with its defaults and adds it, when <see cref="AllowNew"/>.</summary>
		public U AddNew()
		{
			if (!AllowNew)
				return null;
			return Add(true);
		}

		/// <summary>Creates an item, fills it with its defaults when <paramref name="aFillNew"/>, and adds it.</summary>
		public U Add(bool aFillNew = true)
		{
			return AddChild(typeof(U), aFillNew, false);
		}

		/// <summary>
		/// Creates an item of <paramref name="aType"/> (a kind of the item type; none: nothing is made),
		/// adds it, fills it with its defaults when <paramref name="aFillNew"/>, and stores the
		/// owner's context when <paramref name="saveChanges"/>.
		/// </summary>
		public virtual U AddChild(Type aType, bool aFillNew = true, bool saveChanges = false)
		{
			if (aType == null)
				return null;
			var child = (U)Activator.CreateInstance(aType);
			Add(child);
			if (aFillNew)
			{
				child.FillNew();
				FillNew(child);
			}
			if (saveChanges)
				Owner.Context?.SaveChanges();
			return child;
		}

		/// <summary>Creates an item of the list's own type with its defaults and adds it.</summary>
		public U AddChild()
		{
			return AddChild(typeof(U));
		}

		/// <summary>Deletes every item.</summary>
		public void DeleteAll()
		{
			foreach (var item in items.ToList())
				Delete(item);
		}

		/// <summary>Runs <paramref name="aAction"/> on each item, in order.</summary>
		public void ForEach(Action<U> aAction)
		{
			items.ToList().ForEach(aAction);
		}

		/// <summary>The item before <paramref name="aItem"/>, or null.</summary>
		public U Previous(U aItem)
		{
			int index = items.IndexOf(aItem);
			return index > 0 ? items[index - 1] : null;
		}

		/// <summary>The item after <paramref name="aItem"/>, or null.</summary>
		public U Next(U aItem)
		{
			int index = items.IndexOf(aItem);
			return index >= 0 && index + 1 < items.Count ? items[index + 1] : null;
		}

		/// <summary>Puts the items in their natural order.</summary>
		public void Sort()
		{
			var sorted = items.OrderBy(t => t, Comparer<U>.Default).ToList();
			items.Clear();
			items.AddRange(sorted);
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>Puts the items in the order <paramref name="aComparison"/> gives.</summary>
		public void Sort(Comparison<U> aComparison)
		{
			var sorted = items.ToList();
			sorted.Sort(aComparison);
			items.Clear();
			items.AddRange(sorted);
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>A copy of the items as a plain list.</summary>
		public static implicit operator List<U>(EFList<T, U> aList)
		{
			return aList?.items.ToList();
		}

		/// <summary>
		/// Moves <paramref name="aItem"/> to the 1-based <paramref name="aPosition"/> (kept within the
		/// list) and numbers the positional items again in list order.
		/// </summary>
		public void ChangePosition(U aItem, int aPosition)
		{
			if (!items.Remove(aItem))
				return;
			items.Insert(Math.Max(0, Math.Min(items.Count, aPosition - 1)), aItem);
			for (int i = 0; i < items.Count; i++)
				SetPosition(items[i], i + 1);
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Writes the stored position of a positional item: its "_Position", since the "Position"
		/// setter of the items asks the list to move them.
		/// </summary>
		static void SetPosition(U aItem, int aPosition)
		{
			var stored = aItem.GetType().GetProperty("_Position");
			if (stored != null)
				stored.SetValue(aItem, aPosition, null);
			else if (aItem is IPositional positional)
				positional.Position = aPosition;
		}

		/// <summary>Replaces the children with items of this list's type copied from the items of <paramref name="aSource"/>, which may be of another type.</summary>
		public void ReadFromT<V>(IEnumerable<V> aSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null) where V : CustomEFObject
		{
			var source = aSource.ToList();
			Clear();
			foreach (var sourceItem in source)
			{
				var copy = Activator.CreateInstance<U>();
				setOwner?.Invoke(copy, Owner);
				copy.ReadFrom(sourceItem, aLinksSource, aSkip);
				Add(copy);
			}
		}

		/// <summary>Adds an item that is already filled.</summary>
		public void Attach(U aItem)
		{
			Add(aItem);
		}

		/// <summary>Removes the item and deletes it from the owner's context.</summary>
		public void Delete(U aItem)
		{
			if (aItem == null || !items.Contains(aItem))
				return;
			aItem.RaiseDeleting();
			Remove(aItem);
			var context = Owner.Context ?? aItem.Context;
			if (context != null && context.Entry(aItem).State != EntityState.Detached)
				context.Set<U>().Remove(aItem);
		}

		public U this[int index]
		{
			get { return items[index]; }
			set
			{
				var old = items[index];
				if (ReferenceEquals(old, value))
					return;
				items[index] = value;
				if (value != null)
					setOwner?.Invoke(value, Owner);
				Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
			}
		}

		public int Count => items.Count;

		public bool IsReadOnly => false;

		public void Add(U item)
		{
			Insert(items.Count, item);
		}

		public void Insert(int index, U item)
		{
			if (item == null || items.Contains(item))
				return;
			items.Insert(index, item);
			// A new positional item comes after the others; one read from the store keeps its position.
			if (item is IPositional positional && positional.Position == 0)
				SetPosition(item, items.OfType<IPositional>().Max(t => t.Position) + 1);
			setOwner?.Invoke(item, Owner);
			// The item works in its owner's context at once; the context tracks it from its next scan.
			if (item.Context == null)
				item.Context = Owner.Context;
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
		}

		/// <summary>Adds the items in their order.</summary>
		public void AddRange(IEnumerable<U> aItems)
		{
			foreach (var item in aItems.ToList())
				Add(item);
		}

		public bool Remove(U item)
		{
			var index = items.IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			var item = items[index];
			items.RemoveAt(index);
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
		}

		public void Clear()
		{
			if (items.Count == 0)
				return;
			var removed = items.ToList();
			items.Clear();
			// The items leave the owner's context with the list, as Delete takes one out.
			var context = (Owner.Context as System.Data.Entity.Infrastructure.IObjectContextAdapter)?.ObjectContext;
			System.Data.Entity.Core.Objects.ObjectStateEntry state;
			if (context != null)
				foreach (var item in removed)
					if (context.ObjectStateManager.TryGetObjectStateEntry(item, out state) && state.State != EntityState.Deleted)
						context.DeleteObject(item);
			Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public bool Contains(U item) => items.Contains(item);

		public int IndexOf(U item) => items.IndexOf(item);

		public void CopyTo(U[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

		public IEnumerator<U> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

		/// <summary>Moves <paramref name="aItem"/> to the place its position asks for (the items stay in the order of their "Position" value, when they have one).</summary>
		public void UpdatePosition(CustomEFObject aItem, bool aNotify = true)
		{
			var item = aItem as U;
			var positionProperty = typeof(U).GetProperty("Position") ?? typeof(U).GetProperty("_Position");
			if (item == null || positionProperty == null || !items.Contains(item))
				return;
			var sorted = items.OrderBy(t => positionProperty.GetValue(t, null)).ToList();
			if (sorted.SequenceEqual(items))
				return;
			items.Clear();
			items.AddRange(sorted);
			if (aNotify)
				Changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>Replaces the children with copies of the children of <paramref name="aSource"/>.</summary>
		public void ReadFromList(IEnumerable aSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip)
		{
			// A stored list is read from the owner's property, which has not loaded it yet.
			(aSource as IEFList)?.LoadData();
			ReadFrom(aSource.OfType<U>().ToList(), aLinksSource, aSkip);
		}

		/// <summary>Replaces the children with copies of the items of <paramref name="aDataSource"/>.</summary>
		public virtual void ReadFrom(IList<U> aDataSource, ReadContext aLinksSource = null, Func<CustomEFObject, string, bool> aSkip = null)
		{
			var source = aDataSource.ToList();
			Clear();
			foreach (var sourceItem in source)
			{
				var copy = (U)Activator.CreateInstance(sourceItem.GetType());
				setOwner?.Invoke(copy, Owner);
				copy.ReadFrom(sourceItem, aLinksSource, aSkip);
				Add(copy);
			}
		}

		#region IList
		object IList.this[int index] { get { return this[index]; } set { this[index] = (U)value; } }
		bool IList.IsFixedSize => false;
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => items;
		int IList.Add(object value) { Add((U)value); return IndexOf((U)value); }
		bool IList.Contains(object value) => value is U && Contains((U)value);
		int IList.IndexOf(object value) => value is U ? IndexOf((U)value) : -1;
		void IList.Insert(int index, object value) => Insert(index, (U)value);
		void IList.Remove(object value) { if (value is U) Remove((U)value); }
		void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
		#endregion
	}
}
