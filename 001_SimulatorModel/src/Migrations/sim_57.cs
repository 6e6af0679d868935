/*
 * Removes the MudPortions table along with its keys to FluidProperties and SimulationProcesses,
 * and Down rebuilds it with the same four columns. Running Up discards any rows stored in
 * MudPortions.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_57 : DbMigration
    {
        public override void Up()
        {
            // Both foreign keys and both indexes are dropped before DropTable runs.
            DropForeignKey("dbo.MudPortions", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses");
            DropIndex("dbo.MudPortions", new[] { "Id" });
            DropIndex("dbo.MudPortions", new[] { "OwnerId" });
            DropTable("dbo.MudPortions");
        }
        
        public override void Down()
        {
            // The table is created with only its primary key. The calls below add the indexes and
            // foreign keys afterwards, so both referenced tables must exist when Down runs.
            CreateTable(
                "dbo.MudPortions",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Yp = c.Double(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        FlowState = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.MudPortions", "OwnerId");
            CreateIndex("dbo.MudPortions", "Id");
            AddForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses", "Id");
            AddForeignKey("dbo.MudPortions", "Id", "dbo.FluidProperties", "Id");
        }
    }
}
