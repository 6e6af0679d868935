/*
 * Configures a calculation that may belong to an owner and may reference an interval and a drill
 * string, each through a nullable key.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class CustomOptimization : EntityTypeConfiguration<SimulatorModel.CustomOptimization>
    {
        public CustomOptimization()
        {
            HasOptional(t => t.Owner)
                .WithMany(t => t._EngineeringCalculations)
                .HasForeignKey(t => t.OwnerId)
				.WillCascadeOnDelete();

            // WithMany() with no argument gives the interval no back collection; cascade still
            // deletes this calculation when its interval is deleted.
            HasOptional(t => t._Interval)
                .WithMany()
                .HasForeignKey(t => t._IntervalId)
                .WillCascadeOnDelete();

            HasOptional(t => t._DrillString)
                .WithMany()
                .HasForeignKey(t => t._DrillStringId)
                .WillCascadeOnDelete();
        }
    }
}
