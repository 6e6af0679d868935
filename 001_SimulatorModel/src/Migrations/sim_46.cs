/*
 * Adds a non-nullable integer _HoleType column to dbo.DepthDatas, and Down drops it along with any
 * stored values.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_46 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DepthDatas", "_HoleType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DepthDatas", "_HoleType");
        }
    }
}
