/*
 * Adds a required double column for downhole equipment pressure losses to the drill-string table,
 * and Down removes it again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_30 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DP_DrillString", "_DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DP_DrillString", "_DownholeEquipmentPressureLosses");
        }
    }
}
