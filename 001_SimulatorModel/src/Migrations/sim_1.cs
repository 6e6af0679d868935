using System;
using System.Data.Entity.Migrations;
namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_1));
        
        string IMigrationMetadata.Id
        {
            get { return "201508130553079_sim_1"; }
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
            CreateTable(
                "dbo.Domains",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(nullable: false, maxLength: 450),
                        SourceUOMId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.UnitOfMeasures", t => t.SourceUOMId)
                .Index(t => t._Name, unique: true, name: "IX_Domain_Name")
                .Index(t => t.SourceUOMId);
            
            CreateTable(
                "dbo.UnitOfMeasures",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(nullable: false, maxLength: 450),
                        _Details = c.String(),
                        BaseMultiplier = c.Double(nullable: false),
                        BaseAddition = c.Double(nullable: false),
                        ScaleFactor = c.Double(nullable: false),
                        DecimalDigits = c.Double(nullable: false),
                        RoundTripMode = c.Boolean(nullable: false),
                        MeasureId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Measures", t => t.MeasureId)
                .Index(t => new { t._Name, t.MeasureId }, unique: true, name: "IX_OUM_Name");
            
            CreateTable(
                "dbo.Measures",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(nullable: false, maxLength: 450),
                        _Details = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_Measure_Name");
            
            CreateTable(
                "dbo.UnitSystems",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(nullable: false, maxLength: 450),
                        _Details = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_UnitSystem_Name");
            
            CreateTable(
                "dbo.DomainInUSs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        UnitSystemId = c.Long(nullable: false),
                        DomainId = c.Long(nullable: false),
                        UOMId = c.Long(nullable: false),
                        DecimalDigits = c.Int(nullable: false),
                        BaseMultiplier = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Domains", t => t.DomainId)
                .ForeignKey("dbo.UnitSystems", t => t.UnitSystemId, cascadeDelete: true)
                .ForeignKey("dbo.UnitOfMeasures", t => t.UOMId)
                .Index(t => t.UnitSystemId)
                .Index(t => t.DomainId)
                .Index(t => t.UOMId);
            
            CreateTable(
                "dbo.Wells",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DomainInUSs", "UOMId", "dbo.UnitOfMeasures");
            DropForeignKey("dbo.DomainInUSs", "UnitSystemId", "dbo.UnitSystems");
            DropForeignKey("dbo.DomainInUSs", "DomainId", "dbo.Domains");
            DropForeignKey("dbo.Domains", "SourceUOMId", "dbo.UnitOfMeasures");
            DropForeignKey("dbo.UnitOfMeasures", "MeasureId", "dbo.Measures");
            DropIndex("dbo.DomainInUSs", new[] { "UOMId" });
            DropIndex("dbo.DomainInUSs", new[] { "DomainId" });
            DropIndex("dbo.DomainInUSs", new[] { "UnitSystemId" });
            DropIndex("dbo.UnitSystems", "IX_UnitSystem_Name");
            DropIndex("dbo.Measures", "IX_Measure_Name");
            DropIndex("dbo.UnitOfMeasures", "IX_OUM_Name");
            DropIndex("dbo.Domains", new[] { "SourceUOMId" });
            DropIndex("dbo.Domains", "IX_Domain_Name");
            DropTable("dbo.Wells");
            DropTable("dbo.DomainInUSs");
            DropTable("dbo.UnitSystems");
            DropTable("dbo.Measures");
            DropTable("dbo.UnitOfMeasures");
            DropTable("dbo.Domains");
        }
    }
}
