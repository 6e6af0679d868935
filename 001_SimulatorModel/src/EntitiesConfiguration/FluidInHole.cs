/*
 * Maps two owned fluid lists: initial mud rows held by a Project in _MudInHole and mud portions
 * held by a SimulationProcess in _PumpedMuds, each deleted along with its owner.
 */
using SimulatorModel;

using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class ProjectInitialMud : EntityTypeConfiguration<SimulatorModel.ProjectInitialMud>
    {
        public ProjectInitialMud()
        {
            HasRequired<SimulatorModel.Project>(e1 => e1.Project).WithMany(e2 => e2._MudInHole).HasForeignKey<long?>(e1 => e1.ProjectId).WillCascadeOnDelete(true);
        }
    }
    public class MudPortion : EntityTypeConfiguration<SimulatorModel.MudPortion>
    {
        public MudPortion()
        {  
            HasRequired<SimulatorModel.SimulationProcess>(e1 => e1.Owner).WithMany(e2 => e2._PumpedMuds).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
}
