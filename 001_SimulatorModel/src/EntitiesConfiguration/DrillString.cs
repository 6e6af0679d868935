/*
 * Sets up the chain Project, DrillString, BitJet with cascade on both links, so deleting a project
 * removes its drill strings and, through them, their bit jets.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class BitJet : EntityTypeConfiguration<SimulatorModel.BitJet>
    {
        public BitJet()
        {
            HasRequired<DrillString>(e1 => e1.DrillString).WithMany(e2 => e2._BitJets).HasForeignKey<long?>(e1 => e1.DrillStringId).WillCascadeOnDelete(true);
        }
    }
    /// <summary>
    /// Configures the DrillString entity itself, giving it a required Project owner.
    /// </summary>
    public class ProjectDrillString : EntityTypeConfiguration<DrillString>
    {
        public ProjectDrillString()
        {
            HasRequired<SimulatorModel.Project>(e1 => e1.Owner).WithMany(e2 => e2._DrillStrings).HasForeignKey<long?>(e => e.OwnerId).WillCascadeOnDelete(true);
        }
    }
}
