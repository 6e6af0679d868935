using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>
	/// The entities of one type in a context: a queryable view of the <see cref="DbSet{TEntity}"/>
	/// that marks the entities it adds as belonging to the context.
	/// </summary>
	public class EFSet<T> : IQueryable<T>
		where T : CustomEFObject
	{
		readonly DbSet<T> set;

		public EFSet(DbContext aContext, DbSet<T> aSet)
		{
			Context = aContext;
			set = aSet;
		}

		/// <summary>The context that holds the set.</summary>
		public DbContext Context { get; }

		/// <summary>The entities added to the context and not yet saved, or loaded.</summary>
		public IEnumerable<T> Local => set.Local;

		/// <summary>Adds a new entity to the context.</summary>
		public T Add(T aEntity)
		{
			aEntity.Context = Context as CoreContext;
			return set.Add(aEntity);
		}

		/// <summary>Marks the entity for deletion.</summary>
		public T Remove(T aEntity) => set.Remove(aEntity);

		/// <summary>The entity with the given key, or null.</summary>
		public T Find(long aId) => set.Find(aId);

		public Type ElementType => ((IQueryable<T>)set).ElementType;

		public Expression Expression => ((IQueryable<T>)set).Expression;

		public IQueryProvider Provider => ((IQueryable<T>)set).Provider;

		public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)set).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
