/*
 * Maps the rows hanging off ECDOptimization and the fluid-in-hole entries. FlowRateVsROP rows fill
 * the optimization's _DataSet and ActiveFlowRateVsROP rows its _Results, both deleted with it.
 * FluidInHole rows belong to a CustomOptimization and SPFluidInHole rows to a SimulationProcess,
 * and each of them references a FluidProperties record.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class FlowRateVsROP : EntityTypeConfiguration<SimulatorModel.FlowRateVsROP>
    {
        public FlowRateVsROP()
        {
            HasRequired<SimulatorModel.ECDOptimization>(e1 => e1.Owner).WithMany(e2 => e2._DataSet).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }

    /// <summary>
    /// Same owner type as FlowRateVsROP but a separate collection, so data set rows and result rows
    /// stay apart.
    /// </summary>
    public class ActiveFlowRateVsROP : EntityTypeConfiguration<SimulatorModel.ActiveFlowRateVsROP>
    {
        public ActiveFlowRateVsROP()
        {
            HasRequired<SimulatorModel.ECDOptimization>(e1 => e1.Owner).WithMany(e2 => e2._Results).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
    /// <summary>
    /// Named ECFluidInHole, but configures the FluidInHole entity.
    /// </summary>
    public class ECFluidInHole : EntityTypeConfiguration<SimulatorModel.FluidInHole>
    {
        public ECFluidInHole()
        {
            this.HasRequired<SimulatorModel.CustomOptimization>(t => t.Owner).WithMany(t => t._FluidsInHole).HasForeignKey<long?>(t => t.OwnerId).WillCascadeOnDelete(true);
            // The fluid link has no cascade, so deleting a FluidProperties record never removes
            // fluid-in-hole entries; the owner link above is what removes them.
            this.HasRequired<SimulatorModel.FluidProperties>(t => t._Fluid).WithMany().HasForeignKey<long?>(t => t._FluidId).WillCascadeOnDelete(false);
        }
    }
    public class SPFluidInHole : EntityTypeConfiguration<SimulatorModel.SPFluidInHole>
    {
        public SPFluidInHole()
        {
            this.HasRequired<SimulatorModel.SimulationProcess>(t => t.Owner).WithMany(t => t._InitialFluids).HasForeignKey<long?>(t => t.OwnerId).WillCascadeOnDelete(true);
            this.HasRequired<SimulatorModel.FluidProperties>(t => t._Fluid).WithMany().HasForeignKey<long?>(t => t._FluidId).WillCascadeOnDelete(false);
        }
    }
}
