/*
 * Swaps the two single-column indexes on DomainInUSs for one unique index over UnitSystemId and
 * DomainId, so each pair may appear only once.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_71 : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.DomainInUSs", new[] { "UnitSystemId" });
            DropIndex("dbo.DomainInUSs", new[] { "DomainId" });
            // Creation fails if any UnitSystemId and DomainId pair already occurs twice.
            CreateIndex("dbo.DomainInUSs", new[] { "UnitSystemId", "DomainId" }, unique: true, name: "IX_DIUS_Domain");
        }
        
        public override void Down()
        {
            DropIndex("dbo.DomainInUSs", "IX_DIUS_Domain");
            CreateIndex("dbo.DomainInUSs", "DomainId");
            CreateIndex("dbo.DomainInUSs", "UnitSystemId");
        }
    }
}
