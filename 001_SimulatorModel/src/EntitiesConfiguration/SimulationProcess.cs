/*
 * Stores simulation processes in an explicitly named SimulationProcesses table, each owned by a
 * project and optionally tied to a drilling interval and a drill string.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class SimulationProcess : EntityTypeConfiguration<SimulatorModel.SimulationProcess>
    {
        public SimulationProcess()
        {
            ToTable("SimulationProcesses");
            HasRequired<SimulatorModel.Project>(child => child.Project).WithMany(owner => owner._SimulationResults).HasForeignKey<long?>(child => child.ProjectId).WillCascadeOnDelete(true);
            // Interval and drill string links don't cascade, so deleting either never deletes a
            // process; processes are removed through the project link above.
            HasOptional<SimulatorModel.DrillingInterval>(t=>t._Interval).WithMany().HasForeignKey<long?>(t=>t._IntervalId).WillCascadeOnDelete(false);
            HasOptional<DrillString>(t=>t._Column).WithMany().HasForeignKey<long?>(t=>t._ColumnId).WillCascadeOnDelete(false);
        }
    }

}
