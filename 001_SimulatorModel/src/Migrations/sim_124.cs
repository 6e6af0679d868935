/*
 * Adds three non-nullable double columns with the HoleCleaning__ prefix to
 * dbo.SimulationProcesses: MinFlowRate, SuspendedCuttings and CuttingsInBed.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_124 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__MinFlowRate", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__SuspendedCuttings", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__CuttingsInBed", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the three columns in the reverse of the order Up adds them, and none of their
            // stored values are kept.
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__CuttingsInBed");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__SuspendedCuttings");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__MinFlowRate");
        }
    }
}
