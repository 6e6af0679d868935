/*
 * Switches the tripping table's additional-circulation-time column from double to time by dropping
 * and re-adding it, and rollback does the reverse.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_179 : DbMigration
    {
        public override void Up()
        {
            // Dropping the column discards its stored values, so after Up every existing row holds
            // TimeSpan.Zero in the new column.
            DropColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation");
            AddColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation", c => c.Time(nullable: false, precision: 7, defaultValue: TimeSpan.Zero));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation");
            AddColumn("dbo.OD_Tripping", "_AdditionalTimeForCirculation", c => c.Double(nullable: false));
        }
    }
}
