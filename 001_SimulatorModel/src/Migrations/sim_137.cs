/*
 * Removes the DP_DrillString table, which joined drilling processes to drill strings by reusing
 * the drill string's Id as its own key. Down rebuilds the table's shape, but with no rows.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_137 : DbMigration
    {
        public override void Up()
        {
            // Drops the table's own keys and indexes first, in the reverse of the order in which
            // Down adds them back.
            this.DropForeignKey("dbo.DP_DrillString", "Id", "dbo.DrillStrings");
            this.DropForeignKey("dbo.DP_DrillString", "DrillingProcessId", "dbo.DrillingProcesses");
            this.DropIndex("dbo.DP_DrillString", new[] { "Id" });
            this.DropIndex("dbo.DP_DrillString", new[] { "DrillingProcessId" });
            this.DropTable("dbo.DP_DrillString");
        }
        
        public override void Down()
        {
            // Id is both the primary key and a foreign key to DrillStrings, so each row extends
            // one drill string. FlowPercent values dropped by Up are not restored.
            this.CreateTable(
                "dbo.DP_DrillString",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        DrillingProcessId = c.Long(nullable: false),
                        FlowPercent = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            this.CreateIndex("dbo.DP_DrillString", "DrillingProcessId");
            this.CreateIndex("dbo.DP_DrillString", "Id");
            this.AddForeignKey("dbo.DP_DrillString", "DrillingProcessId", "dbo.DrillingProcesses", "Id");
            this.AddForeignKey("dbo.DP_DrillString", "Id", "dbo.DrillStrings", "Id");
        }
    }
}
