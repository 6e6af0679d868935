/*
 * Defines an Entity Framework 6 migration that adds a WellConstructions table, owned by a row of
 * dbo.SimulationProcesses, plus four section tables that each hang off a WellConstruction. Up
 * creates the parent table first so the children's foreign keys have a target. Down undoes it in
 * reverse: foreign keys, then indexes, then tables, children before parent. The designer half of
 * this partial class supplies the migration Id and the stored target model that Entity Framework
 * compares against.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_36 : DbMigration
    {
        /// <summary>
        /// Applies the schema change; dbo.SimulationProcesses and dbo.Pipes must already exist,
        /// since tables created here reference them.
        /// </summary>
        public override void Up()
        {
            // Created before the section tables because all four point their WellConstructionId
            // foreign key at this table; cascadeDelete means removing a SimulationProcesses row
            // also removes its WellConstructions rows, and through them every section row.
            CreateTable(
                "dbo.WellConstructions",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SimulationProcessId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.SimulationProcessId, cascadeDelete: true)
                .Index(t => t.SimulationProcessId);
            
            // Every column is declared nullable: false, so inserts must supply all values; the Id
            // comes from the identity seed.
            CreateTable(
                "dbo.SESections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        WellConstructionId = c.Long(nullable: false),
                        N = c.Int(nullable: false),
                        AirTemperature = c.Double(nullable: false),
                        PipeIRadius = c.Double(nullable: false),
                        PipeORadius = c.Double(nullable: false),
                        PipeBC = c.Double(nullable: false),
                        PipeConductivity = c.Double(nullable: false),
                        PipeInsideRadiation = c.Byte(nullable: false),
                        AnnularReynolds = c.Double(nullable: false),
                        AnnularIHCoeff = c.Double(nullable: false),
                        AnnularOHCoeff = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.WellConstructions", t => t.WellConstructionId, cascadeDelete: true)
                .Index(t => t.WellConstructionId);
            
            // Same ownership pattern as the other section tables: a cascading foreign key to
            // WellConstructions plus an index on that key column, which speeds lookups of a
            // construction's sections.
            CreateTable(
                "dbo.HoleSections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        WellConstructionId = c.Long(nullable: false),
                        BeginDepth = c.Double(nullable: false),
                        EndDepth = c.Double(nullable: false),
                        Radius = c.Double(nullable: false),
                        N = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.WellConstructions", t => t.WellConstructionId, cascadeDelete: true)
                .Index(t => t.WellConstructionId);
            
            // H is the only column in this migration created with c.String() and no nullable
            // argument, so it is the one nullable column here.
            CreateTable(
                "dbo.AnnularSections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        WellConstructionId = c.Long(nullable: false),
                        PipeIRadius = c.Double(nullable: false),
                        PipeORadius = c.Double(nullable: false),
                        PipeBC = c.Double(nullable: false),
                        PipeConductivity = c.Double(nullable: false),
                        HoleIRadius = c.Double(nullable: false),
                        HoleOWRadius = c.Double(nullable: false),
                        H = c.String(),
                        HBC = c.Double(nullable: false),
                        ORBC = c.Double(nullable: false),
                        ORConductivity = c.Double(nullable: false),
                        PipeInsideRadiation = c.Byte(nullable: false),
                        AnnularReynolds = c.Double(nullable: false),
                        AnnularIHCoeff = c.Double(nullable: false),
                        AnnularOHCoeff = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.WellConstructions", t => t.WellConstructionId, cascadeDelete: true)
                .Index(t => t.WellConstructionId);
            
            // Unlike the other section tables, this one also references dbo.Pipes, and that key is
            // not cascaded, so a Pipes row still used by a section is not removed automatically
            // with it.
            CreateTable(
                "dbo.WCPipeSections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        WellConstructionId = c.Long(nullable: false),
                        PipeIRadius = c.Double(nullable: false),
                        PipeORadius = c.Double(nullable: false),
                        PipeBC = c.Double(nullable: false),
                        PipeConductivity = c.Double(nullable: false),
                        PipeInsideRadiation = c.Byte(nullable: false),
                        AnnularReynolds = c.Double(nullable: false),
                        AnnularIHCoeff = c.Double(nullable: false),
                        AnnularOHCoeff = c.Double(nullable: false),
                        Length = c.Double(nullable: false),
                        N = c.Int(nullable: false),
                        PipeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Pipes", t => t.PipeId)
                .ForeignKey("dbo.WellConstructions", t => t.WellConstructionId, cascadeDelete: true)
                .Index(t => t.WellConstructionId)
                .Index(t => t.PipeId);
        }
        
        /// <summary>
        /// Reverts Up; the steps run in dependency order so no drop hits an object that something
        /// else still depends on.
        /// </summary>
        public override void Down()
        {
            // All foreign keys go first, because a table cannot be dropped while a constraint
            // still links it to another table.
            DropForeignKey("dbo.WCPipeSections", "WellConstructionId", "dbo.WellConstructions");
            DropForeignKey("dbo.WCPipeSections", "PipeId", "dbo.Pipes");
            DropForeignKey("dbo.AnnularSections", "WellConstructionId", "dbo.WellConstructions");
            DropForeignKey("dbo.HoleSections", "WellConstructionId", "dbo.WellConstructions");
            DropForeignKey("dbo.SESections", "WellConstructionId", "dbo.WellConstructions");
            // Dropping this key detaches the migration's tables from dbo.SimulationProcesses,
            // which itself is left in place.
            DropForeignKey("dbo.WellConstructions", "SimulationProcessId", "dbo.SimulationProcesses");
            // Indexes are removed explicitly, each named by table and column, mirroring the Index
            // calls in Up.
            DropIndex("dbo.WCPipeSections", new[] { "PipeId" });
            DropIndex("dbo.WCPipeSections", new[] { "WellConstructionId" });
            DropIndex("dbo.AnnularSections", new[] { "WellConstructionId" });
            DropIndex("dbo.HoleSections", new[] { "WellConstructionId" });
            DropIndex("dbo.SESections", new[] { "WellConstructionId" });
            DropIndex("dbo.WellConstructions", new[] { "SimulationProcessId" });
            // Child tables are dropped before their parent.
            DropTable("dbo.WCPipeSections");
            DropTable("dbo.AnnularSections");
            DropTable("dbo.HoleSections");
            DropTable("dbo.SESections");
            // Last, since all four section tables referenced it; dbo.Pipes is not touched.
            DropTable("dbo.WellConstructions");
        }
    }
}
