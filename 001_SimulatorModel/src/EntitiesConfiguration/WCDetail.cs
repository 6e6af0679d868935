/*
 * Requires every WCDetail to belong to a SimulationProcess via SimulationProcessId, appearing in
 * its _InitialComponents; deleting the process deletes these rows too.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class WCDetail : EntityTypeConfiguration<SimulatorModel.WCDetail>
    {
        public WCDetail()
            : base()
        {
            HasRequired(e1 => e1.SimulationProcess)
                .WithMany(e2 => e2._InitialComponents)
                .HasForeignKey(e1 => e1.SimulationProcessId)
                .WillCascadeOnDelete(true);
        }
    }
}
