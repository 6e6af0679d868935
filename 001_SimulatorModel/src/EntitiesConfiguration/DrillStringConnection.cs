/*
 * Configures drill string connection entities that point at connection-type lookup rows through
 * nullable keys. Every reference is optional and has cascade delete switched off, so removing a
 * lookup row never deletes connections. The database rejects that delete while any connection
 * still points at the row.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class ToolJointPinBox : EntityTypeConfiguration<SimulatorModel.ToolJointPinBox>
	{
		public ToolJointPinBox()
        {
            HasOptional(e => e._ConnectionType)
                .WithMany()
                .HasForeignKey(e => e._ConnectionTypeId)
                .WillCascadeOnDelete(false);
        }
	}

	public class TopConnectionDTDS : EntityTypeConfiguration<SimulatorModel.TopConnectionDTDS>
	{
		public TopConnectionDTDS()
		{
            HasOptional(e => e._RSCType)
                .WithMany()
                .HasForeignKey(e => e._RSCTypeId)
                .WillCascadeOnDelete(false);
		}
	}

	public class TopBottomConnectionDTDS : EntityTypeConfiguration<SimulatorModel.TopBottomConnectionDTDS>
	{
		public TopBottomConnectionDTDS()
		{
			// The top and bottom references go to the same lookup table through separate keys, so
			// each needs its own mapping; the in/out pair below follows the same pattern.
			HasOptional(e => e._TopRSCType)
				.WithMany()
				.HasForeignKey(e => e._TopRSCTypeId)
				.WillCascadeOnDelete(false);

			HasOptional(e => e._BottomRSCType)
				.WithMany()
				.HasForeignKey(e => e._BottomRSCTypeId)
				.WillCascadeOnDelete(false);
		}
	}

	public class CrossoverConnectionDTDS : EntityTypeConfiguration<SimulatorModel.CrossoverConnectionDTDS>
	{
		public CrossoverConnectionDTDS()
		{
			HasOptional(e => e._InRSCType)
				.WithMany()
				.HasForeignKey(e => e._InRSCTypeId)
				.WillCascadeOnDelete(false);

			HasOptional(e => e._OutRSCType)
				.WithMany()
				.HasForeignKey(e => e._OutRSCTypeId)
				.WillCascadeOnDelete(false);
		}
	}
}
