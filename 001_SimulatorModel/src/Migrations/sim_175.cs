/*
 * Adds a back-pressure double column to five tables and normalises RigTypes rows through raw SQL.
 * Down removes only the columns, so the RigTypes changes remain after a downgrade.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_175 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "DrillingParameters__BackPressure", c => c.Double(nullable: false));
            AddColumn("dbo.DO_Circulation", "_BackPressure", c => c.Double(nullable: false));
            AddColumn("dbo.TimeRecords", "DrillingParameters__BackPressure", c => c.Double(nullable: false));
            AddColumn("dbo.OD_WashingTest", "_BackPressure", c => c.Double(nullable: false));
            AddColumn("dbo.OD_DrillingTest", "_BackPressure", c => c.Double(nullable: false));
            // Rewrites the name 'Submercible' to 'Submersible' and sets _SystemId to 6000. If no
            // row matches, the update affects zero rows and raises no error.
            Sql("Update RigTypes set _Name = 'Submersible', _SystemId = 6000 where _Name = 'Submercible'");
            // Matches a second name by its Unicode literal and gives it the same _SystemId,
            // leaving that name unchanged.
            Sql("Update RigTypes set _SystemId = 6000 where _Name = N'Ïîãðóæíàÿ ïëàòôîðìà'");
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_DrillingTest", "_BackPressure");
            DropColumn("dbo.OD_WashingTest", "_BackPressure");
            DropColumn("dbo.TimeRecords", "DrillingParameters__BackPressure");
            DropColumn("dbo.DO_Circulation", "_BackPressure");
            DropColumn("dbo.SimulationProcesses", "DrillingParameters__BackPressure");
        }
    }
}
