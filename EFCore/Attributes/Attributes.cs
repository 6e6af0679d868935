using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace EFCore
{
	/// <summary>Fails when the list the property holds is null or has no items.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ListIsEmptyAttribute : ValidationAttribute
	{
		public ListIsEmptyAttribute()
			: base("{0} is empty.")
		{
		}

		public override bool IsValid(object value)
		{
			var list = value as IEnumerable;
			return list != null && list.Cast<object>().Any();
		}
	}

	/// <summary>
	/// Checks the object the property holds (each item, for a list) with all its own validation
	/// attributes, and reports their errors under the property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ValidateObjectAttribute : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			if (value == null)
				return ValidationResult.Success;
			var objects = value is IEnumerable && !(value is string) ? ((IEnumerable)value).Cast<object>() : new[] { value };
			var results = new List<ValidationResult>();
			// The owner checks each child: its own attributes, and the checks that need the owner.
			var owner = validationContext.ObjectInstance as CustomEFObject;
			foreach (var item in objects.Where(t => t != null))
			{
				var itemContext = new ValidationContext(item, validationContext, null);
				if (owner != null)
					owner.ValidateChild(itemContext, results);
				else
					Validator.TryValidateObject(item, itemContext, results, true);
			}
			if (results.Count == 0)
				return ValidationResult.Success;
			var memberNames = validationContext.MemberName != null ? new[] { validationContext.MemberName } : null;
			return new ValidationResult(string.Join(Environment.NewLine, results.Select(t => t.ErrorMessage)), memberNames);
		}
	}

	/// <summary>
	/// Marks a value that is calculated from another property and can also be entered, which then
	/// recalculates that property (<see cref="PropertyName"/>).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class Calculated2WaysAttribute : Attribute
	{
		public Calculated2WaysAttribute(string aPropertyName)
		{
			PropertyName = aPropertyName;
		}

		/// <summary>The property the value is calculated from.</summary>
		public string PropertyName { get; }
	}

	/// <summary>Marks a property whose imported value replaces the existing one (instead of being merged).</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
	public class ImportReplaceAttribute : Attribute
	{
	}

	/// <summary>Marks a property that an import does not set.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
	public class NotImportableAttribute : Attribute
	{
	}
}
