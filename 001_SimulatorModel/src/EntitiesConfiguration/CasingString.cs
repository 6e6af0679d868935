/*
 * Maps each casing string's links in the Entity Framework 6 model: a required owning drilling
 * interval and an optional casing kind used as a lookup.
 */
using System.Data.Entity.ModelConfiguration;

using System.Data.Entity;
using EFCore;

namespace SimulatorModel.EntitiesConfiguration
{   
    public class CasingString : EntityTypeConfiguration<SimulatorModel.CasingString>
    {
        public CasingString()
        {   
            HasRequired<SimulatorModel.DrillingInterval>(e1 => e1.DrillingInterval).WithMany(e2 => e2._CasingString).HasForeignKey<long?>(e1 => e1.DrillingIntervalId).WillCascadeOnDelete(true);
            // No cascade on the kind link, so deleting a casing kind never deletes casing strings.
            HasOptional<SimulatorModel.KindOfCasing>(e1=>e1._Kind).WithMany().HasForeignKey<long?>(e1=>e1._KindId).WillCascadeOnDelete(false);
        }
    }
}
