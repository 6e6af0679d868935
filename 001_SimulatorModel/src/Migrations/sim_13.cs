/*
 * Adds HoleSizes, a table of distinct diameters, and DrillingIntervals, whose rows each point to
 * one hole size and may point to a project. Up creates HoleSizes first because DrillingIntervals
 * has a foreign key into it; Down drops them in the opposite order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_13 : DbMigration
    {
        public override void Up()
        {
            // The unique index rejects a second row with the same _Diameter value, so each
            // diameter is stored once.
            CreateTable(
                "dbo.HoleSizes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Diameter = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Diameter, unique: true, name: "IX_HoleSize_Diameter");
            
            // HoleSizeId is required and its key has no cascade, so a hole size still used by an
            // interval blocks its own delete; ProjectId is nullable, and deleting a project
            // deletes its intervals.
            CreateTable(
                "dbo.DrillingIntervals",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Depth = c.Double(nullable: false),
                        HoleSizeId = c.Long(nullable: false),
                        ProjectId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HoleSizes", t => t.HoleSizeId)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.HoleSizeId)
                .Index(t => t.ProjectId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DrillingIntervals", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.DrillingIntervals", "HoleSizeId", "dbo.HoleSizes");
            DropIndex("dbo.DrillingIntervals", new[] { "ProjectId" });
            DropIndex("dbo.DrillingIntervals", new[] { "HoleSizeId" });
            // This index is dropped by the custom name Up gave it.
            DropIndex("dbo.HoleSizes", "IX_HoleSize_Diameter");
            DropTable("dbo.DrillingIntervals");
            // HoleSizes goes last because DrillingIntervals rows referred to it.
            DropTable("dbo.HoleSizes");
        }
    }
}
