/*
 * Links each fluid-to-pump entry to its owner, which deletes the entry along with it, and to a
 * shared fluid whose deletion is blocked while entries reference it.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DMTFluid : EntityTypeConfiguration<SimulatorModel.DMTFluid>
	{
		public DMTFluid()
		{
			HasRequired(t => t.Owner)
				.WithMany(t => t._FluidsToBePumped)
				.HasForeignKey(t => t.OwnerId)
				.WillCascadeOnDelete();
			HasRequired(t => t._Fluid)
				.WithMany()
				.HasForeignKey(t => t._FluidId)
				.WillCascadeOnDelete(false);
		}
	}
}
