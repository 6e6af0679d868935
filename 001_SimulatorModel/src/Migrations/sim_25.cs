/*
 * Recreates the casing-string table with its own identity key and a separate DrillingIntervalId
 * column, instead of sharing its key with the drilling interval. The Up and Down steps are exact
 * inverses.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_25 : DbMigration
    {
        public override void Up()
        {
            // DrillingIntervalId gets an ordinary non-unique index, so one drilling interval may
            // have several casing strings. None of the three foreign keys asks for cascade delete,
            // so a referenced interval, pipe or fluid cannot be deleted while a casing string
            // points to it.
            CreateTable(
                "dbo.DICasingStrings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        PipeId = c.Long(nullable: false),
                        CementBehindId = c.Long(nullable: false),
                        HangerX = c.Double(nullable: false),
                        HangerY = c.Double(nullable: false),
                        XSectionOuter = c.Double(nullable: false),
                        XSectionInner = c.Double(nullable: false),
                        DrillingIntervalId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.CementBehindId)
                .ForeignKey("dbo.DrillingIntervals", t => t.DrillingIntervalId)
                .ForeignKey("dbo.Pipes", t => t.PipeId)
                .Index(t => t.DrillingIntervalId)
                .Index(t => t.CementBehindId)
                .Index(t => t.PipeId);
        }
        
        public override void Down()
        {
            // Each foreign key is removed before the indexes on its column, and both go before the
            // table is dropped.
            DropForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes");
            DropForeignKey("dbo.DICasingStrings", "DrillingIntervalId", "dbo.DrillingIntervals");
            DropForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids");
            DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            DropIndex("dbo.DICasingStrings", new[] { "DrillingIntervalId" });
            DropTable("dbo.DICasingStrings");
        }
    }
}
