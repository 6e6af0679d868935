namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_94 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_94));

        string IMigrationMetadata.Id
        {
            get { return "201710190757004_sim_94"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.DataAtFlowRates", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveDataAtFlowRates", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
            AddColumn("dbo.FlowRateVsROPs", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
            AddColumn("dbo.ActiveFlowRateVsROPs", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
            AddColumn("dbo.TimeRecords", "HydraulicsSummary__DownholeEquipmentPressureLosses", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimeRecords", "HydraulicsSummary__DownholeEquipmentPressureLosses");
            DropColumn("dbo.ActiveFlowRateVsROPs", "HydraulicsSummary__DownholeEquipmentPressureLosses");
            DropColumn("dbo.FlowRateVsROPs", "HydraulicsSummary__DownholeEquipmentPressureLosses");
            DropColumn("dbo.ActiveDataAtFlowRates", "HydraulicsSummary__DownholeEquipmentPressureLosses");
            DropColumn("dbo.DataAtFlowRates", "HydraulicsSummary__DownholeEquipmentPressureLosses");
        }
    }
}
