/*
 * Re-adds the foreign key from SimulationProcesses to Projects with cascade delete, so removing a
 * project also removes its simulation processes.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_39 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.SimulationProcesses", "ProjectId", "dbo.Projects");
            AddForeignKey("dbo.SimulationProcesses", "ProjectId", "dbo.Projects", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.SimulationProcesses", "ProjectId", "dbo.Projects");
            // Down's key has no cascade, so a project that still has processes can't be deleted.
            AddForeignKey("dbo.SimulationProcesses", "ProjectId", "dbo.Projects", "Id");
        }
    }
}
