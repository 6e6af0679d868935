using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace EFCore
{
	/// <summary>A set of units, one per domain, that values are shown and entered in.</summary>
	public class UnitSystem : CustomEFObject
	{
		[Required]
		[MaxLength(450)]
		[Index("IX_UnitSystem_Name", IsUnique = true)]
		public string _Name { get; set; }

		public string _Details { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		public virtual ICollection<DomainInUS> DomainInUSs { get; set; } = new List<DomainInUS>();

		/// <summary>The unit system values are shown in; none: values are shown as stored.</summary>
		public static UnitSystem Current { get; set; }

		/// <summary>The unit the current unit system gives the domain, or null.</summary>
		public static DomainInUS GetCurrentLink(long aDomainId)
		{
			return Current?.DomainInUSs?.FirstOrDefault(d => d.DomainId == aDomainId);
		}

		/// <summary>A stored value of the domain, converted from its source unit to the current unit.</summary>
		public static double FromSource(double aValue, long aDomainId)
		{
			var link = GetCurrentLink(aDomainId);
			if (link == null || link.UOM == null || link.Domain?.SourceUOM == null)
				return aValue;
			return link.UOM.FromBase(link.Domain.SourceUOM.ToBase(aValue), link.BaseMultiplier);
		}

		/// <summary>A value entered in the current unit of the domain, converted to its source unit.</summary>
		public static double ToSource(double aValue, long aDomainId)
		{
			var link = GetCurrentLink(aDomainId);
			if (link == null || link.UOM == null || link.Domain?.SourceUOM == null)
				return aValue;
			return link.Domain.SourceUOM.FromBase(link.UOM.ToBase(aValue, link.BaseMultiplier));
		}
	}

	/// <summary>Data the program itself ships, named and described.</summary>
	public class SystemData : CustomEFObject
	{
		public string Name { get; set; }

		public string Description { get; set; }
	}
}
