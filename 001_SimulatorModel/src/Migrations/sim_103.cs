/*
 * Adds Projects._LithologyInputMethod as an int and recreates DO_Circulation._CirculationTime as
 * bigint instead of time; Down reverses both.
 */
namespace SimulatorModel.Migrations
{
using System.Data.Entity.Migrations;

public partial class sim_103 : DbMigration
{
public override void Up()
{
AddColumn("dbo.Projects", "_LithologyInputMethod", c => c.Int(nullable: false));
// Dropped and re-added, so stored circulation times are not kept.
DropColumn("dbo.DO_Circulation", "_CirculationTime");
AddColumn("dbo.DO_Circulation", "_CirculationTime", c => c.Long(nullable: false));
}

public override void Down()
{
DropColumn("dbo.DO_Circulation", "_CirculationTime");
AddColumn("dbo.DO_Circulation", "_CirculationTime", c => c.Time(nullable: false, precision: 7));
DropColumn("dbo.Projects", "_LithologyInputMethod");
}
}
}
