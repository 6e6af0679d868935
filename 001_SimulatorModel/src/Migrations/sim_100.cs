/*
 * Creates OD_DisplacementTest, keyed by an Id that must match a CustomOptimizations row, so each
 * row extends exactly one CustomOptimizations entry.
 */
namespace SimulatorModel.Migrations
{
using System;
using System.Data.Entity.Migrations;
public partial class sim_100 : DbMigration
{
public override void Up()
{
CreateTable(
"dbo.OD_DisplacementTest",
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
/// Undoes Up in reverse: constraint, then index, then table.
/// </summary>
public override void Down()
{
DropForeignKey("dbo.OD_DisplacementTest", "Id", "dbo.CustomOptimizations");
DropIndex("dbo.OD_DisplacementTest", new[] { "Id" });
DropTable("dbo.OD_DisplacementTest");
}
}
}
