/*
 * Exposes the unit catalogue tables (measures, units, domains, unit systems, their per-domain
 * units and keyed system values) as Entity Framework sets of the context.
 */
using System.Data.Entity;

namespace EFCore
{
	/// <summary>The unit catalogue sets of the context.</summary>
	public partial class CoreContext
	{
		public DbSet<Measure> _Measures { get; set; }
		public DbSet<UnitOfMeasure> _UnitOfMeasures { get; set; }
		public DbSet<Domain> _Domains { get; set; }
		public DbSet<UnitSystem> _UnitSystems { get; set; }
		public DbSet<DomainInUS> _DomainInUSs { get; set; }
		public DbSet<SystemData> _SystemDatas { get; set; }
	}
}
