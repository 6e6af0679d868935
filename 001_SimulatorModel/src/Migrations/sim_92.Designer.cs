namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_92 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.DownholeEquipments",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_DownholeEquipment_Name");
            
            CreateTable(
                "dbo.CustomPressureLossConverters",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DownholeEquipments", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.FlowRateCheckPoints",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        FlowRate = c.Double(nullable: false),
                        PressureLoss = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CheckPointsConverters", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            CreateTable(
                "dbo.CheckPointsConverters",
                c => new
                    {
                        Id = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomPressureLossConverters", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.HydraulicDiameterConverter",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Diameter = c.Double(nullable: false),
                        Ratio = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomPressureLossConverters", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.HydraulicDiameterConverter", "Id", "dbo.CustomPressureLossConverters");
            DropForeignKey("dbo.CheckPointsConverters", "Id", "dbo.CustomPressureLossConverters");
            DropForeignKey("dbo.FlowRateCheckPoints", "OwnerId", "dbo.CheckPointsConverters");
            DropForeignKey("dbo.CustomPressureLossConverters", "OwnerId", "dbo.DownholeEquipments");
            DropIndex("dbo.HydraulicDiameterConverter", new[] { "Id" });
            DropIndex("dbo.CheckPointsConverters", new[] { "Id" });
            DropIndex("dbo.FlowRateCheckPoints", new[] { "OwnerId" });
            DropIndex("dbo.CustomPressureLossConverters", new[] { "OwnerId" });
            DropIndex("dbo.DownholeEquipments", "IX_DownholeEquipment_Name");
            DropTable("dbo.HydraulicDiameterConverter");
            DropTable("dbo.CheckPointsConverters");
            DropTable("dbo.FlowRateCheckPoints");
            DropTable("dbo.CustomPressureLossConverters");
            DropTable("dbo.DownholeEquipments");
        }
    }
}
