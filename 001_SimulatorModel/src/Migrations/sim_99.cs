/*
 * Creates OD_TrippingTest, whose Id is both primary key and foreign key to CustomOptimizations,
 * tying each row to one CustomOptimizations row.
 */
namespace SimulatorModel.Migrations
{
using System;
using System.Data.Entity.Migrations;

public partial class sim_99 : DbMigration
{
public override void Up()
{
CreateTable(
"dbo.OD_TrippingTest",
c => new
{
Id = c.Long(nullable: false),
_TVD = c.Double(nullable: false),
_Safety_Coef = c.Double(nullable: false),
})
.PrimaryKey(t => t.Id)
.ForeignKey("dbo.CustomOptimizations", t => t.Id)
.Index(t => t.Id);
}

/// <summary>
/// Reverses Up step by step, in opposite order.
/// </summary>
public override void Down()
{
DropForeignKey("dbo.OD_TrippingTest", "Id", "dbo.CustomOptimizations");
DropIndex("dbo.OD_TrippingTest", new[] { "Id" });
DropTable("dbo.OD_TrippingTest");
}
}
}
