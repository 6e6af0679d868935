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

		public string _Details { get; set; }

		/// <summary>Marks the measures the program itself ships (not user-made).</summary>
		public long _SystemId { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		[NotMapped]
		public string Details { get { return _Details; } set { SetValue(_Details, value, v => _Details = v); } }

		public virtual ICollection<UnitOfMeasure> UnitOfMeasures { get; set; } = new List<UnitOfMeasure>();
	}

	/// <summary>
	/// A unit of a measure; a value in this unit is value * BaseMultiplier + BaseAddition in the base (SI) unit.
	/// </summary>
	public class UnitOfMeasure : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_OUM_Name", 1, IsUnique = true)]
		public string _Name { get; set; }

		public string _Details { get; set; }

		public double BaseMultiplier { get; set; } = 1;

		public double BaseAddition { get; set; }

		public double ScaleFactor { get; set; } = 1;

		public double DecimalDigits { get; set; }

		public bool RoundTripMode { get; set; }

		[Index("IX_OUM_Name", 2, IsUnique = true)]
		public long MeasureId { get; set; }

		public virtual Measure Measure { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		/// <summary>A value in the base (SI) unit, converted to this unit.</summary>
		public double FromBase(double aValue, double? aMultiplier = null)
		{
			return (aValue - BaseAddition) / (aMultiplier ?? BaseMultiplier);
		}

		/// <summary>A value in this unit, converted to the base (SI) unit.</summary>
		public double ToBase(double aValue, double? aMultiplier = null)
		{
			return aValue * (aMultiplier ?? BaseMultiplier) + BaseAddition;
		}
	}
}
