/*
 * Defines a database schema step that adds drill-string storage: a drill string, its sections, its
 * bit jets, an optional shared bit size and a one-to-one link to a project. Up creates the five
 * tables with their keys and indexes, and Down removes them again. The dbo.Pipes and dbo.Projects
 * tables are not created here but must already exist, because Up adds foreign keys that point to
 * them.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_15 : DbMigration
    {
        public override void Up()
        {
            // Deleting a drill string also deletes its sections, but a pipe still used by a
            // section cannot be deleted, since that key has no cascade.
            CreateTable(
                "dbo.DSSections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Length = c.Double(nullable: false),
                        AxialPosition = c.Int(nullable: false),
                        DrillStringId = c.Long(nullable: false),
                        PipeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillStrings", t => t.DrillStringId, cascadeDelete: true)
                .ForeignKey("dbo.Pipes", t => t.PipeId)
                .Index(t => t.PipeId)
                .Index(t => t.DrillStringId);
            
            // BitSizeId is nullable, so a drill string may have no bit size, and bit sizes are
            // shared rather than owned.
            CreateTable(
                "dbo.DrillStrings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        BitSizeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BitSizes", t => t.BitSizeId)
                .Index(t => t.BitSizeId);
            
            CreateTable(
                "dbo.BitJets",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Diameter = c.Double(nullable: false),
                        Number = c.Int(nullable: false),
                        DrillStringId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillStrings", t => t.DrillStringId, cascadeDelete: true)
                .Index(t => t.DrillStringId);
            
            // The unique index allows one row per diameter, so a second insert with diameter 8.5
            // after an existing 8.5 is rejected.
            CreateTable(
                "dbo.BitSizes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Diameter = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.Diameter, name: "IX_BitSize_Diameter", unique: true);
            
            // Id is not an identity column and is both the primary key and a foreign key to
            // DrillStrings, so each drill string has at most one project link row that reuses its
            // Id.
            CreateTable(
                "dbo.ProjectDrillString",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        ProjectId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillStrings", t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.ProjectId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first so that no table is still referenced when it is
            // dropped below.
            DropForeignKey("dbo.ProjectDrillString", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.ProjectDrillString", "Id", "dbo.DrillStrings");
            DropForeignKey("dbo.DSSections", "PipeId", "dbo.Pipes");
            DropForeignKey("dbo.DSSections", "DrillStringId", "dbo.DrillStrings");
            DropForeignKey("dbo.DrillStrings", "BitSizeId", "dbo.BitSizes");
            DropForeignKey("dbo.BitJets", "DrillStringId", "dbo.DrillStrings");
            // The indexes go before the tables, and the table order no longer matters because
            // every constraint between them is already gone.
            DropIndex("dbo.ProjectDrillString", new[] { "ProjectId" });
            DropIndex("dbo.ProjectDrillString", new[] { "Id" });
            DropIndex("dbo.BitSizes", "IX_BitSize_Diameter");
            DropIndex("dbo.BitJets", new[] { "DrillStringId" });
            DropIndex("dbo.DrillStrings", new[] { "BitSizeId" });
            DropIndex("dbo.DSSections", new[] { "DrillStringId" });
            DropIndex("dbo.DSSections", new[] { "PipeId" });
            DropTable("dbo.ProjectDrillString");
            DropTable("dbo.BitSizes");
            DropTable("dbo.BitJets");
            DropTable("dbo.DrillStrings");
            DropTable("dbo.DSSections");
        }
    }
}
