/*
 * Declares two cascading one-to-many links: a project owns its ProjectDrillingProcess rows through
 * ProjectId, and a DrillingProcess owns its operations through DrillingProcessId.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class ProjectDrillingProcess: EntityTypeConfiguration<SimulatorModel.ProjectDrillingProcess>
    {
        public ProjectDrillingProcess()
        {
            this.HasRequired<SimulatorModel.Project>(t => t.Project).WithMany(t => t._DrillingProcess).HasForeignKey<long?>(t => t.ProjectId).WillCascadeOnDelete(true);
        }
    }
    public class DrillingProcess : EntityTypeConfiguration<SimulatorModel.DrillingProcess>
    {
        public DrillingProcess()
        {
            // Written from the principal side with HasMany and WithRequired, which maps the same
            // relationship as a HasRequired call on DrillingOperation would.
            this.HasMany<DrillingOperation>(t => t._Operations).WithRequired(t => t.DrillingProcess).HasForeignKey<long?>(t => t.DrillingProcessId).WillCascadeOnDelete(true);
        }
    }
}
