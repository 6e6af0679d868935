/*
 * Configures pumping modes and displacement fluids, both of which belong to a required owner and
 * are deleted with it. Each fluid entry also points at a shared fluid record.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class PumpingMode : EntityTypeConfiguration<SimulatorModel.PumpingMode>
    {
        public PumpingMode()
        {
            HasRequired(child => child.Owner)
                .WithMany(owner => owner._Modes)
                .HasForeignKey(child => child.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class DisplacementFluid : EntityTypeConfiguration<SimulatorModel.DisplacementFluid>
    {
        public DisplacementFluid()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._FluidsToBePumped)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
            // No cascade here, so a referenced fluid cannot be deleted while entries still use it.
            HasRequired(t => t._Fluid)
                .WithMany()
                .HasForeignKey(t => t._FluidId)
                .WillCascadeOnDelete(false);
        }
    }
}
