/*
 * Adds the DispOptOperationDurations table, whose rows belong to an OD_Displacement row through
 * OwnerId, and a non-nullable _MaxFRCriterion column on FlowRateAtPumpedVolumes; Down removes
 * both.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_163 : DbMigration
    {
        public override void Up()
        {
            // Cascade delete removes the duration rows of an OD_Displacement row when that row is
            // deleted, and the OwnerId index backs that foreign key.
            CreateTable(
                "dbo.DispOptOperationDurations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RDepth = c.Long(nullable: false),
                        PipeOD = c.Long(nullable: false),
                        TextureED = c.Int(nullable: false),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Displacement", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            AddColumn("dbo.FlowRateAtPumpedVolumes", "_MaxFRCriterion", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // The foreign key and its index are dropped before the table that carries them.
            DropForeignKey("dbo.DispOptOperationDurations", "OwnerId", "dbo.OD_Displacement");
            DropIndex("dbo.DispOptOperationDurations", new[] { "OwnerId" });
            DropColumn("dbo.FlowRateAtPumpedVolumes", "_MaxFRCriterion");
            DropTable("dbo.DispOptOperationDurations");
        }
    }
}
