/*
 * Maps FeedingConcentration to a required Owner through OwnerId; the owner lists them in
 * _FCDistribution, and deleting the owner deletes them in the database.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class FeedingConcentration : EntityTypeConfiguration<SimulatorModel.FeedingConcentration>
    {
        public FeedingConcentration()
            : base()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._FCDistribution)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }
}
