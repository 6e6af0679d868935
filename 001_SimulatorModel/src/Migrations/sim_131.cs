/*
 * Lifts the length limit and unique index on drill-string descriptions. It then records each drill
 * string linked through a project's drilling process directly against that project, and empties
 * the old link table.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_131 : DbMigration
    {
        public override void Up()
        {
            // The unique index must go before AlterColumn changes the column it covers.
            DropIndex("dbo.Project_DrillString", "IX_PDS_Description");

            AlterColumn("dbo.Project_DrillString", "_Description", c => c.String());

            Sql("insert into Project_DrillString(OwnerId, Id) select t.ProjectId, t1.Id from ProjectDrillingProcesses t, DP_DrillString t1 where t.Id = t1.DrillingProcessId");
            Sql("delete from DP_DrillString");
        }
        
        public override void Down()
        {
        }
    }
}
