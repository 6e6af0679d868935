/*
 * Recreates Rigs.Id as an identity primary key.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_74 : DbMigration
    {
        public override void Up()
        {
            // The key must go before its column can be dropped.
            DropPrimaryKey("dbo.Rigs");
            DropColumn("dbo.Rigs", "Id");
            // Re-adding regenerates every row's Id, so the old values are lost.
            AddColumn("dbo.Rigs", "Id", c => c.Long(nullable: false, identity: true));
            AddPrimaryKey("dbo.Rigs", "Id");
        }
        
        public override void Down()
        {
        }
    }
}
