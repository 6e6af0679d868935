using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace EFCore
{
	/// <summary>
	/// A unit domain (depth, pipe size, pressure, ...): values of the domain are stored in its
	/// source unit and shown in the unit the current unit system gives it.
	/// </summary>
	public class Domain : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_Domain_Name", IsUnique = true)]
		public string _Name { get; set; }

		/// <summary>Marks the domains the program itself ships (not user-made).</summary>
		public long _SystemId { get; set; }

		public long SourceUOMId { get; set; }

		/// <summary>The unit the values of the domain are stored in.</summary>
		public virtual UnitOfMeasure SourceUOM { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		/// <summary>The symbol (name) of the unit the current unit system shows the domain in.</summary>
		public static string GetCurrentOUMSymbol(CoreContext aContext, long aDomainId)
		{
			var link = UnitSystem.GetCurrentLink(aDomainId);
			if (link != null && link.UOM != null)
				return link.UOM.Name;
			var domain = aContext?._Domains.Find(aDomainId);
			return domain?.SourceUOM?.Name ?? string.Empty;
		}
	}

	/// <summary>The unit a unit system shows one domain in.</summary>
	public class DomainInUS : CustomEFObject
	{
		public long UnitSystemId { get; set; }

		public virtual UnitSystem UnitSystem { get; set; }

		public long DomainId { get; set; }

		public virtual Domain Domain { get; set; }

		public long UOMId { get; set; }

		public virtual UnitOfMeasure UOM { get; set; }

		public int DecimalDigits { get; set; }

		/// <summary>Replaces the multiplier of the unit for this domain when set.</summary>
		public double? BaseMultiplier { get; set; }
	}
}
