/*
 * Adds a fluid PVT test table owned by a row of dbo.Fluids and a readings table owned by a PVT
 * test, so one fluid can hold many tests and each test many pressure readings. Up creates the
 * parent table before the child whose foreign key points at it, and Down undoes the steps in
 * reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_28 : DbMigration
    {
        public override void Up()
        {
            // Cascade delete means that removing a fluid also removes its tests and, through the
            // readings table's own cascade, their readings.
            CreateTable(
                "dbo.FluidPVTTests",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Bubblepoint = c.Double(nullable: false),
                        ReservoirTemperature = c.Double(nullable: false),
                        FormationVolumeFactor = c.Double(nullable: false),
                        TotalSolutionGas = c.Double(nullable: false),
                        OilSpecificGravity = c.Double(nullable: false),
                        GasSpecificGravity = c.Double(nullable: false),
                        APIGravity = c.Double(nullable: false),
                        StockTankOilViscosity = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // This must come after FluidPVTTests exists, since its OwnerId foreign key targets
            // that table; each pressure point is stored as one row.
            CreateTable(
                "dbo.PVTReadings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Pressure = c.Double(nullable: false),
                        GasOilRatio = c.Double(nullable: false),
                        OilFVF = c.Double(nullable: false),
                        TotalFVF = c.Double(nullable: false),
                        SolutionGasFactor = c.Double(nullable: false),
                        OilViscosity = c.Double(nullable: false),
                        GasViscosity = c.Double(nullable: false),
                        InSituLiquidDensity = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidPVTTests", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first so that neither table is still referenced, then the
            // indexes, then the child table before its parent.
            DropForeignKey("dbo.PVTReadings", "OwnerId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.FluidPVTTests", "OwnerId", "dbo.Fluids");
            DropIndex("dbo.PVTReadings", new[] { "OwnerId" });
            DropIndex("dbo.FluidPVTTests", new[] { "OwnerId" });
            DropTable("dbo.PVTReadings");
            DropTable("dbo.FluidPVTTests");
        }
    }
}
