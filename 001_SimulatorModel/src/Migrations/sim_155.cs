/*
 * Adds a non-nullable double _MaxCuttingsBed column to the OD_ECD table and drops it again when
 * the migration is reverted.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_155 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_ECD", "_MaxCuttingsBed", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_ECD", "_MaxCuttingsBed");
        }
    }
}
