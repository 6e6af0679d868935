/*
 * Relationship maps for a well construction tree: a WellConstruction hangs off a
 * SimulationProcess, and surface equipment, hole, annular and pipe sections each hang off a
 * WellConstruction by WellConstructionId. Every parent link is required and cascades, so deleting
 * a SimulationProcess removes its construction and, through it, all four kinds of section. Pipe
 * sections also point at a pipe record that does not cascade.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace SimulatorModel.EntitiesConfiguration
{
    public class WellConstruction : EntityTypeConfiguration<SimulatorModel.WellConstruction>
    {
        public WellConstruction()
            : base()
        {
            HasRequired(e1 => e1.SimulationProcess)
                .WithMany(e2 => e2._WellConstruction)
                .HasForeignKey(e1 => e1.SimulationProcessId)
                .WillCascadeOnDelete(true);
        }
    }

    public class SESection : EntityTypeConfiguration<SimulatorModel.SESection>
    {
        public SESection()
            : base()
        {
            HasRequired(e1 => e1.WellConstruction)
                .WithMany(e2 => e2._SurfaceEquipment)
                .HasForeignKey(e1 => e1.WellConstructionId)
                .WillCascadeOnDelete(true);
        }
    }

    public class HoleSection : EntityTypeConfiguration<SimulatorModel.HoleSection>
    { 
        public HoleSection()
            : base()
        {
            HasRequired(e1 => e1.WellConstruction)
                .WithMany(e2 => e2._HoleSections)
                .HasForeignKey(e1 => e1.WellConstructionId)
                .WillCascadeOnDelete(true);
        }
    }

    public class AnnularSection : EntityTypeConfiguration<SimulatorModel.AnnularSection>
    {
        public AnnularSection()
            : base()
        {
            HasRequired(e1 => e1.WellConstruction)
                .WithMany(e2 => e2._AnnularSections)
                .HasForeignKey(e1 => e1.WellConstructionId)
                .WillCascadeOnDelete(true);
        }
    }

    /// <summary>
    /// WCPipeSection is the only map here with two required links, so it needs both a
    /// WellConstructionId and a _PipeId before saving.
    /// </summary>
    public class WCPipeSection : EntityTypeConfiguration<SimulatorModel.WCPipeSection>
    {
        public WCPipeSection()
            : base()
        {
            HasRequired(e1 => e1.WellConstruction)
                .WithMany(e2 => e2._PipeSections)
                .HasForeignKey(e1 => e1.WellConstructionId)
                .WillCascadeOnDelete(true);

            // The pipe has no back-collection and cascade is off, so removing a section leaves the
            // pipe, and a pipe still used by a section cannot be deleted.
            HasRequired(e1 => e1._Pipe)
                .WithMany()
                .HasForeignKey(e1 => e1._PipeId)
                .WillCascadeOnDelete(false);
        }
    }
}
