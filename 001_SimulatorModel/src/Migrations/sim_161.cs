/*
 * Removes the ReplacementMuds and Spacers tables together with their keys and indexes, and Down
 * rebuilds the same schema. Each of the two tables uses its Id both as primary key and as a
 * foreign key to FluidProperties, so a row shares its key with a FluidProperties row, and OwnerId
 * links it to DO_Displacement.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_161 : DbMigration
    {
        public override void Up()
        {
            // Foreign keys go first, then indexes, then tables, so nothing still defined on a
            // table is left when it is dropped.
            DropForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement");
            DropIndex("dbo.ReplacementMuds", new[] { "Id" });
            DropIndex("dbo.ReplacementMuds", new[] { "OwnerId" });
            DropIndex("dbo.Spacers", new[] { "Id" });
            DropIndex("dbo.Spacers", new[] { "OwnerId" });
            DropTable("dbo.ReplacementMuds");
            DropTable("dbo.Spacers");
        }
        
        public override void Down()
        {
            // Down restores the columns only; rows deleted by Up are not brought back.
            CreateTable(
                "dbo.Spacers",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        Purpose = c.String(),
                        BottomHoleDepth = c.Long(),
                        YieldPoint = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Here OwnerId is a nullable long, while in Spacers it is a non-null long.
            CreateTable(
                "dbo.ReplacementMuds",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Indexes and foreign keys are added only after both tables exist, and the referenced
            // DO_Displacement and FluidProperties tables must also still exist; these keys are
            // created without cascade delete.
            CreateIndex("dbo.Spacers", "OwnerId");
            CreateIndex("dbo.Spacers", "Id");
            CreateIndex("dbo.ReplacementMuds", "OwnerId");
            CreateIndex("dbo.ReplacementMuds", "Id");
            AddForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement", "Id");
            AddForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties", "Id");
            AddForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement", "Id");
            AddForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties", "Id");
        }
    }
}
