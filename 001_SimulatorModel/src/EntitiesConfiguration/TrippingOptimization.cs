/*
 * Three relationship maps for tripping-optimization children, each required and cascading, all
 * keyed by OwnerId: OptSpeedMode rows go in their owner's _Modes, SpeedAtDepth in _DataByDepth,
 * and TOOperationDuration in _Durations. Deleting an owner removes those rows with it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    /// <summary>
    /// Saving an OptSpeedMode needs a valid OwnerId, since the link is required.
    /// </summary>
    public class OptSpeedMode : EntityTypeConfiguration<SimulatorModel.OptSpeedMode>
    {
        public OptSpeedMode()
            : base()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._Modes)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }

    public class SpeedAtDepth : EntityTypeConfiguration<SimulatorModel.SpeedAtDepth>
    {
        public SpeedAtDepth()
            : base()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._DataByDepth)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }

    public class TOOperationDuration : EntityTypeConfiguration<SimulatorModel.TOOperationDuration>
    {
        public TOOperationDuration()
            : base()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._Durations)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }
}
