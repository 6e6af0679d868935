using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// A reference of an entity to another (catalogue) entity: keeps the id and finds the entity in
	/// the context of the referring entity when only the id is known.
	/// </summary>
	/// <typeparam name="T">Referring entity type.</typeparam>
	/// <typeparam name="U">Referenced entity type.</typeparam>
	public class EFLink<T, U> : IEFLink
		where T : CustomEFObject
		where U : CustomEFObject
	{
		readonly T source;
		readonly string propertyName;
		U entity;
		long? id;

		/// <summary>Raised by <see cref="OnPropertyChanged"/>, such as when the entities a link may take change.</summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>Tells the link's listeners that its <paramref name="aPropertyName"/> changed.</summary>
		public void OnPropertyChanged(string aPropertyName)
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(aPropertyName));
		}

		/// <param name="aSource">The referring entity.</param>
		/// <param name="aProperty">Its mapped navigation property.</param>
		public EFLink(T aSource, Expression<Func<T, U>> aProperty)
		{
			source = aSource;
			propertyName = (aProperty?.Body as MemberExpression)?.Member.Name;
		}

		/// <summary>The id of the referenced entity (the foreign key).</summary>
		public long? Id
		{
			get { return entity != null && entity.Id != 0 ? entity.Id : id; }
			set
			{
				if (entity != null && entity.Id != (value ?? 0))
					entity = null;
				id = value;
			}
		}

		/// <summary>The referenced entity; found by <see cref="Id"/> in the referring entity's context when not set.</summary>
		public U Entity
		{
			get
			{
				if (entity == null && id.HasValue && source.Context != null)
					entity = source.Context.Set<U>().Find(id.Value);
				return entity;
			}
			set
			{
				if (ReferenceEquals(entity, value))
					return;
				var old = entity;
				OnContextLoad(value);
				OnEntityChanged(old);
			}
		}

		/// <summary>The referring entity.</summary>
		public T Owner => source;

		/// <summary>The entities the link may take: all of their kind in the referring entity's context.</summary>
		public virtual List<U> AvailableEntities => source.Context?.Set<U>().ToList() ?? new List<U>();

		/// <summary>Reports the change of the referenced entity (<paramref name="aOldValue"/> is the one before).</summary>
		protected virtual void OnEntityChanged(U aOldValue)
		{
			if (propertyName != null)
				source._PropertyChanged(propertyName);
		}

		/// <summary>Takes the entity the context sets on the navigation property, without reporting a change.</summary>
		public void OnContextLoad(U aEntity)
		{
			entity = aEntity;
			id = aEntity != null && aEntity.Id != 0 ? aEntity.Id : (aEntity == null ? (long?)null : id);
		}

		/// <summary>Takes the reference of <paramref name="aSource"/>, mapped to its copy when <paramref name="aLinksSource"/> holds one.</summary>
		public void ReadFromLink(IEFLink aSource, ReadContext aLinksSource)
		{
			var link = aSource as EFLink<T, U>;
			if (link == null)
				return;
			var value = link.entity;
			if (value != null)
			{
				OnContextLoad(value);
				// The linked entity may be copied later in the same read: then link the copy.
				aLinksSource?.AfterRead(() =>
				{
					var copy = aLinksSource.GetMatch<CustomEFObject>(value) as U;
					if (copy != null)
						OnContextLoad(copy);
				});
			}
			else
			{
				entity = null;
				id = link.id;
			}
		}
	}
}
