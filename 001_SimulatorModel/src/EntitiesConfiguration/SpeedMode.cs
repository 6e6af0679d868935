/*
 * Makes each SpeedMode a required child of a Tripping record, listed in its _Modes collection
 * through OwnerId and deleted along with it.
 */
using SimulatorModel;

using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{
    public class SpeedMode : EntityTypeConfiguration<SimulatorModel.SpeedMode>
    {
        public SpeedMode()
        {
            HasRequired<Tripping>(child => child.Owner).WithMany(owner => owner._Modes).HasForeignKey<long?>(child => child.OwnerId).WillCascadeOnDelete(true);
        }
    }
}
