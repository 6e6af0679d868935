/*
 * Builds the ownership tree under Fluid: a fluid owns its expansion factors and PVT tests, and
 * each PVT test owns its readings, all cascading, while the fluid group is a shared lookup.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class FluidExpansionFactors : EntityTypeConfiguration<SimulatorModel.FluidExpansionFactors>
    {
        public FluidExpansionFactors()
        {
            HasRequired<SimulatorModel.Fluid>(e1 => e1.Owner).WithMany(e2 => e2._ExpansionFactors).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
    public class FluidPVTTest : EntityTypeConfiguration<SimulatorModel.FluidPVTTest>
    {
        public FluidPVTTest()
        {
            HasRequired<SimulatorModel.Fluid>(e1 => e1.Owner).WithMany(e2 => e2._PVTTests).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
    public class PVTReadings : EntityTypeConfiguration<SimulatorModel.PVTReadings>
    {
        public PVTReadings()
        {
            // Second cascade level: deleting a Fluid deletes its PVT tests, which in turn deletes
            // their PVT readings.
            HasRequired<SimulatorModel.FluidPVTTest>(e1 => e1.Owner).WithMany(e2 => e2._PVTData).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
    public class Fluid : EntityTypeConfiguration<SimulatorModel.Fluid>
    {
        public Fluid()
        {
            // No type argument on HasForeignKey, so the key type follows _FluidGroupId as
            // declared; without cascade, groups never take fluids with them.
            HasRequired<SimulatorModel.FluidGroup>(t => t._FluidGroup).WithMany().HasForeignKey(e => e._FluidGroupId).WillCascadeOnDelete(false);
        }
    }
}
