/*
 * Maps entities tied to drilling maps. An interval may reference a casing. Six child tables hang
 * off a required owner through OwnerId: input matrix parameters, custom results, data versus hole
 * depth, tripping data versus bit depth, tripping speeds and the final-depth profile. All of these
 * relations cascade, so deleting an owner clears its rows in the same database delete.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class IntervalDrillingMap : EntityTypeConfiguration<SimulatorModel.IntervalDrillingMap>
    {
        public IntervalDrillingMap()
        {
            // The casing reference is optional, so _CasingId may be null; because cascade is on,
            // deleting the casing also deletes every interval that points at it.
            HasOptional(t => t._Casing)
                .WithMany()
                .HasForeignKey(t => t._CasingId)
                .WillCascadeOnDelete();
        }
    }

    public class VariableParameter : EntityTypeConfiguration<SimulatorModel.VariableParameter>
    {
        public VariableParameter()
        {
            // Each child fills a differently named owner collection, for example these parameters
            // fill _InputMatrix, and that name must match the property on the owner class.
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._InputMatrix)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class CustomResult : EntityTypeConfiguration<SimulatorModel.CustomResult>
    {
        public CustomResult()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._Results)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class DataAtHoleDepth : EntityTypeConfiguration<SimulatorModel.DataAtHoleDepth>
    {
        public DataAtHoleDepth()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._DataVsHoleDepth)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class TrippingData : EntityTypeConfiguration<SimulatorModel.TrippingData>
    {
        public TrippingData()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._TrippingDataVsBitDepth)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class TrippingSpeed : EntityTypeConfiguration<SimulatorModel.TrippingSpeed>
    {
        public TrippingSpeed()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._TrippingSpeeds)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }

    public class ProfileData : EntityTypeConfiguration<SimulatorModel.ProfileData>
    {
        public ProfileData()
        {
            HasRequired(e1 => e1.Owner)
                .WithMany(e2 => e2._ProfileAtFinalDepth)
                .HasForeignKey(e1 => e1.OwnerId)
                .WillCascadeOnDelete();
        }
    }
}
