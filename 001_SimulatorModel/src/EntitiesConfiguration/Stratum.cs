/*
 * Gives Stratum two required links: a rock with no back-collection and cascade off, so a
 * referenced rock cannot be deleted, and a Project whose _Lithology lists it, whose deletion
 * deletes its strata.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class Stratum : EntityTypeConfiguration<SimulatorModel.Stratum>
    {
        public Stratum()
            : base()
        {
            HasRequired(e1 => e1._Rock)
                .WithMany()
                .HasForeignKey(e1 => e1._RockId)
                .WillCascadeOnDelete(false);

            HasRequired(e1 => e1.Project)
                .WithMany(e2 => e2._Lithology)
                .HasForeignKey(e1 => e1.ProjectId)
                .WillCascadeOnDelete(true);
        }
    }
}
