/*
 * Creates dbo.FeedingConcentrations, a child table of dbo.SimulationProcesses with two double
 * values per row, and Down removes it.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_67 : DbMigration
    {
        public override void Up()
        {
            // Id is an identity key; OwnerId gets a cascading foreign key, so deleting a
            // SimulationProcesses row deletes its rows here, plus an index named IX_OwnerId by
            // convention.
            CreateTable(
                "dbo.FeedingConcentrations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        DrillingSolidsVolumeContis = c.Double(nullable: false),
                        BarytesVolumeConcentrs = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            // The foreign key and index are dropped before the table, reversing the order in which
            // Up set them up.
            DropForeignKey("dbo.FeedingConcentrations", "OwnerId", "dbo.SimulationProcesses");
            DropIndex("dbo.FeedingConcentrations", new[] { "OwnerId" });
            DropTable("dbo.FeedingConcentrations");
        }
    }
}
