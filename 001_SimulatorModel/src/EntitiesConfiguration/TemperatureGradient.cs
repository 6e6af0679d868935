/*
 * Links TemperatureGradient optionally to a Project through ProjectId, so a gradient may have
 * none; argument-less WillCascadeOnDelete turns cascade on, so deleting the Project deletes linked
 * gradients.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class TemperatureGradient : EntityTypeConfiguration<SimulatorModel.TemperatureGradient>
    {
        public TemperatureGradient()
            : base()
        {
            HasOptional(e2 => e2.Project)
                .WithMany(e1 => e1._TemperatureProfile)
                .HasForeignKey(e2 => e2.ProjectId)
                .WillCascadeOnDelete();
        }
    }
}
