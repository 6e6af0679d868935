/*
 * Adds a non-nullable double pressure-imbalance column, under the same HydraulicsSummary__ name,
 * to five result tables, and removes it from all of them on rollback.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_153 : DbMigration
    {
        /// <summary>
        /// The column is declared non-nullable, so rows already in these tables must receive a
        /// value when it is added.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.TimeRecords", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
            AddColumn("dbo.DataAtFlowRates", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveDataAtFlowRates", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
            AddColumn("dbo.FlowRateVsROPs", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveFlowRateVsROPs", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Drops the column from the same five tables in the reverse order of Up, and any values
        /// stored in it meanwhile are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.ActiveFlowRateVsROPs", "HydraulicsSummary__PressureImbalance");
            DropColumn("dbo.FlowRateVsROPs", "HydraulicsSummary__PressureImbalance");
            DropColumn("dbo.ActiveDataAtFlowRates", "HydraulicsSummary__PressureImbalance");
            DropColumn("dbo.DataAtFlowRates", "HydraulicsSummary__PressureImbalance");
            DropColumn("dbo.TimeRecords", "HydraulicsSummary__PressureImbalance");
        }
    }
}
