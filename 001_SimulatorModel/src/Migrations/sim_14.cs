/*
 * Adds DICasingStrings, holding top and bottom measured depth, inner and outer diameter and an
 * optional pipe. Its Id is not an identity column but a foreign key to DrillingIntervals, so each
 * row shares its key with one interval, giving at most one casing row per interval.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_14 : DbMigration
    {
        public override void Up()
        {
            // Deleting an interval deletes its casing row through the cascade; the Pipes key has
            // no cascade.
            CreateTable(
                "dbo.DICasingStrings",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        BottomMeasuredDepth = c.Double(nullable: false),
                        TopMeasuredDepth = c.Double(nullable: false),
                        InnerDiameter = c.Double(nullable: false),
                        OuterDiameter = c.Double(nullable: false),
                        PipeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Pipes", t => t.PipeId)
                .ForeignKey("dbo.DrillingIntervals", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.PipeId);
            
        }
        
        public override void Down()
        {
            // Down removes both keys and both indexes before dropping the table, reversing Up.
            DropForeignKey("dbo.DICasingStrings", "Id", "dbo.DrillingIntervals");
            DropForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes");
            DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            DropIndex("dbo.DICasingStrings", new[] { "Id" });
            DropTable("dbo.DICasingStrings");
        }
    }
}
