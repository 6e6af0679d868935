/*
 * Adds a required double column _MaxPumpsFlowRate to Rigs, giving existing rows zero, and Down
 * removes it along with its stored values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_41 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Rigs", "_MaxPumpsFlowRate", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Rigs", "_MaxPumpsFlowRate");
        }
    }
}
