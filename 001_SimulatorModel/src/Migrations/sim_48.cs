/*
 * Creates dbo.SpeedModes, where each row belongs to one dbo.DO_Tripping row through OwnerId, and
 * adds an integer _Mode column to dbo.DO_Tripping; Down undoes both.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_48 : DbMigration
    {
        public override void Up()
        {
            // The unique composite index allows one row per owner and _Bottom value, so a second
            // row with OwnerId 5 and _Bottom 1000 is rejected.
            CreateTable(
                "dbo.SpeedModes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        _Bottom = c.Double(nullable: false),
                        _SpeedMud = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DO_Tripping", t => t.OwnerId)
                .Index(t => new { t.OwnerId, t._Bottom }, unique: true, name: "IX_TrippingStage_Bottom");
            
            AddColumn("dbo.DO_Tripping", "_Mode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // The foreign key and index are removed before the table is dropped.
            DropForeignKey("dbo.SpeedModes", "OwnerId", "dbo.DO_Tripping");
            DropIndex("dbo.SpeedModes", "IX_TrippingStage_Bottom");
            DropColumn("dbo.DO_Tripping", "_Mode");
            DropTable("dbo.SpeedModes");
        }
    }
}
