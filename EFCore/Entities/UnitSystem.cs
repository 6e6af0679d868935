using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;

namespace EFCore
{
	/// <summary>A set of units, one per domain, that values are shown and entered in.</summary>
	public class UnitSystem : CustomEFObject
	{
		public UnitSystem()
		{
			_Domains = new EFList<UnitSystem, DomainInUS>(this, domainsProperty, (t, v) => t._UnitSystem = v);
		}

		[Required]
		[MaxLength(450)]
		[Index("IX_UnitSystem_Name", IsUnique = true)]
		public string _Name { get; set; }

		[NotMapped]
		public string Name { get { return _Name; } set { SetValue(_Name, value, v => _Name = v); } }

		public EFList<UnitSystem, DomainInUS> _Domains { get; private set; }

		/// <summary>The unit of each domain, loaded from the store on first access.</summary>
		[NotMapped]
		public EFList<UnitSystem, DomainInUS> Domains { get { _Domains.LoadData(); return _Domains; } }

		private static Expression<System.Func<UnitSystem, ICollection<DomainInUS>>> domainsProperty = t => t._Domains;

		/// <summary>The unit system values are shown in; none: values are shown as stored.</summary>
		public static UnitSystem Current { get; set; }

		/// <summary>The unit a unit system (the current one by default) gives the domain, or null.</summary>
		public static DomainInUS GetCurrentLink(long aDomainId, UnitSystem aUnitSystem = null)
		{
			return (aUnitSystem ?? Current)?.Domains.FirstOrDefault(d => d._Domain != null && d._Domain._SystemId == aDomainId);
		}

		/// <summary>A stored value of the domain, converted from its source unit to the unit of the unit system (the current one by default).</summary>
		public static double FromSource(double aValue, long aDomainId, UnitSystem aUnitSystem = null)
		{
			var link = GetCurrentLink(aDomainId, aUnitSystem);
			if (link?._UOM == null || link._Domain.SourceUOM == null)
				return aValue;
			return link._UOM.FromBase(link._Domain.SourceUOM.ToBase(aValue));
		}

		/// <summary>A value entered in the unit of the unit system (the current one by default), converted to the source unit of the domain.</summary>
		public static double ToSource(double aValue, long aDomainId, UnitSystem aUnitSystem = null)
		{
			var link = GetCurrentLink(aDomainId, aUnitSystem);
			if (link?._UOM == null || link._Domain.SourceUOM == null)
				return aValue;
			return link._Domain.SourceUOM.FromBase(link._UOM.ToBase(aValue));
		}
	}

	/// <summary>Unit conversion of plain values.</summary>
	public static class MeasuredExt
	{
		/// <summary>A value entered in the current unit of the domain, in the domain's source unit.</summary>
		public static double ToSource(this double aValue, long aDomainId)
		{
			return UnitSystem.ToSource(aValue, aDomainId);
		}
	}

	/// <summary>A value the program keeps in the store under a key, such as the culture the catalogues are written in.</summary>
	public class SystemData : CustomEFObject
	{
		[MaxLength(450)]
		[Index("IX_SystemData_Key", IsUnique = true)]
		public string _Key { get; set; }

		public string _Value { get; set; }
	}
}
