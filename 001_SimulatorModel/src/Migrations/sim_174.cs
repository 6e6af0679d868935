/*
 * Adds five hydraulics figures, four pressure losses and a pressure imbalance, as double columns
 * on SimulationProcesses, and drops them again on downgrade.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_174 : DbMigration
    {
        public override void Up()
        {
            // These columns are non-nullable and have no explicit default. The Entity Framework 6
            // SQL Server generator then fills existing rows with 0, so older processes read as
            // zero rather than failing the NOT NULL check.
            AddColumn("dbo.SimulationProcesses", "HydraulicsSummary__SurfaceEquipmentPressureLoss", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HydraulicsSummary__DrillStringPressureLoss", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HydraulicsSummary__AnnulusPressureLoss", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HydraulicsSummary__PressureImbalance", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Dropping the columns discards their stored values. The reverse order is not required
        /// here because the columns do not depend on each other.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.SimulationProcesses", "HydraulicsSummary__PressureImbalance");
            DropColumn("dbo.SimulationProcesses", "HydraulicsSummary__AnnulusPressureLoss");
            DropColumn("dbo.SimulationProcesses", "HydraulicsSummary__DownholeEquipmentPressureLosses");
            DropColumn("dbo.SimulationProcesses", "HydraulicsSummary__DrillStringPressureLoss");
            DropColumn("dbo.SimulationProcesses", "HydraulicsSummary__SurfaceEquipmentPressureLoss");
        }
    }
}
