/*
 * Entity Framework 6 code-first migration that adds three tables: VariableParameters and
 * CustomResults, each with its own identity key and an OwnerId foreign key to OD_IDM, and OD_IDM
 * itself, whose key is also a foreign key to CustomOptimizations. Up builds the tables and
 * constraints, and Down removes them in reverse dependency order: constraints first, then indexes,
 * then tables.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_180 : DbMigration
    {
        public override void Up()
        {
            // Each OwnerId row points at an OD_IDM row, and several rows may share one owner. The
            // four Double columns without nullable: false accept NULL, while the Long and Int
            // columns are required.
            CreateTable(
                "dbo.VariableParameters",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        InterventionStart = c.Long(nullable: false),
                        InterventionEnd = c.Long(nullable: false),
                        MainRoadCapacity = c.Int(nullable: false),
                        ShorteningBandwidthSpeed = c.Double(),
                        DisturbanceIntervalInterval = c.Double(),
                        TimeOfAddingToSystem = c.Double(),
                        MinSpeed = c.Double(),
                        TimeToWaitAtTrafficLights = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            // Every column here is required, and currentDensity is a string of at most 128
            // characters, not a number like the other measurements.
            CreateTable(
                "dbo.CustomResults",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        TRAVEL_TIME = c.Double(nullable: false),
                        minTTS = c.Double(nullable: false),
                        Co = c.Double(nullable: false),
                        NO2 = c.Double(nullable: false),
                        CO2 = c.Double(nullable: false),
                        currentDensity = c.String(nullable: false, maxLength: 128),
                        TRIP_LENGTH = c.Double(nullable: false),
                        AVERAGE_MOVING_SPEED = c.Double(nullable: false),
                        SPACE_MEAN_SPEED = c.Double(nullable: false),
                        OCCUPATION = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            // Id has no identity, so the caller must supply it, and it must match an existing
            // CustomOptimizations Id. Because the same column is both the primary key and the
            // foreign key, each CustomOptimizations row has at most one OD_IDM row.
            CreateTable(
                "dbo.OD_IDM",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OdSpeedFirst = c.Double(nullable: false),
                        OdSpeedSecond = c.Double(nullable: false),
                        IdmSpeedFirst = c.Double(nullable: false),
                        IdmSpeedSecond = c.Double(nullable: false),
                        OdIdmSpeed = c.Double(nullable: false),
                        WeightOfOdIdm = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first because SQL Server refuses to drop a table that a
            // constraint still references. OD_IDM is referenced by both other tables, so those two
            // keys must be gone before it is dropped.
            DropForeignKey("dbo.OD_IDM", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.CustomResults", "OwnerId", "dbo.OD_IDM");
            DropForeignKey("dbo.VariableParameters", "OwnerId", "dbo.OD_IDM");
            // These indexes back the foreign key columns, so they are removed only after the
            // constraints and before their tables.
            DropIndex("dbo.OD_IDM", new[] { "Id" });
            DropIndex("dbo.CustomResults", new[] { "OwnerId" });
            DropIndex("dbo.VariableParameters", new[] { "OwnerId" });
            DropTable("dbo.OD_IDM");
            DropTable("dbo.CustomResults");
            DropTable("dbo.VariableParameters");
        }
    }
}
