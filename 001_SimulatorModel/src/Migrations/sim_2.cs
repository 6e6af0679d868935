/*
 * Entity Framework migration that adds a Projects table, three lookup tables for well functions,
 * profiles and types, and a Rigs table keyed by project, then removes the Wells table; Down
 * reverses all of it. The other half of this partial class supplies the migration Id and the
 * target model that Entity Framework records when the migration runs.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_2 : DbMigration
    {
        public override void Up()
        {
            // Each name column has maxLength 450 because SQL Server limits an index key to 900
            // bytes, and 450 Unicode characters take exactly that. The unique index therefore
            // rejects two projects with the same name. Only the unit system link is required; the
            // three well links are nullable.
            CreateTable(
                "dbo.Projects",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Description = c.String(),
                        UnitSystemId = c.Long(nullable: false),
                        WellFunctionId = c.Long(),
                        WellProfileId = c.Long(),
                        WellTypeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.UnitSystems", t => t.UnitSystemId)
                .ForeignKey("dbo.WellFunctions", t => t.WellFunctionId)
                .ForeignKey("dbo.WellProfiles", t => t.WellProfileId)
                .ForeignKey("dbo.WellTypes", t => t.WellTypeId)
                .Index(t => t._Name, unique: true, name: "IX_Project_Name")
                .Index(t => t.UnitSystemId)
                .Index(t => t.WellTypeId)
                .Index(t => t.WellFunctionId)
                .Index(t => t.WellProfileId);
            
            // Rigs.Id is not an identity column. It is both the primary key and a foreign key to
            // Projects, so each project has at most one rig, and the cascade delete removes a
            // project's rig along with the project.
            CreateTable(
                "dbo.Rigs",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _Name = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Projects", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
            // WellFunctions and WellProfiles have the same shape: a unique name plus free-text
            // Source and Code columns.
            CreateTable(
                "dbo.WellFunctions",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Source = c.String(),
                        Code = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_WellFunction_Name");
            
            CreateTable(
                "dbo.WellProfiles",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Source = c.String(),
                        Code = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_WellProfile_Name");
            
            // Thickness and Spacing are stored as unbounded strings, not as numbers.
            CreateTable(
                "dbo.WellTypes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        Thickness = c.String(),
                        Spacing = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_WellType_Name");
            
            // The whole Wells table and its rows are dropped; nothing is copied into the new
            // tables first.
            DropTable("dbo.Wells");
        }
        
        /// <summary>
        /// Undoes Up in reverse. Foreign keys are dropped first so that no remaining constraint
        /// blocks dropping the tables they reference.
        /// </summary>
        public override void Down()
        {
            // This restores only the shape of Wells; any rows it held before Up ran are not
            // brought back.
            CreateTable(
                "dbo.Wells",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            DropForeignKey("dbo.Projects", "WellTypeId", "dbo.WellTypes");
            DropForeignKey("dbo.Projects", "WellProfileId", "dbo.WellProfiles");
            DropForeignKey("dbo.Projects", "WellFunctionId", "dbo.WellFunctions");
            DropForeignKey("dbo.Projects", "UnitSystemId", "dbo.UnitSystems");
            // The Rigs link to Projects must go before dbo.Projects is dropped below.
            DropForeignKey("dbo.Rigs", "Id", "dbo.Projects");
            // Named unique indexes are dropped by name, and the default indexes by their column
            // list.
            DropIndex("dbo.WellTypes", "IX_WellType_Name");
            DropIndex("dbo.WellProfiles", "IX_WellProfile_Name");
            DropIndex("dbo.WellFunctions", "IX_WellFunction_Name");
            DropIndex("dbo.Rigs", new[] { "Id" });
            DropIndex("dbo.Projects", new[] { "WellProfileId" });
            DropIndex("dbo.Projects", new[] { "WellFunctionId" });
            DropIndex("dbo.Projects", new[] { "WellTypeId" });
            DropIndex("dbo.Projects", new[] { "UnitSystemId" });
            DropIndex("dbo.Projects", "IX_Project_Name");
            DropTable("dbo.WellTypes");
            DropTable("dbo.WellProfiles");
            DropTable("dbo.WellFunctions");
            DropTable("dbo.Rigs");
            // Projects is dropped last because Rigs depended on it.
            DropTable("dbo.Projects");
        }
    }
}
