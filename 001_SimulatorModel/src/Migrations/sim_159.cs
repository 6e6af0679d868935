using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq;
using System.Text;

namespace SimulatorModel.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class sim_159 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropIndex("dbo.ReplacementMuds", new[] { "OwnerId" });
            DropIndex("dbo.Spacers", new[] { "OwnerId" });
            CreateTable(
                "dbo.DisplacementFluids",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        _FluidId = c.Long(nullable: false),
                        _Position = c.Int(nullable: false),
                        _Volume = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t._FluidId)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId)
                .Index(t => t._FluidId);
            
            AddColumn("dbo.FluidProperties", "_Description", c => c.String());
            AlterColumn("dbo.ReplacementMuds", "OwnerId", c => c.Long(nullable: false));
            AlterColumn("dbo.Spacers", "OwnerId", c => c.Long(nullable: false));
            CreateIndex("dbo.ReplacementMuds", "OwnerId");
            CreateIndex("dbo.Spacers", "OwnerId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DisplacementFluids", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.DisplacementFluids", "_FluidId", "dbo.FluidProperties");
            DropIndex("dbo.Spacers", new[] { "OwnerId" });
            DropIndex("dbo.ReplacementMuds", new[] { "OwnerId" });
            DropIndex("dbo.DisplacementFluids", new[] { "_FluidId" });
            DropIndex("dbo.DisplacementFluids", new[] { "OwnerId" });
            AlterColumn("dbo.Spacers", "OwnerId", c => c.Long(nullable: false));
            AlterColumn("dbo.ReplacementMuds", "OwnerId", c => c.Long(nullable: false));
            DropColumn("dbo.FluidProperties", "_Description");
            DropTable("dbo.DisplacementFluids");
            CreateIndex("dbo.Spacers", "OwnerId");
            CreateIndex("dbo.ReplacementMuds", "OwnerId");
        }

        string IMigrationMetadata.Id
        {
            get { return "201812010914547_sim_159"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_159));
    }
}
