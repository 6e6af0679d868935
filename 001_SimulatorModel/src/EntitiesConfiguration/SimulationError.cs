/*
 * Ties each SimulationError to a required Owner through OwnerId, exposed as the owner's _Errors;
 * deleting an owner removes its errors by cascade.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class SimulationError : EntityTypeConfiguration<SimulatorModel.SimulationError>
    {
        public SimulationError()
            : base()
        {
            HasRequired(child => child.Owner)
                .WithMany(owner => owner._Errors)
                .HasForeignKey(child => child.OwnerId)
                .WillCascadeOnDelete(true);
        }
    }
}
