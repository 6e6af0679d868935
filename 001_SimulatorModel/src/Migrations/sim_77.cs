/*
 * Adds a string column _ActualTempProfile to SimulationProcesses; rows already present get null.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_77 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "_ActualTempProfile", c => c.String());
        }
        
        public override void Down()
        {
            // Downgrading discards any stored profiles.
            DropColumn("dbo.SimulationProcesses", "_ActualTempProfile");
        }
    }
}
