/*
 * Removes the _DifferentialPressure column from SimulationProcesses, and rolling back re-adds it
 * as a non-nullable double.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_154 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.SimulationProcesses", "_DifferentialPressure");
        }
        
        /// <summary>
        /// Restores only the column, not the values that Up dropped.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.SimulationProcesses", "_DifferentialPressure", c => c.Double(nullable: false));
        }
    }
}
