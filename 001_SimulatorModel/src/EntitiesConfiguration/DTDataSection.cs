/*
 * Ties each DTDataSection to its owning Pipe via OwnerId, listed in the pipe's _Specification
 * collection, so deleting the pipe deletes these sections.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DTDataSection : EntityTypeConfiguration<SimulatorModel.DTDataSection>
    {
        public DTDataSection()
        {
            HasRequired<SimulatorModel.Pipe>(e1 => e1.Owner).WithMany(e2 => e2._Specification).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
}
