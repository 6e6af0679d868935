using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace EFCore.ValidationExt
{
	/// <summary>
	/// Checks that a number is greater than a bound. The bound is given in SI; with a domain id
	/// (not -1) it is converted to the current unit of that domain, as the property shows its value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class GreaterThanAttribute : ValidationAttribute
	{
		public GreaterThanAttribute(double aMinimum, long aDomainId = -1)
			: base("{0} must be greater than {1}.")
		{
			Minimum = aMinimum;
			DomainId = aDomainId;
		}

		/// <summary>The bound, in SI.</summary>
		public double Minimum { get; }

		/// <summary>The domain of the value, or -1 when it is not converted.</summary>
		public long DomainId { get; }

		/// <summary>The bound in the unit the property shows.</summary>
		protected double ShownMinimum => DomainId >= 0 ? UnitSystem.FromSource(Minimum, DomainId) : Minimum;

		protected virtual bool Passes(double aValue) => aValue > ShownMinimum;

		public override bool IsValid(object value)
		{
			if (value == null)
				return true;
			return Passes(Convert.ToDouble(value, CultureInfo.InvariantCulture));
		}

		public override string FormatErrorMessage(string name)
		{
			return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, ShownMinimum);
		}
	}

	/// <summary>Checks that a number is greater than or equal to a bound (see <see cref="GreaterThanAttribute"/>).</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class GreaterThanOrEqualAttribute : GreaterThanAttribute
	{
		public GreaterThanOrEqualAttribute(double aMinimum, long aDomainId = -1)
			: base(aMinimum, aDomainId)
		{
			ErrorMessage = "{0} must be greater than or equal to {1}.";
		}

		protected override bool Passes(double aValue) => aValue >= ShownMinimum;
	}

	/// <summary>
	/// Checks that a number lies in a range. With <c>aConvert</c> the bounds are SI values of the
	/// domain and are converted to its current unit, as the property shows its value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class RangeExtAttribute : RangeAttribute
	{
		public RangeExtAttribute(double aMinimum, double aMaximum, long aDomainId, bool aConvert)
			: base(aMinimum, aMaximum)
		{
			DomainId = aDomainId;
			ConvertBounds = aConvert;
		}

		/// <summary>The domain of the value.</summary>
		public long DomainId { get; }

		/// <summary>Whether the bounds are converted to the current unit of the domain.</summary>
		public bool ConvertBounds { get; }

		double Shown(object aBound)
		{
			var bound = Convert.ToDouble(aBound, CultureInfo.InvariantCulture);
			return ConvertBounds ? UnitSystem.FromSource(bound, DomainId) : bound;
		}

		public override bool IsValid(object value)
		{
			if (value == null)
				return true;
			var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			return number >= Shown(Minimum) && number <= Shown(Maximum);
		}

		public override string FormatErrorMessage(string name)
		{
			return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, Shown(Minimum), Shown(Maximum));
		}
	}

	/// <summary>The same check as <see cref="RangeExtAttribute"/>, under the name some entities use.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class RangeAttributeExt : RangeExtAttribute
	{
		public RangeAttributeExt(double aMinimum, double aMaximum, long aDomainId, bool aConvert)
			: base(aMinimum, aMaximum, aDomainId, aConvert)
		{
		}
	}

	/// <summary>
	/// Checks that a value is given: not null and not an empty string (unless allowed). A reference
	/// id of 0 is given: it is the key of an owner that is not stored yet.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
	public class RequiredAttribute : System.ComponentModel.DataAnnotations.RequiredAttribute
	{
	}
}
