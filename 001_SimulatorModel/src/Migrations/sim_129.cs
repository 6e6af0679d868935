/*
 * Adds a non-nullable _MaxCuttingsBed double to FlowRateVsROPs and ActiveFlowRateVsROPs.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_129 : DbMigration
    {
        public override void Up()
        {
            // Both tables get the same column definition, so they keep matching shapes.
            AddColumn("dbo.FlowRateVsROPs", "_MaxCuttingsBed", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveFlowRateVsROPs", "_MaxCuttingsBed", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Drops in reverse order of Up.
            DropColumn("dbo.ActiveFlowRateVsROPs", "_MaxCuttingsBed");
            DropColumn("dbo.FlowRateVsROPs", "_MaxCuttingsBed");
        }
    }
}
