/*
 * Adds a required double column _DifferentialPressure to SimulationProcesses, and Down drops it,
 * discarding any values written since Up ran.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_42 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "_DifferentialPressure", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SimulationProcesses", "_DifferentialPressure");
        }
    }
}
