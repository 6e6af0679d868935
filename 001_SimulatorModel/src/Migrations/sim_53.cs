/*
 * Removes the ProjectInitialMuds table that links projects to fluid property rows; Down rebuilds
 * it with the same keys, indexes and constraints so the step can be reverted.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_53 : DbMigration
    {
        public override void Up()
        {
            // Both foreign keys and both indexes go before the table itself, the reverse of the
            // order Down adds them.
            DropForeignKey("dbo.ProjectInitialMuds", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.ProjectInitialMuds", "ProjectId", "dbo.Projects");
            DropIndex("dbo.ProjectInitialMuds", new[] { "Id" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "ProjectId" });
            DropTable("dbo.ProjectInitialMuds");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.ProjectInitialMuds",
                c => new
                    {
                        ProjectId = c.Long(nullable: false),
                        Id = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.ProjectInitialMuds", "ProjectId");
            CreateIndex("dbo.ProjectInitialMuds", "Id");
            // With cascade delete, deleting a project removes its rows here, while the
            // FluidProperties key below has no cascade.
            AddForeignKey("dbo.ProjectInitialMuds", "ProjectId", "dbo.Projects", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ProjectInitialMuds", "Id", "dbo.FluidProperties", "Id");
        }
    }
}
