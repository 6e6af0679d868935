/*
 * Adds three required double columns for hole-cleaning values to the SimulationProcesses table,
 * and drops them again when the migration is rolled back.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace SimulatorModel.Migrations
{
    public partial class sim_208 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsBedHeight", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsSuspended", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__ExtraMudDensitySUS", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse order of Up. Each name must match Up exactly, or
            // rollback fails.
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__ExtraMudDensitySUS");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsSuspended");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsBedHeight");
        }
    }
}
