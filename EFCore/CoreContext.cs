using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace EFCore
{
	/// <summary>
	/// Base of the application's database context: gives every loaded or added entity its
	/// <see cref="CustomEFObject.Context"/>, wraps the raw sets into <see cref="EFSet{T}"/>, and keeps
	/// the link and ownership wrappers out of the model.
	/// </summary>
	public partial class CoreContext : DbContext
	{
		public CoreContext(string nameOrConnectionString) : base(nameOrConnectionString)
		{
			var lObjectContext = ((IObjectContextAdapter)this).ObjectContext;
			lObjectContext.ObjectMaterialized += (s, e) =>
			{
				var lEntity = e.Entity as CustomEFObject;
				if (lEntity != null)
					lEntity.Context = this;
			};
			// Entities added or attached get their context at once, before they are saved.
			lObjectContext.ObjectStateManager.ObjectStateManagerChanged += (s, e) =>
			{
				var lEntity = e.Element as CustomEFObject;
				if (lEntity != null && e.Action == System.ComponentModel.CollectionChangeAction.Add)
					lEntity.Context = this;
			};
		}

		/// <summary>The symbol of the unit the current unit system shows the domain in.</summary>
		public string GetCurrentOUMSymbol(long aDomainId)
		{
			return Domain.GetCurrentOUMSymbol(this, aDomainId);
		}

		/// <summary>Checks <paramref name="aEntity"/> against its validation attributes, adding what fails to <paramref name="aErrors"/>; true when nothing fails.</summary>
		public static bool Validate(object aEntity, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> aErrors, bool aValidateAllProperties)
		{
			if (aEntity == null)
				return true;
			return System.ComponentModel.DataAnnotations.Validator.TryValidateObject(aEntity, new System.ComponentModel.DataAnnotations.ValidationContext(aEntity), aErrors, aValidateAllProperties);
		}

		/// <summary>The groups of changes made by one user action, opened and closed in pairs.</summary>
		public Modifications Modifications { get; } = new Modifications();

		/// <summary>The <see cref="EFSet{T}"/> over <paramref name="aSet"/>, made on first use and kept in <paramref name="aField"/>.</summary>
		protected EFSet<T> GetEntities<T>(ref EFSet<T> aField, DbSet<T> aSet) where T : CustomEFObject
		{
			if (aField == null)
				aField = new EFSet<T>(this, aSet);
			return aField;
		}

		/// <summary>Gives the added entities their context before they are stored.</summary>
		public override int SaveChanges()
		{
			foreach (var lEntry in ChangeTracker.Entries<CustomEFObject>())
				lEntry.Entity.Context = this;
			return base.SaveChanges();
		}

		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);
			// Links and ownerships are not columns: the plain navigation properties they wrap are
			// mapped instead. Child lists are the navigation collections themselves, and stay mapped.
			modelBuilder.Types().Configure(c =>
			{
				foreach (var lProperty in c.ClrType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (IsWrapper(lProperty.PropertyType))
						c.Ignore(lProperty);
			});
		}

		static bool IsWrapper(Type aType)
		{
			return typeof(IEFLink).IsAssignableFrom(aType) || typeof(IEFOwnership).IsAssignableFrom(aType);
		}
	}

	/// <summary>
	/// Groups of changes: a user action that changes many entities opens a group, and closes it
	/// when it is done, so that the changes are taken as one.
	/// </summary>
	public class Modifications
	{
		readonly List<string> groups = new List<string>();

		/// <summary>Names of the groups open now, the outermost first.</summary>
		public IReadOnlyList<string> OpenGroups => groups;

		/// <summary>Opens a group named <paramref name="aName"/> and returns its index for <see cref="EndGroup"/>.</summary>
		public int BeginGroup(string aName)
		{
			groups.Add(aName);
			return groups.Count - 1;
		}

		/// <summary>Closes the group <paramref name="aIndex"/> and any group opened inside it.</summary>
		public void EndGroup(int aIndex)
		{
			if (aIndex >= 0 && aIndex < groups.Count)
				groups.RemoveRange(aIndex, groups.Count - aIndex);
		}
	}
}
