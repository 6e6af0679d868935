/*
 * Adds a required byte column _BitPosition to DepthDatas, and Down drops it along with its stored
 * values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_40 : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so rows already in the table get zero.
            AddColumn("dbo.DepthDatas", "_BitPosition", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DepthDatas", "_BitPosition");
        }
    }
}
