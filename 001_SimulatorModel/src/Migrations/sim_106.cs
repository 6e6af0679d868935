/*
 * Adds a nullable text column _InvestigatedInterval to Projects and _Description to
 * DrillingIntervals. Down drops the same two columns in reverse order, restoring the earlier
 * schema.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_106 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Projects", "_InvestigatedInterval", c => c.String());
            AddColumn("dbo.DrillingIntervals", "_Description", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DrillingIntervals", "_Description");
            DropColumn("dbo.Projects", "_InvestigatedInterval");
        }
    }
}
