/*
 * Adds two tables, ReplacementMuds and Spacers. Each row shares its key with a FluidProperties row
 * and points through OwnerId to a DO_Displacement row. Up builds both tables with their keys and
 * indexes. Down takes them apart in the reverse order: foreign keys first, then indexes, then
 * tables.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_56 : DbMigration
    {
        public override void Up()
        {
            // Id has no identity setting, so its value must be that of an existing FluidProperties
            // row. The foreign key on Id enforces this one-to-one link.
            CreateTable(
                "dbo.ReplacementMuds",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t.Id)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId)
                .Index(t => t.Id)
                .Index(t => t.OwnerId);
            
            // Spacers uses the same key layout as ReplacementMuds. Color is its only nullable
            // column, since c.String() defaults to nullable.
            CreateTable(
                "dbo.Spacers",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Classification = c.Int(nullable: false),
                        Color = c.String(),
                        OwnerId = c.Long(nullable: false),
                        Yp = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t.Id)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId)
                .Index(t => t.Id)
                .Index(t => t.OwnerId);
        }
        
        public override void Down()
        {
            // Constraints and indexes are removed before the tables, the reverse of the order in
            // which Up added them.
            DropForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties");
            DropIndex("dbo.Spacers", new[] { "OwnerId" });
            DropIndex("dbo.Spacers", new[] { "Id" });
            DropIndex("dbo.ReplacementMuds", new[] { "OwnerId" });
            DropIndex("dbo.ReplacementMuds", new[] { "Id" });
            DropTable("dbo.Spacers");
            DropTable("dbo.ReplacementMuds");
        }
    }
}
