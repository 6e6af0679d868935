/*
 * Turns SimulationProcesses._ProcessProgress from time into bigint; Down turns it back.
 */
namespace SimulatorModel.Migrations
{
using System.Data.Entity.Migrations;

public partial class sim_101 : DbMigration
{
public override void Up()
{
// Drop and re-add, not alter, so values already stored in the column are lost.
DropColumn("dbo.SimulationProcesses", "_ProcessProgress");
AddColumn("dbo.SimulationProcesses", "_ProcessProgress", c => c.Long(nullable: false));
}

public override void Down()
{
DropColumn("dbo.SimulationProcesses", "_ProcessProgress");
AddColumn("dbo.SimulationProcesses", "_ProcessProgress", c => c.Time(nullable: false, precision: 7));
}
}
}
