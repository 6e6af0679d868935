/*
 * Re-creates the ProjectInitialMuds table with the same columns, primary key, cascading project
 * key and indexes that sim_53 dropped, and Down drops it again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_54 : DbMigration
    {
        public override void Up()
        {
            // Id is both the primary key and the foreign key to FluidProperties, so each row
            // shares its key with one fluid property row.
            CreateTable(
                "dbo.ProjectInitialMuds",
                c => new
                    {
                        ProjectId = c.Long(nullable: false),
                        Id = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.ProjectId);
            
        }
        
        public override void Down()
        {
            // Constraints and indexes are removed before DropTable, the reverse of the order Up
            // creates them.
            DropForeignKey("dbo.ProjectInitialMuds", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.ProjectInitialMuds", "Id", "dbo.FluidProperties");
            DropIndex("dbo.ProjectInitialMuds", new[] { "ProjectId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "Id" });
            DropTable("dbo.ProjectInitialMuds");
        }
    }
}
