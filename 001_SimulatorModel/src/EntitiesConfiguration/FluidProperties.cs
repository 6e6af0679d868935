/*
 * Links FluidProperties to its fluid type and its owned details, and gives mud details optional
 * base-oil and brine references to Fluid.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class FluidProperties : EntityTypeConfiguration<SimulatorModel.FluidProperties>
    {
        public FluidProperties()
        {
            // _FluidType points at a Fluid used as a lookup; WithMany() adds no collection on
            // Fluid and no cascade.
            HasRequired<SimulatorModel.Fluid>(e1 => e1._FluidType).WithMany().HasForeignKey<long?>(e1 => e1._FluidTypeId).WillCascadeOnDelete(false);
        }
    }
    public class FluidDetail : EntityTypeConfiguration<SimulatorModel.FluidDetail>
    {
        public FluidDetail()
        {
            // Details live in the properties' _Details collection and are deleted with their
            // FluidProperties owner.
            HasRequired<SimulatorModel.FluidProperties>(e1 => e1.Owner).WithMany(e2=>e2._Details).HasForeignKey<long?>(e1 => e1.OwnerId).WillCascadeOnDelete(true);
        }
    }
    public class MudDetails : EntityTypeConfiguration<SimulatorModel.MudDetails>
    {
        public MudDetails()
        {
            // Both optional references target Fluid through separate keys, and neither cascades,
            // so deleting a Fluid never deletes mud details.
            HasOptional<SimulatorModel.Fluid>(e1 => e1._BaseOil).WithMany().HasForeignKey<long?>(e1 => e1._BaseOilId).WillCascadeOnDelete(false);
            HasOptional<SimulatorModel.Fluid>(e1 => e1._Brine).WithMany().HasForeignKey<long?>(e1 => e1._BrineId).WillCascadeOnDelete(false);
        }
    }
}
