/*
 * Recreates TimeRecords._Time as bigint instead of time; Down reverses the type.
 */
namespace SimulatorModel.Migrations
{
using System.Data.Entity.Migrations;

public partial class sim_102 : DbMigration
{
public override void Up()
{
// Empties TimeRecords first; Down does not restore these rows.
Sql("delete from dbo.TimeRecords");
DropColumn("dbo.TimeRecords", "_Time");
AddColumn("dbo.TimeRecords", "_Time", c => c.Long(nullable: false));
}

public override void Down()
{
DropColumn("dbo.TimeRecords", "_Time");
AddColumn("dbo.TimeRecords", "_Time", c => c.Time(nullable: false, precision: 7));
}
}
}
