/*
 * Adds non-nullable double flow-rate columns to three speed tables and an
 * additional-circulation-time column to the tripping table. Down removes each of them again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_178 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SpeedModes", "_FlowRate", c => c.Double(nullable: false));
            // This column is created as a double here, and sim_179 replaces it with a time column.
            AddColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation", c => c.Double(nullable: false));
            AddColumn("dbo.SpeedAtDepths", "_FlowRate", c => c.Double(nullable: false));
            AddColumn("dbo.OptSpeedModes", "_FlowRate", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OptSpeedModes", "_FlowRate");
            DropColumn("dbo.SpeedAtDepths", "_FlowRate");
            DropColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation");
            DropColumn("dbo.SpeedModes", "_FlowRate");
        }
    }
}
