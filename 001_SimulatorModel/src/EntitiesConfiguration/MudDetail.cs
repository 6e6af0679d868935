/*
 * Makes each MudDetail depend on a required SimulationProcess via SimulationProcessId, listed in
 * its _FluidsInHole collection; deleting a SimulationProcess cascades to its MudDetail rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class MudDetail : EntityTypeConfiguration<SimulatorModel.MudDetail>
    {
        public MudDetail()
            : base()
        {
            HasRequired(e1 => e1.SimulationProcess)
                .WithMany(e2 => e2._FluidsInHole)
                .HasForeignKey(e1 => e1.SimulationProcessId)
                .WillCascadeOnDelete(true);
        }
    }
}
