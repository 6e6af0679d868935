/*
 * Links each initial mud row of a project to one fluid PVT test through a required PVTTestId
 * column.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_29 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ProjectInitialMuds", "PVTTestId", c => c.Long(nullable: false));
            CreateIndex("dbo.ProjectInitialMuds", "PVTTestId");
            // Unlike the owner keys in sim_28, this foreign key sets no cascade delete.
            AddForeignKey("dbo.ProjectInitialMuds", "PVTTestId", "dbo.FluidPVTTests", "Id");
        }
        
        public override void Down()
        {
            // The key and the index are dropped before the column.
            DropForeignKey("dbo.ProjectInitialMuds", "PVTTestId", "dbo.FluidPVTTests");
            DropIndex("dbo.ProjectInitialMuds", new[] { "PVTTestId" });
            DropColumn("dbo.ProjectInitialMuds", "PVTTestId");
        }
    }
}
