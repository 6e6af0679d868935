/*
 * Adds a non-null int column to five tables on Up and drops the same five on Down, in reverse
 * order.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_188 : DbMigration
    {
        public override void Up()
        {
            // Two tables get the name prefixed with DrillingParameters_ and three get the bare
            // _ColumnEnd name, so Down must use each name exactly as it is added here.
            AddColumn("dbo.SimulationProcesses", "DrillingParameters__ColumnEnd", c => c.Int(nullable: false));
            AddColumn("dbo.DO_Tripping", "_ColumnEnd", c => c.Int(nullable: false));
            AddColumn("dbo.TimeRecords", "DrillingParameters__ColumnEnd", c => c.Int(nullable: false));
            AddColumn("dbo.OD_TrippingTest", "_ColumnEnd", c => c.Int(nullable: false));
            AddColumn("dbo.OD_Tripping", "_ColumnEnd", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_Tripping", "_ColumnEnd");
            DropColumn("dbo.OD_TrippingTest", "_ColumnEnd");
            DropColumn("dbo.TimeRecords", "DrillingParameters__ColumnEnd");
            DropColumn("dbo.DO_Tripping", "_ColumnEnd");
            DropColumn("dbo.SimulationProcesses", "DrillingParameters__ColumnEnd");
        }
    }
}
