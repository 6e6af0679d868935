/*
 * Maps four child entities onto their owners for Entity Framework 6. Each class registers a
 * required owner and names the owner collection that holds the children. It binds the OwnerId
 * foreign key and turns on cascade delete, so removing an owner removes its children in the
 * database.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class BOBitJet : EntityTypeConfiguration<SimulatorModel.BOBitJet>
    {
        public BOBitJet()
        {
            // A required owner makes OwnerId non-nullable, so a fixed jet row cannot be saved
            // without an owner.
            HasRequired(t => t.Owner)
                .WithMany(t => t._FixedNozzles)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
        }
    }



    public class DataAtFlowRate : EntityTypeConfiguration<SimulatorModel.DataAtFlowRate>
    {
        public DataAtFlowRate()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._DataByFlowRate)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }


    public class ActiveDataAtFlowRate : EntityTypeConfiguration<SimulatorModel.ActiveDataAtFlowRate>
    {
        public ActiveDataAtFlowRate()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._Results)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class VariableBitJet : EntityTypeConfiguration<SimulatorModel.VariableBitJet>
    {
        public VariableBitJet()
        {
            HasRequired(t => t.Owner)
                .WithMany(t => t._Nozzles)
                .HasForeignKey(t => t.OwnerId)
                .WillCascadeOnDelete();
        }
    }
}
