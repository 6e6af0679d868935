using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EFCore
{
	/// <summary>
	/// A unit domain (depth, pipe size, pressure, ...): values of the domain are stored in its
	/// source unit and shown in the unit the current unit system gives it. Code names a domain
	/// by its <see cref="_SystemId"/>.
	/// </summary>
	public class Domain : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_Domain_Name", IsUnique = true)]
		public string _Name { get; set; }

		/// <summary>The fixed number of the domain, the same in every language.</summary>
		public long _SystemId { get; set; }

		/// <summary>The unit the values of the domain are stored in.</summary>
		public virtual UnitOfMeasure SourceUOM { get; set; }

		[NotMapped]
		public UnitOfMeasure _SourceUOM { get { return SourceUOM; } }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		/// <summary>The symbol of the unit the current unit system shows the domain in.</summary>
		public static string GetCurrentOUMSymbol(CoreContext aContext, long aDomainId)
		{
			var link = UnitSystem.GetCurrentLink(aDomainId);
			if (link != null && link._UOM != null)
				return link._UOM._Symbol;
			return string.Empty;
		}
	}

	/// <summary>The unit, and the number of decimals, a unit system shows one domain in.</summary>
	public class DomainInUS : CustomEFObject
	{
		public virtual UnitSystem _UnitSystem { get; set; }

		public virtual Domain _Domain { get; set; }

		public virtual UnitOfMeasure _UOM { get; set; }

		public int Precision { get; set; }
	}
}
