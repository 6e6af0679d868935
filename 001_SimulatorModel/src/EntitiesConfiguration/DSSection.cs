/*
 * Makes each drill-string section a child of a Column, held in its _Sections and deleted with it,
 * and a user of a required pipe that sections never delete.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class DSSection : EntityTypeConfiguration<SimulatorModel.DSSection>
    {
        public DSSection()
        {
            HasRequired<Column>(e1 => e1.DrillString).WithMany(e2 => e2._Sections).HasForeignKey<long?>(e => e.DrillStringId).WillCascadeOnDelete(true);
            HasRequired<SimulatorModel.Pipe>(e => e._Pipe).WithMany().HasForeignKey<long?>(e => e._PipeId).WillCascadeOnDelete(false);
        }
    }
}
