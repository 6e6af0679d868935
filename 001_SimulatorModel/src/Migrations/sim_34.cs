/*
 * Adds two child tables of dbo.SimulationProcesses: dbo.DepthDatas, which holds one row of fluid
 * and flow values per depth, and dbo.MudPortions, which holds mud mixing quantities and also
 * references dbo.Fluids and dbo.FluidPVTTests. This partial class joins the generated part, which
 * supplies the migration Id and the target model read from resources. Up builds the tables with
 * their keys and indexes, and Down removes them in reverse order to restore the prior schema. The
 * referenced tables must already exist when Up runs, because the foreign keys point at them.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_34 : DbMigration
    {
        /// <summary>
        /// Entity Framework calls this when the database is updated to this migration. Every
        /// numeric column is non-nullable with no default, so each insert must supply a value.
        /// </summary>
        public override void Up()
        {
            // Each DepthDatas row belongs to one simulation process, and cascadeDelete means
            // deleting that process removes all its depth rows. The index on SimulationProcessId
            // lets a process's rows be found without scanning the table. Mode is stored as a byte,
            // so it holds only 0 to 255.
            CreateTable(
                "dbo.DepthDatas",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        MinDepth = c.Double(nullable: false),
                        Depth = c.Double(nullable: false),
                        PressureOil = c.Double(nullable: false),
                        DensityOil = c.Double(nullable: false),
                        DensityWater = c.Double(nullable: false),
                        EmulsionViscosity = c.Double(nullable: false),
                        FlowRateWater = c.Double(nullable: false),
                        FlowProportionWater = c.Double(nullable: false),
                        OilFlowRateTvd = c.Double(nullable: false),
                        OilFlowProportionTvd = c.Double(nullable: false),
                        OilFlowRateMd = c.Double(nullable: false),
                        OilFlowProportionMd = c.Double(nullable: false),
                        WaterFlowRateTvd = c.Double(nullable: false),
                        WaterFlowProportionTvd = c.Double(nullable: false),
                        WaterFlowRateMd = c.Double(nullable: false),
                        WaterFlowProportionMd = c.Double(nullable: false),
                        Mode = c.Byte(nullable: false),
                        Temperature = c.Double(nullable: false),
                        GasOilRateMd = c.Double(nullable: false),
                        GasOilRateTvd = c.Double(nullable: false),
                        GasWaterRateMd = c.Double(nullable: false),
                        GasWaterRateTvd = c.Double(nullable: false),
                        TotalGasOilWaterRateTvd = c.Double(nullable: false),
                        TotalGasOilWaterRateMd = c.Double(nullable: false),
                        T = c.Double(nullable: false),
                        P = c.Double(nullable: false),
                        Rho_o = c.Double(nullable: false),
                        Rho_g = c.Double(nullable: false),
                        Rho_w = c.Double(nullable: false),
                        V_o = c.Double(nullable: false),
                        V_g = c.Double(nullable: false),
                        GasViscosity = c.Double(nullable: false),
                        WaterViscosity = c.Double(nullable: false),
                        SimulationProcessId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.SimulationProcessId, cascadeDelete: true)
                .Index(t => t.SimulationProcessId);
            
            // MudPortions has five foreign keys, but only the one to SimulationProcesses through
            // OwnerId cascades. A Fluids or FluidPVTTests row cannot be deleted while a portion
            // still references it. BaseOilId, BrineId and FluidTypeId all point at dbo.Fluids, so
            // one fluid row may fill several roles. MudType is capped at 100 characters and is the
            // only column that allows null.
            CreateTable(
                "dbo.MudPortions",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Density = c.Double(nullable: false),
                        CementSlurryVolume = c.Long(nullable: false),
                        OilBrineRatio = c.Int(nullable: false),
                        TargetOilConcentration = c.Double(nullable: false),
                        TargetBrineConcentration = c.Double(nullable: false),
                        StringLength = c.Double(nullable: false),
                        TargetOilMudConcentration = c.Double(nullable: false),
                        OilPhaseDensity = c.Double(nullable: false),
                        ExcessOilConcentration = c.Double(nullable: false),
                        ExcessBrineConcentration = c.Double(nullable: false),
                        ExcessOilMudConcentration = c.Double(nullable: false),
                        MudType = c.String(maxLength: 100),
                        BoreColumnLength = c.Long(nullable: false),
                        BoreColumnVolume = c.Long(nullable: false),
                        PaddingFactor = c.Long(nullable: false),
                        SentBoreColumnVolume = c.Double(nullable: false),
                        SaturationRate = c.Double(nullable: false),
                        RTSumOil = c.Long(nullable: false),
                        RTSumBrine = c.Long(nullable: false),
                        TargetDelivery = c.Double(nullable: false),
                        ActualRTOil = c.Double(nullable: false),
                        ActualRTBrine = c.Double(nullable: false),
                        BaseOilId = c.Long(nullable: false),
                        BrineId = c.Long(nullable: false),
                        CapacityAdded = c.Double(nullable: false),
                        FluidTypeId = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        PVTTestId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.BaseOilId)
                .ForeignKey("dbo.Fluids", t => t.BrineId)
                .ForeignKey("dbo.Fluids", t => t.FluidTypeId)
                .ForeignKey("dbo.SimulationProcesses", t => t.OwnerId, cascadeDelete: true)
                .ForeignKey("dbo.FluidPVTTests", t => t.PVTTestId)
                .Index(t => t.OwnerId)
                .Index(t => t.FluidTypeId)
                .Index(t => t.PVTTestId)
                .Index(t => t.BaseOilId)
                .Index(t => t.BrineId);
            
        }
        
        /// <summary>
        /// Undoes Up when the database is rolled back past this migration, and any rows in both
        /// tables are lost.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first, before the indexes on the same columns and before the tables
            // themselves, reversing the order in which Up added them.
            DropForeignKey("dbo.MudPortions", "PVTTestId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses");
            DropForeignKey("dbo.MudPortions", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.MudPortions", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.MudPortions", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.DepthDatas", "SimulationProcessId", "dbo.SimulationProcesses");
            // Each index is identified by its table and column list, so these must match the
            // columns Up indexed for the generated names to resolve.
            DropIndex("dbo.MudPortions", new[] { "BrineId" });
            DropIndex("dbo.MudPortions", new[] { "BaseOilId" });
            DropIndex("dbo.MudPortions", new[] { "PVTTestId" });
            DropIndex("dbo.MudPortions", new[] { "FluidTypeId" });
            DropIndex("dbo.MudPortions", new[] { "OwnerId" });
            DropIndex("dbo.DepthDatas", new[] { "SimulationProcessId" });
            // The tables are dropped last, and since neither references the other, their relative
            // order does not matter.
            DropTable("dbo.MudPortions");
            DropTable("dbo.DepthDatas");
        }
    }
}
