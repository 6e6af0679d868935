/*
 * Recreates five foreign keys with cascade delete, so deleting an owner removes its speed modes,
 * replacement muds, spacers, pumping modes or simulation errors.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_81 : DbMigration
    {
        public override void Up()
        {
            // Together with sim_79's cascades, deleting a DrillingOperations row removes its
            // DO_Tripping row and then that row's SpeedModes, a two-step chain.
            DropForeignKey("dbo.SpeedModes", "OwnerId", "dbo.DO_Tripping");
            AddForeignKey("dbo.SpeedModes", "OwnerId", "dbo.DO_Tripping", cascadeDelete: true);

            DropForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement");
            AddForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement", cascadeDelete: true);

            DropForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement");
            AddForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement", cascadeDelete: true);

            DropForeignKey("dbo.PumpingModes", "OwnerId", "dbo.DO_Displacement");
            AddForeignKey("dbo.PumpingModes", "OwnerId", "dbo.DO_Displacement", cascadeDelete: true);

            // Unlike the others, SimulationErrors hangs off SimulationProcesses rather than a
            // drilling operation table.
            DropForeignKey("dbo.SimulationErrors", "OwnerId", "dbo.SimulationProcesses");
            AddForeignKey("dbo.SimulationErrors", "OwnerId", "dbo.SimulationProcesses", cascadeDelete: true);
        }
        
        public override void Down()
        {
        }
    }
}
