using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EFCore
{
	/// <summary>
	/// Property change notification whose receivers (owners, lists) are not told that an item changed;
	/// only the property of the entity itself is reported.
	/// </summary>
	public class SkipItemChanged : PropertyChangedEventArgs
	{
		public SkipItemChanged(string propertyName) : base(propertyName) { }
	}

	/// <summary>
	/// Base of every entity: the key, change notification, and values kept in SI units but
	/// shown and entered in the units of the current unit system.
	/// </summary>
	public abstract class CustomEFObject : INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// Set while <see cref="CoreContext.Validate"/> checks the entities; object-level checks that
		/// only make sense when an entity is edited alone are skipped meanwhile.
		/// </summary>
		[ThreadStatic]
		public static bool ValidatingByContext;

		/// <summary>The domain of depths and lengths, which a measured value is in when its caller names none.</summary>
		public const long DepthDomainId = 1000;

		/// <summary>Set while <see cref="ReadFrom"/> copies values in, so that entities skip what they do on a user's change.</summary>
		protected bool notificationsLocked;

		/// <summary>Primary key.</summary>
		[Key]
		[Browsable(false)]
		public long Id { get; set; }

		/// <summary>The context the entity was loaded into, or null for an entity made in code.</summary>
		[NotMapped]
		[Browsable(false)]
		public CoreContext Context { get; internal set; }

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises <see cref="PropertyChanged"/>. Entities override it to react on changes of their
		/// own values (recalculate, tell the owner).
		/// </summary>
		public virtual void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			PropertyChanged?.Invoke(this, aProperty);
		}

		/// <summary>Raises the change notification for the named property (empty: all properties).</summary>
		public void _PropertyChanged(string aPropertyName)
		{
			_PropertyChanged(new PropertyChangedEventArgs(aPropertyName));
		}

		/// <summary>
		/// Stores <paramref name="aNewValue"/> through <paramref name="aSetter"/> when it differs from
		/// <paramref name="aCurrentValue"/>, and reports the change of the calling property.
		/// </summary>
		protected bool SetValue<T>(T aCurrentValue, T aNewValue, Action<T> aSetter, [CallerMemberName] string aPropertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(aCurrentValue, aNewValue))
				return false;
			aSetter(aNewValue);
			_PropertyChanged(aPropertyName);
			return true;
		}

		/// <summary>A value stored in SI, converted to the unit the current unit system uses for the domain.</summary>
		public double GetMeasured(double aValue, long aDomainId = DepthDomainId)
		{
			return UnitSystem.FromSource(aValue, aDomainId);
		}

		/// <summary>A value stored in SI (null stays null), converted to the current unit of the domain.</summary>
		public double? GetMeasured(double? aValue, long aDomainId = DepthDomainId)
		{
			return aValue.HasValue ? UnitSystem.FromSource(aValue.Value, aDomainId) : (double?)null;
		}

		/// <summary>The stored SI value read by <paramref name="aGetter"/>, converted to the current unit of the domain.</summary>
		public double GetMeasured(Func<double> aGetter, long aDomainId = DepthDomainId)
		{
			return GetMeasured(aGetter(), aDomainId);
		}

		/// <summary>The stored SI value read by <paramref name="aGetter"/> (null stays null), in the current unit of the domain.</summary>
		public double? GetMeasured(Func<double?> aGetter, long aDomainId = DepthDomainId)
		{
			return GetMeasured(aGetter(), aDomainId);
		}

		/// <summary>
		/// Takes a value entered in the current unit of the domain: when it differs from the shown
		/// <paramref name="aCurrentValue"/>, stores it in SI through <paramref name="aSetter"/> and reports the change.
		/// </summary>
		protected bool SetMeasured(double aCurrentValue, double aNewValue, Action<double> aSetter, long aDomainId = DepthDomainId, [CallerMemberName] string aPropertyName = null)
		{
			if (aCurrentValue.Equals(aNewValue))
				return false;
			aSetter(UnitSystem.ToSource(aNewValue, aDomainId));
			_PropertyChanged(aPropertyName);
			return true;
		}

		/// <summary>As <see cref="SetMeasured(double, double, Action{double}, long, string)"/>, for an optional value.</summary>
		protected bool SetMeasured(double? aCurrentValue, double? aNewValue, Action<double?> aSetter, long aDomainId = DepthDomainId, [CallerMemberName] string aPropertyName = null)
		{
			if (Nullable.Equals(aCurrentValue, aNewValue))
				return false;
			aSetter(aNewValue.HasValue ? UnitSystem.ToSource(aNewValue.Value, aDomainId) : (double?)null);
			_PropertyChanged(aPropertyName);
			return true;
		}

		/// <summary>
		/// Takes <paramref name="aComplex"/> as a part of this entity that is never replaced: its
		/// property changes are reported as changes of this entity.
		/// </summary>
		protected T InitializeComplex<T>(T aComplex) where T : INotifyPropertyChanged
		{
			aComplex.PropertyChanged += (s, e) => _PropertyChanged(e);
			return aComplex;
		}

		/// <summary>Puts the stored property back to the value it was read with from the store (a new entity: its type's default), and reports the change.</summary>
		protected void Reset(string aPropertyName)
		{
			var lProperty = GetType().GetProperty(aPropertyName);
			if (lProperty == null)
				return;
			var lEntry = Context?.ChangeTracker.Entries().FirstOrDefault(t => ReferenceEquals(t.Entity, this));
			object lValue = lEntry != null && lEntry.State != System.Data.Entity.EntityState.Added
				? lEntry.Property(aPropertyName).OriginalValue
				: (lProperty.PropertyType.IsValueType ? Activator.CreateInstance(lProperty.PropertyType) : null);
			lProperty.SetValue(this, lValue, null);
			_PropertyChanged(aPropertyName);
		}

		/// <summary>As <see cref="SetValue{T}(T, T, Action{T}, string)"/>, for the property that <paramref name="aProperty"/> reads.</summary>
		protected bool SetValue<T>(System.Linq.Expressions.Expression<Func<T>> aProperty, T aNewValue, Action<T> aSetter)
		{
			return SetValue(aProperty.Compile()(), aNewValue, aSetter, (aProperty.Body as System.Linq.Expressions.MemberExpression)?.Member.Name);
		}

		/// <summary>As <see cref="SetMeasured(double, double, Action{double}, long, string)"/>, for the property that <paramref name="aProperty"/> reads.</summary>
		protected bool SetMeasured(System.Linq.Expressions.Expression<Func<double>> aProperty, double aNewValue, Action<double> aSetter, long aDomainId = DepthDomainId)
		{
			return SetMeasured(aProperty.Compile()(), aNewValue, aSetter, aDomainId, (aProperty.Body as System.Linq.Expressions.MemberExpression)?.Member.Name);
		}

		/// <summary>Fills the values of a newly made entity; entities override it with their defaults.</summary>
		public virtual void FillNew()
		{
		}

		/// <summary>
		/// Copies <paramref name="aDataSource"/> into this entity: the mapped scalar properties, the
		/// references (through <paramref name="aLinksSource"/> when it maps the referenced entity to
		/// its copy), and the children of the collection members. <paramref name="aSkip"/> names the
		/// members (source entity, property name) that are not copied.
		/// </summary>
		public virtual void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource = null, Func<CustomEFObject, string, bool> aSkip = null)
		{
			ReadFromCore(aDataSource, aLinksSource, aSkip);
		}

		/// <summary>Copies only <paramref name="aProperty"/> of <paramref name="aDataSource"/>, as <see cref="ReadFrom(CustomEFObject, ReadContext, Func{CustomEFObject, string, bool})"/> copies each member.</summary>
		public void ReadFrom<P>(CustomEFObject aDataSource, ReadContext aLinksSource, P aProperty) where P : PropertyInfo
		{
			ReadFromCore(aDataSource, aLinksSource, (o, p) => p != aProperty?.Name);
		}

		void ReadFromCore(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip)
		{
			if (aDataSource == null || ReferenceEquals(aDataSource, this))
				return;
			var lLinks = aLinksSource ?? new ReadContext(aDataSource, Context);
			lLinks.Match(aDataSource, this);
			lLinks.Enter();
			var lReadLists = new HashSet<object>();
			var lPropertyNames = new HashSet<string>(GetType().GetProperties().Select(p => p.Name));
			// The owner is not copied: the list that holds the copy sets it.
			var lSourceOwner = aDataSource.GetOwner();
			bool lLocked = notificationsLocked;
			notificationsLocked = true;
			try
			{
				foreach (var property in GetCopiedProperties(GetType()))
				{
					var lSourceProperty = property;
					// A member of a generic base is read from the same member of the source's own instance of that base.
					if (!property.DeclaringType.IsAssignableFrom(aDataSource.GetType()))
						lSourceProperty = !property.DeclaringType.IsGenericType ? null : aDataSource.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
							.FirstOrDefault(p => p.Name == property.Name && p.PropertyType == property.PropertyType && p.DeclaringType.IsGenericType
								&& p.DeclaringType.GetGenericTypeDefinition() == property.DeclaringType.GetGenericTypeDefinition());
					if (lSourceProperty == null)
						continue;
					// A skip names the shown property ("Wellbores") of a stored one ("_Wellbores").
					var lShownName = property.Name.TrimStart('_');
					if (aSkip != null && aSkip(aDataSource, lPropertyNames.Contains(lShownName) ? lShownName : property.Name))
						continue;
					var value = lSourceProperty.GetValue(aDataSource, null);
					if (value is IEFList)
					{
						// A list shown under two properties (stored and loading) is copied once.
						if (lReadLists.Add(value))
							(property.GetValue(this, null) as IEFList)?.ReadFromList((IEnumerable)value, lLinks, aSkip);
					}
					else if (value is IEFLink)
						(property.GetValue(this, null) as IEFLink)?.ReadFromLink((IEFLink)value, lLinks);
					else if (value is CustomEFObject && value.GetType().GetCustomAttributes(typeof(ComplexTypeAttribute), true).Length > 0)
						(property.GetValue(this, null) as CustomEFObject)?.ReadFrom((CustomEFObject)value, lLinks, aSkip);
					else if (value is CustomEFObject && property.CanWrite)
					{
						var entity = (CustomEFObject)value;
						if (ReferenceEquals(entity, lSourceOwner))
							continue;
						property.SetValue(this, entity, null);
						lLinks.AfterRead(() =>
						{
							var copy = lLinks.GetMatch(entity);
							if (copy != null && property.PropertyType.IsInstanceOfType(copy))
								property.SetValue(this, copy, null);
						});
					}
					else if (property.CanWrite && !(value is IEFOwnership))
						property.SetValue(this, value, null);
				}
			}
			finally
			{
				notificationsLocked = lLocked;
				lLinks.Leave();
			}
			_PropertyChanged(string.Empty);
		}

		/// <summary>
		/// The properties <see cref="ReadFrom"/> copies: the public mapped ones (scalars, references,
		/// collection members), without the key and the foreign-key ids (the references carry them).
		/// </summary>
		static IEnumerable<PropertyInfo> GetCopiedProperties(Type aType)
		{
			return aType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
				.Where(p => !Attribute.IsDefined(p, typeof(NotMappedAttribute), true))
				.Where(p => p.Name != nameof(Id) && p.DeclaringType != typeof(CustomEFObject))
				.Where(p => typeof(IEFList).IsAssignableFrom(p.PropertyType) || typeof(IEFLink).IsAssignableFrom(p.PropertyType)
					|| typeof(CustomEFObject).IsAssignableFrom(p.PropertyType)
					|| (p.CanWrite && p.GetSetMethod() != null && !IsForeignKey(aType, p)));
		}

		/// <summary>A "XxxId" property beside a reference "Xxx" (or one a ForeignKey attribute names).</summary>
		static bool IsForeignKey(Type aType, PropertyInfo aProperty)
		{
			if (!aProperty.Name.EndsWith("Id", StringComparison.Ordinal))
				return false;
			var type = Nullable.GetUnderlyingType(aProperty.PropertyType) ?? aProperty.PropertyType;
			if (type != typeof(long) && type != typeof(int))
				return false;
			var reference = aType.GetProperty(aProperty.Name.Substring(0, aProperty.Name.Length - 2), BindingFlags.Public | BindingFlags.Instance);
			if (reference != null && typeof(CustomEFObject).IsAssignableFrom(reference.PropertyType))
				return true;
			return aType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Any(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), true)
					.Cast<ForeignKeyAttribute>().Any(a => a.Name == aProperty.Name));
		}

		/// <summary>The result of <paramref name="aCalculation"/>, or null when the values it needs are missing or wrong (it throws).</summary>
		public T? GetCalculated<T>(Func<T> aCalculation) where T : struct
		{
			try
			{
				return aCalculation();
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>An SI value in the current unit of the domain, followed by the unit's symbol.</summary>
		public string GetMeasuredAsString(double aValue, long aDomainId)
		{
			return GetMeasured(aValue, aDomainId) + " " + Domain.GetCurrentOUMSymbol(Context, aDomainId);
		}

		/// <summary>The ownership member of the entity, if it has one.</summary>
		IEFOwnership GetOwnership()
		{
			return GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(p => typeof(IEFOwnership).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
				.Select(p => p.GetValue(this, null) as IEFOwnership)
				.FirstOrDefault(o => o != null);
		}

		/// <summary>The entity that owns this one, or null.</summary>
		public virtual CustomEFObject GetOwner()
		{
			return GetOwnership()?.OwnerEntity;
		}

		/// <summary>The owner's list this entity is kept in, or null.</summary>
		public IEnumerable GetOwnerList()
		{
			return GetOwnership()?.OwnerList;
		}

		/// <summary>
		/// Checks a child of this entity (<see cref="ValidationContext.ObjectInstance"/>): its own
		/// validation attributes; owners add the checks that need the owner.
		/// </summary>
		public virtual void ValidateChild(ValidationContext aValidationContext, IList<ValidationResult> aFailedChecks)
		{
			var lResults = new List<ValidationResult>();
			Validator.TryValidateObject(aValidationContext.ObjectInstance, aValidationContext, lResults, true);
			foreach (var lResult in lResults)
				aFailedChecks.Add(lResult);
		}

		/// <summary>The errors of the whole entity, one per line (empty when it is valid).</summary>
		[NotMapped]
		[Browsable(false)]
		public virtual string Error
		{
			get
			{
				var lResults = new List<ValidationResult>();
				Validator.TryValidateObject(this, new ValidationContext(this, null, null), lResults, true);
				return string.Join(Environment.NewLine, lResults.Select(r => r.ErrorMessage));
			}
		}

		/// <summary>The errors of the property <paramref name="columnName"/> (empty when it is valid).</summary>
		public virtual string this[string columnName]
		{
			get
			{
				var lProperty = GetType().GetProperty(columnName, BindingFlags.Public | BindingFlags.Instance);
				if (lProperty == null || !lProperty.CanRead)
					return string.Empty;
				var lResults = new List<ValidationResult>();
				Validator.TryValidateProperty(lProperty.GetValue(this, null), new ValidationContext(this, null, null) { MemberName = columnName }, lResults);
				return string.Join(Environment.NewLine, lResults.Select(r => r.ErrorMessage));
			}
		}

		/// <summary>The properties shown for the entity.</summary>
		public virtual PropertyInfo[] GetProperties()
		{
			return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
		}

		/// <summary>Called before the entity is deleted from its list; entities delete what depends on them.</summary>
		protected virtual void OnDeleting()
		{
		}

		/// <summary>Lets the lists that delete the entity call <see cref="OnDeleting"/>.</summary>
		internal void RaiseDeleting()
		{
			OnDeleting();
		}

		/// <summary>
		/// Whether the stored entity <paramref name="aApplicant"/> may stand for this imported one:
		/// by default one of the same type.
		/// </summary>
		public virtual bool AllowToMatch(CustomEFObject aApplicant, ImportContext aImportContext)
		{
			return aApplicant != null && aApplicant.GetType() == GetType();
		}

		/// <summary>
		/// Puts into <paramref name="aList"/> the entities to export, each after those it refers to:
		/// this one before <paramref name="aBeforeObject"/> (or at the end), then its children.
		/// Returns false when <paramref name="aProgress"/> (the count so far) asks to stop.
		/// </summary>
		public bool FillExportSequence(List<CustomEFObject> aList, CustomEFObject aBeforeObject = null, Func<int, bool> aProgress = null, Func<CustomEFObject, string, bool> aSkip = null)
		{
			return InternalFillExportSequence(aList, aBeforeObject, aProgress ?? (i => true), aSkip ?? ((o, p) => false));
		}

		protected virtual bool InternalFillExportSequence(List<CustomEFObject> aList, CustomEFObject aBeforeObject, Func<int, bool> aProgress, Func<CustomEFObject, string, bool> aSkip)
		{
			if (aList.Contains(this))
				return true;
			var lIndex = aBeforeObject == null ? -1 : aList.IndexOf(aBeforeObject);
			if (lIndex < 0)
				aList.Add(this);
			else
				aList.Insert(lIndex, this);
			if (!aProgress(aList.Count))
				return false;
			foreach (var lProperty in GetCopiedProperties(GetType()).Where(p => typeof(IEFList).IsAssignableFrom(p.PropertyType)))
				if (!aSkip(this, lProperty.Name) && !InternalFillExportSequence(lProperty, aList, aBeforeObject, aProgress, aSkip))
					return false;
			return true;
		}

		/// <summary>Puts the entities held by <paramref name="aProperty"/> (a child list or an entity) into the export sequence.</summary>
		protected bool InternalFillExportSequence(PropertyInfo aProperty, List<CustomEFObject> aList, CustomEFObject aBeforeObject, Func<int, bool> aProgress, Func<CustomEFObject, string, bool> aSkip)
		{
			if (aProperty == null)
				return true;
			var lValue = aProperty.GetValue(this, null);
			var lItems = lValue is CustomEFObject ? new[] { lValue } : (lValue as IEnumerable ?? new object[0]).Cast<object>();
			foreach (var lItem in lItems.OfType<CustomEFObject>().ToList())
				if (!lItem.InternalFillExportSequence(aList, aBeforeObject, aProgress, aSkip))
					return false;
			return true;
		}

		/// <summary>The display name of the entity type.</summary>
		public override string ToString()
		{
			var attribute = TypeDescriptor.GetAttributes(this)[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
			return attribute != null && !string.IsNullOrEmpty(attribute.DisplayName) ? attribute.DisplayName : GetType().Name;
		}
	}
}
