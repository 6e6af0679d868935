/*
 * Adds dbo.DTDS_MudMotorPerformance, which holds one row per dbo.DTDataSections row under the same
 * Id. It also adds dbo.PDVsFlowRates, a set of indexed X/Y points that each belong to a
 * performance row. Down removes both tables.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_121 : DbMigration
    {
        public override void Up()
        {
            // Point Ids are identity values. OwnerId has cascade delete, so removing a performance
            // row removes its points, and no uniqueness is enforced on Index.
            CreateTable(
                "dbo.PDVsFlowRates",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Index = c.Long(nullable: false),
                        X = c.Double(nullable: false),
                        Y = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDS_MudMotorPerformance", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // Id is the primary key and also the key to dbo.DTDataSections, without cascade
            // delete, which makes the link one-to-one.
            CreateTable(
                "dbo.DTDS_MudMotorPerformance",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _StatorFlowRateLoss = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Both keys and indexes are removed before either table is dropped.
            DropForeignKey("dbo.DTDS_MudMotorPerformance", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.PDVsFlowRates", "OwnerId", "dbo.DTDS_MudMotorPerformance");
            DropIndex("dbo.DTDS_MudMotorPerformance", new[] { "Id" });
            DropIndex("dbo.PDVsFlowRates", new[] { "OwnerId" });
            DropTable("dbo.DTDS_MudMotorPerformance");
            DropTable("dbo.PDVsFlowRates");
        }
    }
}
