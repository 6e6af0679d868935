/*
 * Adds a non-nullable integer _NozzleType column to dbo.BitJets, and Down drops the column with
 * whatever values it holds.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_47 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.BitJets", "_NozzleType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BitJets", "_NozzleType");
        }
    }
}
