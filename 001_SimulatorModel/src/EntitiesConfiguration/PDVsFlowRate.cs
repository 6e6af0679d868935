/*
 * Makes each PDVsFlowRate row a required child of a MudMotorPerformance, held in its _PressureLoss
 * collection and deleted along with it.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class PDVsFlowRate : EntityTypeConfiguration<SimulatorModel.PDVsFlowRate>
    {
        public PDVsFlowRate()
        {
            
            HasRequired<MudMotorPerformance>(e1 => e1.Owner).WithMany(e2 => e2._PressureLoss).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
           
        }
    }
}
