/*
 * Maps each TimeRecord to a required Owner via OwnerId and to the owner's _TimeLog collection;
 * removing the owner cascades to delete its time records.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class TimeRecord : EntityTypeConfiguration<SimulatorModel.TimeRecord>
    {
        public TimeRecord()
            : base()
        {
            HasRequired(child => child.Owner)
                .WithMany(owner => owner._TimeLog)
                .HasForeignKey(child => child.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }
}
