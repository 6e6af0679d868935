/*
 * Binds custom pressure-loss converter rows and flow-rate check points to a required owner through
 * OwnerId. Cascade delete is on, so an owner's converter and check point rows are removed together
 * with the owner.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class CustomPressureLossConverter : EntityTypeConfiguration<SimulatorModel.CustomPressureLossConverter>
    {
        public CustomPressureLossConverter()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._Converter)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }



    public class FlowRateCheckPoint : EntityTypeConfiguration<SimulatorModel.FlowRateCheckPoint>
    {
        public FlowRateCheckPoint()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._CheckPoints)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }
}
