/*
 * Ties each downhole-equipment row to a required owner through OwnerId; deleting the owner deletes
 * its equipment rows through a database cascade.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DSDownholeEquipment : EntityTypeConfiguration<SimulatorModel.DSDownholeEquipment>
    {
        public DSDownholeEquipment()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._DownholeEquipment)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }
}
