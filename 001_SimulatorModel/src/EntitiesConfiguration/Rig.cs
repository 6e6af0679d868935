/*
 * Maps a rig's required rig type, its optional _FSPipe pipe and surface equipment, and its owning
 * Project.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{	
    public class Rig : EntityTypeConfiguration<SimulatorModel.Rig>
    {
        public Rig()
        {
            HasRequired<SimulatorModel.RigType>(e => e._RigType).WithMany().HasForeignKey<long?>(e => e._RigTypeId).WillCascadeOnDelete(false);
            HasOptional<SimulatorModel.Pipe>(e => e._FSPipe).WithMany().HasForeignKey<long?>(e => e._FSPipeId).WillCascadeOnDelete(false);
            HasOptional<SimulatorModel.SurfaceEquipment>(e => e._SurfaceEquipment).WithMany().HasForeignKey<long?>(e => e._SurfaceEquipmentId).WillCascadeOnDelete(false);
            // This is the one cascading link for rigs: deleting a project deletes its rigs.
            // HasForeignKey has no type argument, so the key type follows ProjectId as declared.
            HasRequired<SimulatorModel.Project>(e => e.Project).WithMany(e => e._Rig).HasForeignKey(e => e.ProjectId).WillCascadeOnDelete(true);
        }
   }
}
