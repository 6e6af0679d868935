/*
 * Adds a required numeric _MaxCuttingsVolume column to OD_ECD in Up, and Down drops it again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_69 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_ECD", "_MaxCuttingsVolume", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_ECD", "_MaxCuttingsVolume");
        }
    }
}
