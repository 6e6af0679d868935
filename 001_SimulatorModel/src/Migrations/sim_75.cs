/*
 * Recreates the MudPortions foreign key to SimulationProcesses with cascade delete, so deleting a
 * process also deletes its mud portions.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_75 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses");
            AddForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses", cascadeDelete: true);
        }
        
        public override void Down()
        {
        }
    }
}
