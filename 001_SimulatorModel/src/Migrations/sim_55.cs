/*
 * Removes the ReplacementMuds and Spacers tables, each keyed by an Id that also references
 * FluidProperties and tied by OwnerId to a DO_Displacement row. Up drops all four foreign keys and
 * four indexes before the two tables. Down reverses this, creating both tables first and only then
 * adding indexes and constraints, since a constraint needs its table and columns to exist.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_55 : DbMigration
    {
        public override void Up()
        {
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
            // Besides the shared Id and OwnerId, Spacers stores its own Sign, Description,
            // ColorValue and Density, and Description is its only nullable column.
            CreateTable(
                "dbo.Spacers",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        Sign = c.Int(nullable: false),
                        Description = c.String(),
                        ColorValue = c.Long(nullable: false),
                        Density = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ReplacementMuds",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.Spacers", "OwnerId");
            CreateIndex("dbo.Spacers", "Id");
            CreateIndex("dbo.ReplacementMuds", "OwnerId");
            CreateIndex("dbo.ReplacementMuds", "Id");
            // None of these keys cascade, so a DO_Displacement or FluidProperties row cannot be
            // deleted while a row here still references it.
            AddForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement", "Id");
            AddForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties", "Id");
            AddForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement", "Id");
            AddForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties", "Id");
        }
    }
}
