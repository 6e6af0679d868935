/*
 * Adds a string column _ModeError to ActiveFlowRateVsROPs and removes it again on downgrade.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_70 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ActiveFlowRateVsROPs", "_ModeError", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards whatever values it holds.
            DropColumn("dbo.ActiveFlowRateVsROPs", "_ModeError");
        }
    }
}
