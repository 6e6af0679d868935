/*
 * Configures wellbores, side tracks and deviation surveys. Wellbores and survey stations are owned
 * through OwnerId and deleted with their owner. A side track points at a required parent with
 * cascade off, so that parent row cannot be deleted while a side track refers to it.
 */
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class Wellbore : EntityTypeConfiguration<SimulatorModel.Wellbore>
	{
		public Wellbore()
		{
			HasRequired(e => e.Owner)
                .WithMany(e=>e._Wellbores)
                .HasForeignKey(e=>e.OwnerId)
                .WillCascadeOnDelete();
        }
	}

	public class SideTrack : EntityTypeConfiguration<SimulatorModel.SideTrack>
	{
		public SideTrack()
		{
            HasRequired(e => e._Parent)
				.WithMany()
				.HasForeignKey(e => e._ParentId)
				.WillCascadeOnDelete(false);
		}
	}

	public class WellboreDeviationSurvey : EntityTypeConfiguration<SimulatorModel.WellboreDeviationSurvey>
	{
		public WellboreDeviationSurvey()
		{
			HasRequired(e => e.Owner)
				.WithMany(e => e._HolePath )
				.HasForeignKey(e => e.OwnerId)
				.WillCascadeOnDelete();
		}
	}
}
