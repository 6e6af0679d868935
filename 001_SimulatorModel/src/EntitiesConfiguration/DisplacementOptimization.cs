/*
 * Configures four child entities, each of which must have an owner and is deleted with it. The
 * fluid entries also reference a shared fluid record, and that reference does not cascade.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DOPumpingMode : EntityTypeConfiguration<SimulatorModel.DOPumpingMode>
    {
        public DOPumpingMode()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._Modes)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class FlowRateAtPumpedVolume : EntityTypeConfiguration<SimulatorModel.FlowRateAtPumpedVolume>
    {
        public FlowRateAtPumpedVolume()
        {
            // This child's foreign key property is _OwnerId, unlike the OwnerId its siblings use;
            // the mapping and the entity property must keep the same name.
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._DataVsPumpedVolume)
                .HasForeignKey(e1 => e1._OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class DOFluid : EntityTypeConfiguration<SimulatorModel.DOFluid>
    {
        public DOFluid()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._FluidsToBePumped)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
            // Cascade is off here, so deleting a fluid is not passed on to these entries; the
            // database refuses the delete while any entry still references it.
            HasRequired(t => t._Fluid)
                .WithMany()
                .HasForeignKey(t => t._FluidId)
                .WillCascadeOnDelete(false);
        }
    }

    public class DispOptOperationDuration : EntityTypeConfiguration<SimulatorModel.DispOptOperationDuration>
    {
        public DispOptOperationDuration()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._Durations)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
        }
    }
}
