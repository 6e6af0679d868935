/*
 * Adds a non-nullable double _RPM column to OD_ECD; Down drops it again and discards its values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_151 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_ECD", "_RPM", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_ECD", "_RPM");
        }
    }
}
