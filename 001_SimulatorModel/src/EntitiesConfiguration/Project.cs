/*
 * Configures the Project entity's lookup references and its two pressure profiles. The unit system
 * is required; well type, well function, well profile, operator, contractor and oil field are
 * optional, and none of these links cascades, so removing a lookup row never deletes projects.
 * Pore and fracture pressure gradient rows are owned by the project and deleted with it.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class Project : EntityTypeConfiguration<SimulatorModel.Project>
    {
        public Project()
        {
            // Required: every project must carry a unit system.
            HasRequired<EFCore.UnitSystem>(e => e._UnitSystem).WithMany().HasForeignKey<long?>(e => e._UnitSystemId).WillCascadeOnDelete(false);
            HasOptional<WellType>(e => e._WellType).WithMany().HasForeignKey<long?>(e => e._WellTypeId).WillCascadeOnDelete(false);
            HasOptional<WellFunction>(e => e._WellFunction).WithMany().HasForeignKey<long?>(e => e._WellFunctionId).WillCascadeOnDelete(false);
            HasOptional<WellProfile>(e => e._WellProfile).WithMany().HasForeignKey<long?>(e => e._WellProfileId).WillCascadeOnDelete(false);
            // Operator and contractor both point at Company, each through its own key column, and
            // WithMany() adds no collection to Company.
            HasOptional<Company>(e => e._Operator).WithMany().HasForeignKey<long?>(e => e._OperatorId).WillCascadeOnDelete(false);
            HasOptional<Company>(e => e._Contractor).WithMany().HasForeignKey<long?>(e => e._ContractorId).WillCascadeOnDelete(false);
            HasOptional<OilField>(e => e._OilField).WithMany().HasForeignKey<long?>(e => e._OilFieldId).WillCascadeOnDelete(false);
        }
    }
    public class ProjectPorePressureGradient : EntityTypeConfiguration<SimulatorModel.ProjectPorePressureGradient>
    {
        public ProjectPorePressureGradient()
        {
            HasRequired<SimulatorModel.Project>(e1 => e1.Project).WithMany(e2 => e2._PorePressureProfile).HasForeignKey<long?>(e1 => e1.ProjectId).WillCascadeOnDelete(true);
        }
    }
    public class ProjectFracturePressureGradient : EntityTypeConfiguration<SimulatorModel.ProjectFracturePressureGradient>
    {
        public ProjectFracturePressureGradient()
        {
            HasRequired<SimulatorModel.Project>(e1 => e1.Project).WithMany(e2 => e2._FracturePressureProfile).HasForeignKey<long?>(e1 => e1.ProjectId).WillCascadeOnDelete(true);
        }
    }
}
