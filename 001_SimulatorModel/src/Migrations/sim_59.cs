namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_59 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_59));
        
        string IMigrationMetadata.Id
        {
            get { return "201607081211442_sim_59"; }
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
            CreateTable(
                "dbo.CustomOptimizations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OperationId = c.Long(nullable: false),
                        IsStabilLowSpeed = c.Boolean(nullable: false),
                        IsDropCleaningAfterChange = c.Boolean(nullable: false),
                        IsRotDuringLayingDownTwoSection = c.Boolean(nullable: false),
                        IsRotDuringSuspendingShift = c.Boolean(nullable: false),
                        IsFirstLowSpeedSection = c.Boolean(nullable: false),
                        IsSecondLowSpeedSection = c.Boolean(nullable: false),
                        StabilLowSpeed = c.Double(nullable: false),
                        LiftBitAboveBottom = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingOperations", t => t.OperationId, cascadeDelete: true)
                .Index(t => t.OperationId);
            
            CreateTable(
                "dbo.DataAtFlowRates",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        MinFlowRate = c.Double(nullable: false),
                        MaxFlowRate = c.Double(nullable: false),
                        CriticalFlowRate = c.Double(nullable: false),
                        Pressure = c.Double(nullable: false),
                        PressureDrop = c.Double(nullable: false),
                        J1SpeedMechArmature = c.Double(),
                        J2SpeedHydroArmature = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_BitJets", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.BOBitJets",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Length = c.Double(nullable: false),
                        Diameter = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_BitJets", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.ActiveDataAtFlowRates",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        MinFlowRate = c.Double(nullable: false),
                        MaxFlowRate = c.Double(nullable: false),
                        CriticalFlowRate = c.Double(nullable: false),
                        Pressure = c.Double(nullable: false),
                        PressureDrop = c.Double(nullable: false),
                        J1SpeedMechArmature = c.Double(),
                        J2SpeedHydroArmature = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_BitJets", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.VariableBitJets",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Length = c.Double(nullable: false),
                        Diameter = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ActiveDataAtFlowRates", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.FlowRateAtPumpedVolumes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        factFlow = c.Double(nullable: false),
                        min = c.Double(nullable: false),
                        max = c.Double(nullable: false),
                        layDown = c.Double(),
                        layDownTurbo = c.Double(),
                        _OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Displacement", t => t._OwnerId)
                .Index(t => t._OwnerId);
            
            CreateTable(
                "dbo.DOPumpingModes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        PumpingMode = c.Int(nullable: false),
                        PumpingDepth = c.Double(nullable: false),
                        LiftBitAboveBottom = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Displacement", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.SpeedAtDepths",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SpeedRotorAtDepth = c.Double(nullable: false),
                        SpeedRotorAfter = c.Double(nullable: false),
                        StabilRotorSpeedPeak = c.Double(nullable: false),
                        DepthPump = c.Double(nullable: false),
                        DepthSMP = c.Double(nullable: false),
                        DepthIdle = c.Double(),
                        DepthFill = c.Double(),
                        DepthLift = c.Double(),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Tripping", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.OptSpeedModes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        DrillString = c.Double(nullable: false),
                        _Bottom = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Tripping", t => t.OwnerId)
                .Index(t => new { t.OwnerId, t._Bottom }, unique: true, name: "IX_TrippingStage_Bottom");
            
            CreateTable(
                "dbo.OD_BitJets",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        BitType = c.Int(nullable: false),
                        PerfomanceCharacteristics = c.Double(nullable: false),
                        CriticalFlow = c.Double(nullable: false),
                        MinFlow = c.Double(nullable: false),
                        IsVariableJets = c.Boolean(nullable: false),
                        MaxFlow = c.Double(nullable: false),
                        FlowStep = c.Double(nullable: false),
                        MaxPressure = c.Double(nullable: false),
                        JetVelocity = c.Double(nullable: false),
                        JetsCount = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.OD_Displacement",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        StabilPressure = c.Double(nullable: false),
                        StabilLowSpeed = c.Double(nullable: false),
                        StabilFlowRate = c.Double(nullable: false),
                        DislocationMethod = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.OD_Tripping",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        RotMaxSpeedReached = c.Double(nullable: false),
                        DepthLaying = c.Double(nullable: false),
                        WOBDecrease = c.Double(nullable: false),
                        DepthStabilPump = c.Double(nullable: false),
                        DepthEndRot = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OD_Tripping", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.OD_Displacement", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.OD_BitJets", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.OptSpeedModes", "OwnerId", "dbo.OD_Tripping");
            DropForeignKey("dbo.SpeedAtDepths", "OwnerId", "dbo.OD_Tripping");
            DropForeignKey("dbo.DOPumpingModes", "OwnerId", "dbo.OD_Displacement");
            DropForeignKey("dbo.FlowRateAtPumpedVolumes", "_OwnerId", "dbo.OD_Displacement");
            DropForeignKey("dbo.ActiveDataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            DropForeignKey("dbo.VariableBitJets", "OwnerId", "dbo.ActiveDataAtFlowRates");
            DropForeignKey("dbo.BOBitJets", "OwnerId", "dbo.OD_BitJets");
            DropForeignKey("dbo.DataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            DropForeignKey("dbo.CustomOptimizations", "OperationId", "dbo.DrillingOperations");
            DropIndex("dbo.OD_Tripping", new[] { "Id" });
            DropIndex("dbo.OD_Displacement", new[] { "Id" });
            DropIndex("dbo.OD_BitJets", new[] { "Id" });
            DropIndex("dbo.OptSpeedModes", "IX_TrippingStage_Bottom");
            DropIndex("dbo.SpeedAtDepths", new[] { "OwnerId" });
            DropIndex("dbo.DOPumpingModes", new[] { "OwnerId" });
            DropIndex("dbo.FlowRateAtPumpedVolumes", new[] { "_OwnerId" });
            DropIndex("dbo.VariableBitJets", new[] { "OwnerId" });
            DropIndex("dbo.ActiveDataAtFlowRates", new[] { "OwnerId" });
            DropIndex("dbo.BOBitJets", new[] { "OwnerId" });
            DropIndex("dbo.DataAtFlowRates", new[] { "OwnerId" });
            DropIndex("dbo.CustomOptimizations", new[] { "OperationId" });
            DropTable("dbo.OD_Tripping");
            DropTable("dbo.OD_Displacement");
            DropTable("dbo.OD_BitJets");
            DropTable("dbo.OptSpeedModes");
            DropTable("dbo.SpeedAtDepths");
            DropTable("dbo.DOPumpingModes");
            DropTable("dbo.FlowRateAtPumpedVolumes");
            DropTable("dbo.VariableBitJets");
            DropTable("dbo.ActiveDataAtFlowRates");
            DropTable("dbo.BOBitJets");
            DropTable("dbo.DataAtFlowRates");
            DropTable("dbo.CustomOptimizations");
        }
    }
}
