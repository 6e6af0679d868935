/*
 * Creates the WCDetails, TimeRecords and SimulationProcesses tables and makes
 * DrillingOperations.DrillingProcessId required with cascade delete; Down undoes both. WCDetails
 * and TimeRecords rows each hang off one SimulationProcesses row. Each SimulationProcesses row
 * shares its key with a DrillingProcesses row and points to a Projects row. In both directions,
 * constraints and indexes that touch a column or table are dropped before that column is altered
 * or that table is dropped, and are recreated afterwards.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_32 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index on DrillingProcessId are removed first because the column
            // cannot be altered while they depend on it; they are recreated after the AlterColumn
            // below.
            DropForeignKey("dbo.DrillingOperations", "DrillingProcessId", "dbo.DrillingProcesses");
            DropIndex("dbo.DrillingOperations", new[] { "DrillingProcessId" });
            // Detail rows keyed by SimulationProcessId; cascadeDelete means deleting a simulation
            // process also deletes its WCDetails rows.
            CreateTable(
                "dbo.WCDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Concentration = c.Double(nullable: false),
                        SiltingVelocity = c.Double(nullable: false),
                        TotalSediment = c.Double(nullable: false),
                        SedimentVolume = c.Double(nullable: false),
                        TotalParticles = c.Int(nullable: false),
                        SimulationProcessId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.SimulationProcessId, cascadeDelete: true)
                .Index(t => t.SimulationProcessId);
            
            // Per-record data for a simulation process, linked through OwnerId rather than a
            // column named after the parent; cascade delete removes these rows with their owner.
            // The T_ columns from T_bal to T_MAX are nullable, while the other numeric columns are
            // required.
            CreateTable(
                "dbo.TimeRecords",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        UsOwner = c.String(),
                        ExecutionTime = c.Time(nullable: false, precision: 7),
                        ReservationTime = c.Double(nullable: false),
                        AddedParticles = c.Double(nullable: false),
                        RemainParticles = c.Double(nullable: false),
                        Concentration = c.Double(nullable: false),
                        LooseMaterialsInWater = c.Double(nullable: false),
                        Balance = c.Double(nullable: false),
                        Time = c.Double(nullable: false),
                        Step = c.Double(nullable: false),
                        T_Us = c.Double(nullable: false),
                        U_wc = c.Double(nullable: false),
                        T_bal = c.Double(),
                        T_EXEC = c.Double(),
                        T_REZ = c.Double(),
                        T_CON = c.Double(),
                        T_COS = c.Double(),
                        T_NC = c.Double(),
                        T_PWC = c.Double(),
                        T_UNIT = c.Double(),
                        T_TOT = c.Double(),
                        T_MAX = c.Double(),
                        UsNf = c.Double(nullable: false),
                        UsNf_1 = c.Double(nullable: false),
                        UsNf_2 = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // Id is not an identity column: it is both the primary key and a foreign key to
            // DrillingProcesses, so a simulation process takes the Id of an existing drilling
            // process and there is at most one per drilling process.
            CreateTable(
                "dbo.SimulationProcesses",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        ProjectId = c.Long(nullable: false),
                        _Name = c.String(maxLength: 450),
                        Description = c.String(),
                        NumberOfParticles = c.Int(nullable: false),
                        Deviation = c.Double(nullable: false),
                        Location = c.Double(nullable: false),
                        Replace = c.Boolean(nullable: false),
                        ReplacementProbaliity = c.Double(nullable: false),
                        LiquidizationCoefficient = c.Boolean(nullable: false),
                        ConcentrationTimeCalculations = c.Boolean(nullable: false),
                        AccumulatedParticles = c.Boolean(nullable: false),
                        SaveTimeRecords = c.Boolean(nullable: false),
                        ExecutionTime = c.Time(nullable: false, precision: 7),
                        Step = c.Double(nullable: false),
                        ReservationTime = c.Time(nullable: false, precision: 7),
                        NumberOfMaterials = c.Double(nullable: false),
                        SiltingVelocity = c.Double(nullable: false),
                        Density = c.Double(nullable: false),
                        SedimentVolume = c.Double(),
                        TotalSediment = c.Double(),
                        TotalParticles = c.Double(),
                        Concentration = c.Double(),
                        SedimentMass = c.Double(),
                        ConcentrationStep = c.Double(),
                        AbsorbedStep = c.Double(),
                        Max = c.Double(),
                        T_NB = c.Double(),
                        T_II = c.Double(),
                        T_SI = c.Double(nullable: false),
                        T_UNIT = c.Double(nullable: false),
                        T_TOT = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingProcesses", t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectId)
                .Index(t => t.Id)
                .Index(t => t.ProjectId)
                .Index(t => t._Name, name: "IX_SimulationProcess_Name", unique: true);
            
            // Switching to nullable: false makes the column required. If any existing
            // DrillingOperations row holds NULL here, this step fails, so such rows must be filled
            // or removed before the migration runs.
            AlterColumn("dbo.DrillingOperations", "DrillingProcessId", c => c.Long(nullable: false));
            CreateIndex("dbo.DrillingOperations", "DrillingProcessId");
            // Unlike before, deleting a DrillingProcesses row now also deletes its
            // DrillingOperations rows.
            AddForeignKey("dbo.DrillingOperations", "DrillingProcessId", "dbo.DrillingProcesses", "Id", cascadeDelete: true);
        }
        
        /// <summary>
        /// Reverses Up in dependency order: all foreign keys first, then indexes, then the column
        /// change, then the tables. Finally the DrillingOperations index and foreign key are
        /// restored without cascade delete.
        /// </summary>
        public override void Down()
        {
            // Every foreign key is dropped before any table, which lets the three new tables be
            // dropped in any order below.
            DropForeignKey("dbo.DrillingOperations", "DrillingProcessId", "dbo.DrillingProcesses");
            DropForeignKey("dbo.SimulationProcesses", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.SimulationProcesses", "Id", "dbo.DrillingProcesses");
            DropForeignKey("dbo.TimeRecords", "OwnerId", "dbo.SimulationProcesses");
            DropForeignKey("dbo.WCDetails", "SimulationProcessId", "dbo.SimulationProcesses");
            // The unique name index is dropped by its explicit name, because it was created with
            // name IX_SimulationProcess_Name rather than the default name built from the column.
            DropIndex("dbo.SimulationProcesses", "IX_SimulationProcess_Name");
            DropIndex("dbo.SimulationProcesses", new[] { "ProjectId" });
            DropIndex("dbo.SimulationProcesses", new[] { "Id" });
            DropIndex("dbo.TimeRecords", new[] { "OwnerId" });
            DropIndex("dbo.DrillingOperations", new[] { "DrillingProcessId" });
            DropIndex("dbo.WCDetails", new[] { "SimulationProcessId" });
            // Returning the column to nullable is safe for existing data because every non-null
            // value still fits a nullable long.
            AlterColumn("dbo.DrillingOperations", "DrillingProcessId", c => c.Long());
            DropTable("dbo.SimulationProcesses");
            DropTable("dbo.TimeRecords");
            DropTable("dbo.WCDetails");
            CreateIndex("dbo.DrillingOperations", "DrillingProcessId");
            // No cascadeDelete here, so after rollback, deleting a drilling process that still has
            // operations is blocked by the constraint instead of removing them.
            AddForeignKey("dbo.DrillingOperations", "DrillingProcessId", "dbo.DrillingProcesses", "Id");
        }
    }
}
