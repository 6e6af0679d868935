/*
 * Makes SimulationProcesses names unique within each project instead of across the whole table,
 * and Down restores the old indexes.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_37 : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.SimulationProcesses", new[] { "ProjectId" });
            DropIndex("dbo.SimulationProcesses", "IX_SimulationProcess_Name");
            // This index takes the name of the one dropped just above, so that drop has to run
            // first.
            CreateIndex("dbo.SimulationProcesses", new[] { "_Name", "ProjectId" }, unique: true, name: "IX_SimulationProcess_Name");
        }
        
        public override void Down()
        {
            DropIndex("dbo.SimulationProcesses", "IX_SimulationProcess_Name");
            // This fails if two projects hold processes with the same _Name.
            CreateIndex("dbo.SimulationProcesses", "_Name", unique: true, name: "IX_SimulationProcess_Name");
            CreateIndex("dbo.SimulationProcesses", "ProjectId");
        }
    }
}
