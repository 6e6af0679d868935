/*
 * Migration that gives dbo.OD_IDM rows an optional, indexed _CasingId foreign key to
 * dbo.DrillStrings.Id, and removes it on rollback.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_185 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_IDM", "_CasingId", c => c.Long());
            CreateIndex("dbo.OD_IDM", "_CasingId");
            AddForeignKey("dbo.OD_IDM", "_CasingId", "dbo.DrillStrings", "Id");
        }
        
        public override void Down()
        {
            // The constraint goes first because a column in a foreign key cannot be dropped.
            DropForeignKey("dbo.OD_IDM", "_CasingId", "dbo.DrillStrings");
            DropIndex("dbo.OD_IDM", new[] { "_CasingId" });
            DropColumn("dbo.OD_IDM", "_CasingId");
        }
    }
}
