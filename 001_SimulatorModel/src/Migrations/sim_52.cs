namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_52 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_52));
        
        string IMigrationMetadata.Id
        {
            get { return "201606061419370_sim_52"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            Sql("Delete from dbo.ReplacementMuds");
            Sql("Delete from dbo.Spacers");
            Sql("Delete from dbo.MudPortions");
            Sql("Delete from dbo.ProjectInitialMuds");

            DropForeignKey("dbo.ReplacementMuds", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.ReplacementMuds", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.ReplacementMuds", "PVTTestId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.ReplacementMuds", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.MudPortions", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.MudPortions", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.MudPortions", "PVTTestId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.MudPortions", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.ProjectInitialMuds", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.ProjectInitialMuds", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.ProjectInitialMuds", "PVTTestId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.ProjectInitialMuds", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.Spacers", "FluidTypeId", "dbo.Fluids");
            DropIndex("dbo.ReplacementMuds", new[] { "PVTTestId" });
            DropIndex("dbo.ReplacementMuds", new[] { "BaseOilId" });
            DropIndex("dbo.ReplacementMuds", new[] { "BrineId" });
            DropIndex("dbo.ReplacementMuds", new[] { "FluidTypeId" });
            DropIndex("dbo.Spacers", new[] { "FluidTypeId" });
            DropIndex("dbo.MudPortions", new[] { "PVTTestId" });
            DropIndex("dbo.MudPortions", new[] { "BaseOilId" });
            DropIndex("dbo.MudPortions", new[] { "BrineId" });
            DropIndex("dbo.MudPortions", new[] { "FluidTypeId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "PVTTestId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "BaseOilId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "BrineId" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "FluidTypeId" });
            DropPrimaryKey("dbo.ReplacementMuds");
            DropPrimaryKey("dbo.Spacers");
            DropPrimaryKey("dbo.MudPortions");
            DropPrimaryKey("dbo.ProjectInitialMuds");
            CreateTable(
                "dbo.FluidProperties",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _MudWeight = c.Double(nullable: false),
                        _rpm600 = c.Double(nullable: false),
                        _rpm300 = c.Double(nullable: false),
                        _rpm200 = c.Double(nullable: false),
                        _rpm100 = c.Double(nullable: false),
                        _rpm6 = c.Double(nullable: false),
                        _rpm3 = c.Double(nullable: false),
                        _RheologyModel = c.String(),
                        FluidTypeId = c.Long(nullable: false),
                        PVTTestId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.FluidTypeId)
                .Index(t => t.FluidTypeId)
                .Index(t => t.PVTTestId);
            
            CreateTable(
                "dbo.FluidDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.MudDetails",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _RheologyTemperature = c.Double(nullable: false),
                        BaseOilId = c.Long(),
                        _OilContent = c.Double(nullable: false),
                        _OilSpGr = c.Double(nullable: false),
                        BrineId = c.Long(),
                        _BrineContent = c.Double(nullable: false),
                        _SaltFraction = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidDetails", t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.BaseOilId)
                .ForeignKey("dbo.Fluids", t => t.BrineId)
                .Index(t => t.Id)
                .Index(t => t.BaseOilId)
                .Index(t => t.BrineId);
            
            AlterColumn("dbo.ReplacementMuds", "Id", c => c.Long(nullable: false));
            AlterColumn("dbo.Spacers", "Id", c => c.Long(nullable: false));
            AlterColumn("dbo.MudPortions", "Id", c => c.Long(nullable: false));
            AlterColumn("dbo.ProjectInitialMuds", "Id", c => c.Long(nullable: false));
            AddPrimaryKey("dbo.ReplacementMuds", "Id");
            AddPrimaryKey("dbo.Spacers", "Id");
            AddPrimaryKey("dbo.MudPortions", "Id");
            AddPrimaryKey("dbo.ProjectInitialMuds", "Id");
            CreateIndex("dbo.ProjectInitialMuds", "Id");
            CreateIndex("dbo.MudPortions", "Id");
            CreateIndex("dbo.ReplacementMuds", "Id");
            CreateIndex("dbo.Spacers", "Id");
            AddForeignKey("dbo.ProjectInitialMuds", "Id", "dbo.FluidProperties", "Id");
            AddForeignKey("dbo.MudPortions", "Id", "dbo.FluidProperties", "Id");
            AddForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties", "Id");
            AddForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties", "Id");
            DropColumn("dbo.ReplacementMuds", "_RheologyTemperature");
            DropColumn("dbo.ReplacementMuds", "PVTTestId");
            DropColumn("dbo.ReplacementMuds", "BaseOilId");
            DropColumn("dbo.ReplacementMuds", "_OilContent");
            DropColumn("dbo.ReplacementMuds", "_OilSpGr");
            DropColumn("dbo.ReplacementMuds", "BrineId");
            DropColumn("dbo.ReplacementMuds", "_BrineContent");
            DropColumn("dbo.ReplacementMuds", "_SaltFraction");
            DropColumn("dbo.ReplacementMuds", "_MudWeight");
            DropColumn("dbo.ReplacementMuds", "_rpm600");
            DropColumn("dbo.ReplacementMuds", "_rpm300");
            DropColumn("dbo.ReplacementMuds", "_rpm200");
            DropColumn("dbo.ReplacementMuds", "_rpm100");
            DropColumn("dbo.ReplacementMuds", "_rpm6");
            DropColumn("dbo.ReplacementMuds", "_rpm3");
            DropColumn("dbo.ReplacementMuds", "_RheologyModel");
            DropColumn("dbo.ReplacementMuds", "FluidTypeId");
            DropColumn("dbo.Spacers", "_MudWeight");
            DropColumn("dbo.Spacers", "_rpm600");
            DropColumn("dbo.Spacers", "_rpm300");
            DropColumn("dbo.Spacers", "_rpm200");
            DropColumn("dbo.Spacers", "_rpm100");
            DropColumn("dbo.Spacers", "_rpm6");
            DropColumn("dbo.Spacers", "_rpm3");
            DropColumn("dbo.Spacers", "_RheologyModel");
            DropColumn("dbo.Spacers", "FluidTypeId");
            DropColumn("dbo.MudPortions", "_RheologyTemperature");
            DropColumn("dbo.MudPortions", "PVTTestId");
            DropColumn("dbo.MudPortions", "BaseOilId");
            DropColumn("dbo.MudPortions", "_OilContent");
            DropColumn("dbo.MudPortions", "_OilSpGr");
            DropColumn("dbo.MudPortions", "BrineId");
            DropColumn("dbo.MudPortions", "_BrineContent");
            DropColumn("dbo.MudPortions", "_SaltFraction");
            DropColumn("dbo.MudPortions", "_MudWeight");
            DropColumn("dbo.MudPortions", "_rpm600");
            DropColumn("dbo.MudPortions", "_rpm300");
            DropColumn("dbo.MudPortions", "_rpm200");
            DropColumn("dbo.MudPortions", "_rpm100");
            DropColumn("dbo.MudPortions", "_rpm6");
            DropColumn("dbo.MudPortions", "_rpm3");
            DropColumn("dbo.MudPortions", "_RheologyModel");
            DropColumn("dbo.MudPortions", "FluidTypeId");
            DropColumn("dbo.ProjectInitialMuds", "_RheologyTemperature");
            DropColumn("dbo.ProjectInitialMuds", "PVTTestId");
            DropColumn("dbo.ProjectInitialMuds", "BaseOilId");
            DropColumn("dbo.ProjectInitialMuds", "_OilContent");
            DropColumn("dbo.ProjectInitialMuds", "_OilSpGr");
            DropColumn("dbo.ProjectInitialMuds", "BrineId");
            DropColumn("dbo.ProjectInitialMuds", "_BrineContent");
            DropColumn("dbo.ProjectInitialMuds", "_SaltFraction");
            DropColumn("dbo.ProjectInitialMuds", "_MudWeight");
            DropColumn("dbo.ProjectInitialMuds", "_rpm600");
            DropColumn("dbo.ProjectInitialMuds", "_rpm300");
            DropColumn("dbo.ProjectInitialMuds", "_rpm200");
            DropColumn("dbo.ProjectInitialMuds", "_rpm100");
            DropColumn("dbo.ProjectInitialMuds", "_rpm6");
            DropColumn("dbo.ProjectInitialMuds", "_rpm3");
            DropColumn("dbo.ProjectInitialMuds", "_RheologyModel");
            DropColumn("dbo.ProjectInitialMuds", "FluidTypeId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ProjectInitialMuds", "FluidTypeId", c => c.Long(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_RheologyModel", c => c.String());
            AddColumn("dbo.ProjectInitialMuds", "_rpm3", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_rpm6", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_rpm100", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_rpm200", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_rpm300", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_rpm600", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_MudWeight", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_SaltFraction", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_BrineContent", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "BrineId", c => c.Long());
            AddColumn("dbo.ProjectInitialMuds", "_OilSpGr", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "_OilContent", c => c.Double(nullable: false));
            AddColumn("dbo.ProjectInitialMuds", "BaseOilId", c => c.Long());
            AddColumn("dbo.ProjectInitialMuds", "PVTTestId", c => c.Long());
            AddColumn("dbo.ProjectInitialMuds", "_RheologyTemperature", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "FluidTypeId", c => c.Long(nullable: false));
            AddColumn("dbo.MudPortions", "_RheologyModel", c => c.String());
            AddColumn("dbo.MudPortions", "_rpm3", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_rpm6", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_rpm100", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_rpm200", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_rpm300", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_rpm600", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_MudWeight", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_SaltFraction", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_BrineContent", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "BrineId", c => c.Long());
            AddColumn("dbo.MudPortions", "_OilSpGr", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "_OilContent", c => c.Double(nullable: false));
            AddColumn("dbo.MudPortions", "BaseOilId", c => c.Long());
            AddColumn("dbo.MudPortions", "PVTTestId", c => c.Long());
            AddColumn("dbo.MudPortions", "_RheologyTemperature", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "FluidTypeId", c => c.Long(nullable: false));
            AddColumn("dbo.Spacers", "_RheologyModel", c => c.String());
            AddColumn("dbo.Spacers", "_rpm3", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_rpm6", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_rpm100", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_rpm200", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_rpm300", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_rpm600", c => c.Double(nullable: false));
            AddColumn("dbo.Spacers", "_MudWeight", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "FluidTypeId", c => c.Long(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_RheologyModel", c => c.String());
            AddColumn("dbo.ReplacementMuds", "_rpm3", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_rpm6", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_rpm100", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_rpm200", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_rpm300", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_rpm600", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_MudWeight", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_SaltFraction", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_BrineContent", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "BrineId", c => c.Long());
            AddColumn("dbo.ReplacementMuds", "_OilSpGr", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "_OilContent", c => c.Double(nullable: false));
            AddColumn("dbo.ReplacementMuds", "BaseOilId", c => c.Long());
            AddColumn("dbo.ReplacementMuds", "PVTTestId", c => c.Long());
            AddColumn("dbo.ReplacementMuds", "_RheologyTemperature", c => c.Double(nullable: false));
            DropForeignKey("dbo.FluidProperties", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.Spacers", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.ReplacementMuds", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.MudPortions", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.ProjectInitialMuds", "Id", "dbo.FluidProperties");
            DropForeignKey("dbo.MudDetails", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.MudDetails", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.MudDetails", "Id", "dbo.FluidDetails");
            DropForeignKey("dbo.FluidDetails", "OwnerId", "dbo.FluidProperties");
            DropIndex("dbo.Spacers", new[] { "Id" });
            DropIndex("dbo.ReplacementMuds", new[] { "Id" });
            DropIndex("dbo.MudPortions", new[] { "Id" });
            DropIndex("dbo.ProjectInitialMuds", new[] { "Id" });
            DropIndex("dbo.MudDetails", new[] { "BrineId" });
            DropIndex("dbo.MudDetails", new[] { "BaseOilId" });
            DropIndex("dbo.MudDetails", new[] { "Id" });
            DropIndex("dbo.FluidDetails", new[] { "OwnerId" });
            DropIndex("dbo.FluidProperties", new[] { "PVTTestId" });
            DropIndex("dbo.FluidProperties", new[] { "FluidTypeId" });
            DropPrimaryKey("dbo.ProjectInitialMuds");
            DropPrimaryKey("dbo.MudPortions");
            DropPrimaryKey("dbo.Spacers");
            DropPrimaryKey("dbo.ReplacementMuds");
            AlterColumn("dbo.ProjectInitialMuds", "Id", c => c.Long(nullable: false, identity: true));
            AlterColumn("dbo.MudPortions", "Id", c => c.Long(nullable: false, identity: true));
            AlterColumn("dbo.Spacers", "Id", c => c.Long(nullable: false, identity: true));
            AlterColumn("dbo.ReplacementMuds", "Id", c => c.Long(nullable: false, identity: true));
            DropTable("dbo.MudDetails");
            DropTable("dbo.FluidDetails");
            DropTable("dbo.FluidProperties");
            AddPrimaryKey("dbo.ProjectInitialMuds", "Id");
            AddPrimaryKey("dbo.MudPortions", "Id");
            AddPrimaryKey("dbo.Spacers", "Id");
            AddPrimaryKey("dbo.ReplacementMuds", "Id");
            CreateIndex("dbo.ProjectInitialMuds", "FluidTypeId");
            CreateIndex("dbo.ProjectInitialMuds", "BrineId");
            CreateIndex("dbo.ProjectInitialMuds", "BaseOilId");
            CreateIndex("dbo.ProjectInitialMuds", "PVTTestId");
            CreateIndex("dbo.MudPortions", "FluidTypeId");
            CreateIndex("dbo.MudPortions", "BrineId");
            CreateIndex("dbo.MudPortions", "BaseOilId");
            CreateIndex("dbo.MudPortions", "PVTTestId");
            CreateIndex("dbo.Spacers", "FluidTypeId");
            CreateIndex("dbo.ReplacementMuds", "FluidTypeId");
            CreateIndex("dbo.ReplacementMuds", "BrineId");
            CreateIndex("dbo.ReplacementMuds", "BaseOilId");
            CreateIndex("dbo.ReplacementMuds", "PVTTestId");
            AddForeignKey("dbo.Spacers", "FluidTypeId", "dbo.Fluids", "Id", cascadeDelete: true);
            AddForeignKey("dbo.ProjectInitialMuds", "BrineId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ProjectInitialMuds", "BaseOilId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.MudPortions", "BrineId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.MudPortions", "BaseOilId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ReplacementMuds", "BrineId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ReplacementMuds", "BaseOilId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ReplacementMuds", "FluidTypeId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ReplacementMuds", "PVTTestId", "dbo.FluidPVTTests", "Id");
            AddForeignKey("dbo.MudPortions", "FluidTypeId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.MudPortions", "PVTTestId", "dbo.FluidPVTTests", "Id");
            AddForeignKey("dbo.ProjectInitialMuds", "FluidTypeId", "dbo.Fluids", "Id");
            AddForeignKey("dbo.ProjectInitialMuds", "PVTTestId", "dbo.FluidPVTTests", "Id");
        }
    }
}
