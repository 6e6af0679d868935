using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EFCore
{
	/// <summary>A measured quantity (length, pressure, ...) that owns its units of measure.</summary>
	public class Measure : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_Measure_Name", IsUnique = true)]
		public string _Name { get; set; }

		/// <summary>Marks the measures the program itself ships (not user-made).</summary>
		public long _SystemId { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		public virtual ICollection<UnitOfMeasure> UnitOfMeasures { get; set; } = new List<UnitOfMeasure>();
	}

	/// <summary>
	/// A unit of a measure: a value x in this unit is (A + B·x) / (C + D·x) in the measure's base unit,
	/// the unit whose factors are A=0, B=1, C=1, D=0.
	/// </summary>
	public class UnitOfMeasure : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_OUM_Name", IsUnique = true)]
		public string _Name { get; set; }

		public string _Symbol { get; set; }

		/// <summary>Whether this is the base unit of its measure.</summary>
		public bool _Base { get; set; }

		public double _Factor_A { get; set; }
		public double _Factor_B { get; set; }
		public double _Factor_C { get; set; }
		public double _Factor_D { get; set; }

		public virtual Measure Measure { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		/// <summary>A value in the base unit, converted to this unit.</summary>
		public double FromBase(double aValue)
		{
			return (_Factor_C * aValue - _Factor_A) / (_Factor_B - _Factor_D * aValue);
		}

		/// <summary>A value in this unit, converted to the base unit.</summary>
		public double ToBase(double aValue)
		{
			return (_Factor_A + _Factor_B * aValue) / (_Factor_C + _Factor_D * aValue);
		}
	}
}
