namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_108 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_108));
        
        string IMigrationMetadata.Id
        {
            get { return "201803280657447_sim_108"; }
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
                "dbo.DTDataSections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Pipes", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.DTDS_ToolJointPinBox",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _ConnectionTypeId = c.Long(),
                        _Base = c.Double(nullable: false),
                        _Height = c.Double(nullable: false),
                        _Width = c.Double(nullable: false),
                        _Length = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id, cascadeDelete: true)
                .ForeignKey("dbo.ConnectionTypes", t => t._ConnectionTypeId)
                .Index(t => t.Id)
                .Index(t => t._ConnectionTypeId);
            
            CreateTable(
                "dbo.DTDS_SingleDouble",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _Value = c.Double(nullable: false),
                        _Description = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.DTDS_ThermodynamicProperties",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _Mu = c.Double(nullable: false),
                        _Rho = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.DTDS_ValueRange",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _x1 = c.Double(nullable: false),
                        _x2 = c.Double(nullable: false),
                        _Description = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
            AddColumn("dbo.Pipes", "_ManufacturerId", c => c.Long());
            AddColumn("dbo.Pipes", "_Length", c => c.Double(nullable: false));
            CreateIndex("dbo.Pipes", "_ManufacturerId");
            AddForeignKey("dbo.Pipes", "_ManufacturerId", "dbo.Companies", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DTDS_ValueRange", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.DTDS_ThermodynamicProperties", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.DTDS_SingleDouble", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.DTDS_ToolJointPinBox", "_ConnectionTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_ToolJointPinBox", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.DTDataSections", "OwnerId", "dbo.Pipes");
            DropForeignKey("dbo.Pipes", "_ManufacturerId", "dbo.Companies");
            DropIndex("dbo.DTDS_ValueRange", new[] { "Id" });
            DropIndex("dbo.DTDS_ThermodynamicProperties", new[] { "Id" });
            DropIndex("dbo.DTDS_SingleDouble", new[] { "Id" });
            DropIndex("dbo.DTDS_ToolJointPinBox", new[] { "_ConnectionTypeId" });
            DropIndex("dbo.DTDS_ToolJointPinBox", new[] { "Id" });
            DropIndex("dbo.DTDataSections", new[] { "OwnerId" });
            DropIndex("dbo.Pipes", new[] { "_ManufacturerId" });
            DropColumn("dbo.Pipes", "_Length");
            DropColumn("dbo.Pipes", "_ManufacturerId");
            DropTable("dbo.DTDS_ValueRange");
            DropTable("dbo.DTDS_ThermodynamicProperties");
            DropTable("dbo.DTDS_SingleDouble");
            DropTable("dbo.DTDS_ToolJointPinBox");
            DropTable("dbo.DTDataSections");
        }
    }
}
