/*
 * Up creates Wellbores and WellboreDeviationSurveys and moves the existing project-level surveys
 * into them. It gives each project one 'Original Hole' wellbore, copies the project's survey rows
 * onto it and sets its bottom from them. It then adds a Project_DrillString link table. Down drops
 * the new tables with their keys and indexes.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_130 : DbMigration
    {
        public override void Up()
        {
            // Wellbore names are unique within a project through the composite OwnerId/_Name
            // index. _ParentId is a nullable self-reference, so a wellbore may branch from
            // another, and Discriminator stores the subtype name.
            CreateTable(
                "dbo.Wellbores",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        _Name = c.String(nullable: false, maxLength: 450),
                        _Bottom = c.Double(nullable: false),
                        _BottomTVD = c.Double(),
                        _ParentId = c.Long(),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Projects", t => t.OwnerId, cascadeDelete: true)
                .ForeignKey("dbo.Wellbores", t => t._ParentId)
                .Index(t => new { t.OwnerId, t._Name }, unique: true, name: "IX_Wellbore_Name")
                .Index(t => t._ParentId);
            
            // Each survey row belongs to one wellbore and is deleted with it through the cascading
            // key.
            CreateTable(
                "dbo.WellboreDeviationSurveys",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        _MD = c.Double(nullable: false),
                        _Angle = c.Double(nullable: false),
                        _Azimuth = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Wellbores", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // These data steps must follow both CreateTable calls. This gives every existing
            // project exactly one OriginalHole wellbore, with a placeholder bottom of 0.
            Sql("insert into wellbores(OwnerId, _Name, _Bottom, Discriminator) select Id, 'Original Hole', 0, 'OriginalHole' from projects");
            // The inner select yields a single Id because the previous statement created exactly
            // one wellbore per project in the freshly created table.
            Sql("insert into WellboreDeviationSurveys(OwnerId, _MD, _Angle, _Azimuth) select(select Id from Wellbores where OwnerId = t.ProjectId), _MD, _Angle, _Azimuth from ProjectDeviationSurveys as t");
            // Bottom becomes the deepest surveyed measured depth, so surveys at 100 and 250 give
            // 250. A wellbore without surveys keeps 0 through ISNULL.
            Sql("update Wellbores set _Bottom = (select ISNULL(MAX(_MD), 0) from WellboreDeviationSurveys where OwnerId = Wellbores.ID)");

            // Id is not an identity: it both keys this row and references DrillStrings. So each
            // drill string has at most one row here naming its owning project.
            CreateTable(
                "dbo.Project_DrillString",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        _Description = c.String(maxLength: 450),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillStrings", t => t.Id, cascadeDelete: true)
                .ForeignKey("dbo.Projects", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.OwnerId)
                .Index(t => t._Description, unique: true, name: "IX_PDS_Description");
        }
        
        public override void Down()
        {
            // Keys and indexes go first, and WellboreDeviationSurveys is dropped before Wellbores
            // because it references that table.
            DropForeignKey("dbo.Wellbores", "_ParentId", "dbo.Wellbores");
            DropForeignKey("dbo.Wellbores", "OwnerId", "dbo.Projects");
            DropForeignKey("dbo.WellboreDeviationSurveys", "OwnerId", "dbo.Wellbores");
            DropIndex("dbo.WellboreDeviationSurveys", new[] { "OwnerId" });
            DropIndex("dbo.Wellbores", new[] { "_ParentId" });
            DropIndex("dbo.Wellbores", "IX_Wellbore_Name");
            DropTable("dbo.WellboreDeviationSurveys");
            DropTable("dbo.Wellbores");

            DropForeignKey("dbo.Project_DrillString", "OwnerId", "dbo.Projects");
            DropForeignKey("dbo.Project_DrillString", "Id", "dbo.DrillStrings");
            DropIndex("dbo.Project_DrillString", "IX_PDS_Description");
            DropIndex("dbo.Project_DrillString", new[] { "OwnerId" });
            DropIndex("dbo.Project_DrillString", new[] { "Id" });
            DropTable("dbo.Project_DrillString");
        }
    }
}
