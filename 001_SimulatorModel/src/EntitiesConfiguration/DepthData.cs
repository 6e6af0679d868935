/*
 * Makes each depth data row a required child of a SimulationProcess, reached through its
 * _DataByDepth collection, so deleting a process deletes its rows.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DepthData : EntityTypeConfiguration<SimulatorModel.DepthData>
    {
        public DepthData()
        {
            HasRequired<SimulatorModel.SimulationProcess>(child => child.SimulationProcess).WithMany(owner => owner._DataByDepth).HasForeignKey<long?>(child => child.SimulationProcessId).WillCascadeOnDelete(true);
        }
    }
}
