/*
 * Links each drilling interval to a required hole size, shared and never cascaded, and to an
 * optional owning project.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DrillingInterval : EntityTypeConfiguration<SimulatorModel.DrillingInterval>
    {
        public DrillingInterval()
        {
            HasRequired<HoleSize>(e1 => e1._HoleSize).WithMany().HasForeignKey<long?>(e1 => e1._HoleSizeId).WillCascadeOnDelete(false);
            // Optional, yet cascading: deleting a project deletes its intervals and, through the
            // CasingString mapping, their casing strings; intervals with a null ProjectId are
            // untouched.
            HasOptional<SimulatorModel.Project>(e1 => e1.Project).WithMany(e2 => e2._DrilledIntervals).HasForeignKey<long?>(e1 => e1.ProjectId).WillCascadeOnDelete(true);
        }
    }
}
