/*
 * Adds eight optional double columns, static and dynamic pressure densities at shoe and at bottom,
 * to both SimulationProcesses and TimeRecords. Down drops them again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_126 : DbMigration
    {
        public override void Up()
        {
            // c.Double() without nullable:false allows NULL, so rows already in these tables need
            // no default value.
            AddColumn("dbo.SimulationProcesses", "DensitiesAtShoe__StaticPressure", c => c.Double());
            AddColumn("dbo.SimulationProcesses", "DensitiesAtShoe__DynamicPressure", c => c.Double());
            AddColumn("dbo.SimulationProcesses", "DensitiesAtBottom__StaticPressure", c => c.Double());
            AddColumn("dbo.SimulationProcesses", "DensitiesAtBottom__DynamicPressure", c => c.Double());
            // TimeRecords gets the same four column names as SimulationProcesses.
            AddColumn("dbo.TimeRecords", "DensitiesAtShoe__StaticPressure", c => c.Double());
            AddColumn("dbo.TimeRecords", "DensitiesAtShoe__DynamicPressure", c => c.Double());
            AddColumn("dbo.TimeRecords", "DensitiesAtBottom__StaticPressure", c => c.Double());
            AddColumn("dbo.TimeRecords", "DensitiesAtBottom__DynamicPressure", c => c.Double());
        }
        
        public override void Down()
        {
            // Columns are dropped in exactly the reverse of the order Up added them.
            DropColumn("dbo.TimeRecords", "DensitiesAtBottom__DynamicPressure");
            DropColumn("dbo.TimeRecords", "DensitiesAtBottom__StaticPressure");
            DropColumn("dbo.TimeRecords", "DensitiesAtShoe__DynamicPressure");
            DropColumn("dbo.TimeRecords", "DensitiesAtShoe__StaticPressure");
            DropColumn("dbo.SimulationProcesses", "DensitiesAtBottom__DynamicPressure");
            DropColumn("dbo.SimulationProcesses", "DensitiesAtBottom__StaticPressure");
            DropColumn("dbo.SimulationProcesses", "DensitiesAtShoe__DynamicPressure");
            DropColumn("dbo.SimulationProcesses", "DensitiesAtShoe__StaticPressure");
        }
    }
}
