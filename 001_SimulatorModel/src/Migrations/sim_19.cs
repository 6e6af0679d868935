/*
 * Adds three tables for a schema step: Fluids, FluidGroups and ProjectInitialMuds, linked by
 * foreign keys. Up builds them with keys and indexes, and Down removes them in reverse dependency
 * order so the schema returns to its prior state.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_19 : DbMigration
    {
        public override void Up()
        {
            // Each fluid must belong to a group through FluidGroupId. The unique IX_Fluid_Name
            // index rejects a second fluid with the same _Name, and the 450-character cap keeps
            // that column short enough to index.
            CreateTable(
                "dbo.Fluids",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Description = c.String(),
                        Density = c.Double(nullable: false),
                        VPMNelgas = c.Double(nullable: false),
                        YieldPoint = c.Double(nullable: false),
                        FluidGroupId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidGroups", t => t.FluidGroupId)
                .Index(t => t._Name, unique: true, name: "IX_Fluid_Name")
                .Index(t => t.FluidGroupId);
            
            // Group names are unique through IX_FluidGroup_Name. ProjectId is stored here with no
            // index or foreign key declared on it.
            CreateTable(
                "dbo.FluidGroups",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        ProjectId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_FluidGroup_Name");
            
            // With cascadeDelete on ProjectId, deleting a Project removes its initial mud rows.
            // The FluidTypeId link has no cascade, so a Fluid that a mud row references cannot be
            // deleted while that row exists.
            CreateTable(
                "dbo.ProjectInitialMuds",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProjectId = c.Long(nullable: false),
                        Density = c.Double(nullable: false),
                        VPMNelgas = c.Double(nullable: false),
                        YieldPoint = c.Double(nullable: false),
                        GasConcentrationThreshold = c.Double(nullable: false),
                        VerticalPorePressureGradientMethod = c.Double(nullable: false),
                        ControlPorePressurePoint = c.Double(nullable: false),
                        Temperature = c.Double(nullable: false),
                        InitialMudName = c.String(),
                        FluidTypeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.FluidTypeId)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.ProjectId)
                .Index(t => t.FluidTypeId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first, because a table that another table still references
            // cannot be dropped.
            DropForeignKey("dbo.ProjectInitialMuds", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.ProjectInitialMuds", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.Fluids", "FluidGroupId", "dbo.FluidGroups");
            // Unnamed indexes are found by their column list, and named ones by the name they were
            // given in Up.
            DropIndex("dbo.ProjectInitialMuds", new[] { "FluidTypeId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "ProjectId" });
            DropIndex("dbo.FluidGroups", "IX_FluidGroup_Name");
            DropIndex("dbo.Fluids", new[] { "FluidGroupId" });
            DropIndex("dbo.Fluids", "IX_Fluid_Name");
            DropTable("dbo.ProjectInitialMuds");
            DropTable("dbo.FluidGroups");
            DropTable("dbo.Fluids");
        }
    }
}
