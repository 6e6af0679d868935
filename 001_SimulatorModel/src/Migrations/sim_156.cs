/*
 * Adds a non-nullable double _MaxCuttingsVolume column to FlowRateVsROPs and to
 * ActiveFlowRateVsROPs.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_156 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.FlowRateVsROPs", "_MaxCuttingsVolume", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveFlowRateVsROPs", "_MaxCuttingsVolume", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Reverses Up in the opposite order, dropping the column from ActiveFlowRateVsROPs first.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.ActiveFlowRateVsROPs", "_MaxCuttingsVolume");
            DropColumn("dbo.FlowRateVsROPs", "_MaxCuttingsVolume");
        }
    }
}
