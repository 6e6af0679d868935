/*
 * Replaces the ProjectDrillString link table, which tied drill strings to projects, with
 * DP_DrillString, which ties them to drilling processes. Up drops the old table's keys and
 * indexes, creates the new table, then drops the old one. Down rebuilds the old table and restores
 * its keys after removing the new one. No rows are moved between the tables.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_22 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.ProjectDrillString", "Id", "dbo.DrillStrings");
            DropForeignKey("dbo.ProjectDrillString", "ProjectId", "dbo.Projects");
            DropIndex("dbo.ProjectDrillString", new[] { "Id" });
            DropIndex("dbo.ProjectDrillString", new[] { "ProjectId" });
            // Id is both the primary key and a foreign key to DrillStrings, so each drill string
            // belongs to at most one drilling process; deleting a process deletes its rows here.
            CreateTable(
                "dbo.DP_DrillString",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        DrillingProcessId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillStrings", t => t.Id)
                .ForeignKey("dbo.DrillingProcesses", t => t.DrillingProcessId, cascadeDelete: true)
                .Index(t => t.Id)
                .Index(t => t.DrillingProcessId);
            
            DropTable("dbo.ProjectDrillString");
        }
        
        public override void Down()
        {
            // The old table comes back with only its primary key, and its indexes and foreign keys
            // are restored after DP_DrillString is gone.
            CreateTable(
                "dbo.ProjectDrillString",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        ProjectId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            DropForeignKey("dbo.DP_DrillString", "DrillingProcessId", "dbo.DrillingProcesses");
            DropForeignKey("dbo.DP_DrillString", "Id", "dbo.DrillStrings");
            DropIndex("dbo.DP_DrillString", new[] { "DrillingProcessId" });
            DropIndex("dbo.DP_DrillString", new[] { "Id" });
            DropTable("dbo.DP_DrillString");
            CreateIndex("dbo.ProjectDrillString", "ProjectId");
            CreateIndex("dbo.ProjectDrillString", "Id");
            AddForeignKey("dbo.ProjectDrillString", "ProjectId", "dbo.Projects", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ProjectDrillString", "Id", "dbo.DrillStrings", "Id");
        }
    }
}
