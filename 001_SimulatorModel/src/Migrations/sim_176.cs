/*
 * Adds non-nullable double columns: a flow rate to three tripping tables, and a column speed to
 * the simulation-process and time-record tables. Down removes them again on rollback.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_176 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "DrillingParameters__ColumnSpeed", c => c.Double(nullable: false));
            AddColumn("dbo.DO_Tripping", "_FlowRate", c => c.Double(nullable: false));
            AddColumn("dbo.TimeRecords", "DrillingParameters__ColumnSpeed", c => c.Double(nullable: false));
            AddColumn("dbo.OD_TrippingTest", "_FlowRate", c => c.Double(nullable: false));
            AddColumn("dbo.OD_Tripping", "_FlowRate", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Drops the same five columns in the reverse of the order Up added them, which puts the
        /// schema back to its state before this migration.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.OD_Tripping", "_FlowRate");
            DropColumn("dbo.OD_TrippingTest", "_FlowRate");
            DropColumn("dbo.TimeRecords", "DrillingParameters__ColumnSpeed");
            DropColumn("dbo.DO_Tripping", "_FlowRate");
            DropColumn("dbo.SimulationProcesses", "DrillingParameters__ColumnSpeed");
        }
    }
}
