/*
 * Creates and removes the schema for drilling processes and their operations as an Entity
 * Framework 6 code-first migration. Up builds a DrillingProcesses root table, a DrillingOperations
 * table that points at it, a link table tying a process to a project, and three tables that share
 * their primary key with DrillingOperations, each adding columns for one kind of operation. Down
 * undoes all of this in reverse order.
 */
using System;
using System.Data.Entity.Migrations;

namespace SimulatorModel.Migrations {
    public sealed partial class sim_16 : DbMigration {
        /// <summary>
        /// Tables are created parents first, so each foreign key target exists by the time its
        /// constraint is added; dbo.Projects must already exist from an earlier migration.
        /// </summary>
        public override void Up() {
            CreateTable(
                "dbo.DrillingProcesses",
                c => new {
                    Id = c.Long(nullable: false, identity: true)
                })
                .PrimaryKey(t => t.Id);
            
            // Each operation row belongs to one process, and the key has no cascade delete, so a
            // process cannot be deleted while operations still reference it.
            CreateTable(
                "dbo.DrillingOperations",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    DrillingProcessId = c.Long(nullable: false),
                    IdRecord = c.Long(),
                    Status = c.Int(nullable: false)
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingProcesses", t => t.DrillingProcessId)
                .Index(t => t.DrillingProcessId);
            
            // Id is not an identity here: it is both the primary key and the foreign key to
            // DrillingProcesses, so a process has at most one project row. Deleting a project
            // cascades to these rows but leaves the processes.
            CreateTable(
                "dbo.ProjectDrillingProcesses",
                c => new {
                    Id = c.Long(nullable: false),
                    ProjectId = c.Long(nullable: false)
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingProcesses", t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.ProjectId);
            
            // This table and the next two reuse the operation's Id as key and foreign key, so each
            // holds at most one row per operation, inserted after its DrillingOperations row.
            CreateTable(
                "dbo.DO_Circulation",
                c => new {
                    Id = c.Long(nullable: false),
                    Flow = c.Double(nullable: false),
                    T1 = c.Time(nullable: false, precision: 7),
                    PumpingMuTons = c.Double(nullable: false)
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingOperations", t => t.Id)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.DO_Drilling",
                c => new {
                    Id = c.Long(nullable: false),
                    StepHeight = c.Double(nullable: false),
                    Weight = c.Double(nullable: false),
                    Flow = c.Double(nullable: false),
                    T1 = c.Time(nullable: false, precision: 7),
                    T2 = c.Time(nullable: false, precision: 7),
                    Turn = c.Int(nullable: false),
                    DrilledMuElse = c.Double(nullable: false),
                    DrilledMu = c.Double(nullable: false)
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingOperations", t => t.Id)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.DO_Tripping",
                c => new {
                    Id = c.Long(nullable: false),
                    T = c.Double(nullable: false),
                    PumpingMuTons = c.Double(nullable: false)
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingOperations", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        /// <summary>
        /// Foreign keys go first, then indexes, then tables with children before parents, because
        /// dropping DrillingProcesses or DrillingOperations earlier would fail while other tables
        /// still reference them.
        /// </summary>
        public override void Down() {
            DropForeignKey("dbo.DO_Tripping", "Id", "dbo.DrillingOperations");
            DropForeignKey("dbo.DO_Drilling", "Id", "dbo.DrillingOperations");
            DropForeignKey("dbo.DO_Circulation", "Id", "dbo.DrillingOperations");
            // Only the constraint to dbo.Projects is dropped; the Projects table itself stays,
            // since Up did not create it.
            DropForeignKey("dbo.ProjectDrillingProcesses", "ProjectId", "dbo.Projects");
            DropForeignKey("dbo.ProjectDrillingProcesses", "Id", "dbo.DrillingProcesses");
            DropForeignKey("dbo.DrillingOperations", "DrillingProcessId", "dbo.DrillingProcesses");
            DropIndex("dbo.DO_Tripping", new[] { "Id" });
            DropIndex("dbo.DO_Drilling", new[] { "Id" });
            DropIndex("dbo.DO_Circulation", new[] { "Id" });
            DropIndex("dbo.ProjectDrillingProcesses", new[] { "ProjectId" });
            DropIndex("dbo.ProjectDrillingProcesses", new[] { "Id" });
            DropIndex("dbo.DrillingOperations", new[] { "DrillingProcessId" });
            DropTable("dbo.DO_Tripping");
            DropTable("dbo.DO_Drilling");
            DropTable("dbo.DO_Circulation");
            DropTable("dbo.ProjectDrillingProcesses");
            DropTable("dbo.DrillingOperations");
            DropTable("dbo.DrillingProcesses");
        }
    }
}
