namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_93 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_93));

        string IMigrationMetadata.Id
        {
            get { return "201710190752382_sim_93"; }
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
            DropIndex("dbo.DownholeEquipments", "IX_DownholeEquipment_Name");
            AddColumn("dbo.DownholeEquipments", "DrillStringId", c => c.Long());
            AddColumn("dbo.DownholeEquipments", "Discriminator", c => c.String(nullable: false, maxLength: 128));
            CreateIndex("dbo.DownholeEquipments", new[] { "_Name", "DrillStringId" }, unique: true, name: "IX_DownholeEquipment_Name");
            AddForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.DrillStrings", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.DrillStrings");
            DropIndex("dbo.DownholeEquipments", "IX_DownholeEquipment_Name");
            DropColumn("dbo.DownholeEquipments", "Discriminator");
            DropColumn("dbo.DownholeEquipments", "DrillStringId");
            CreateIndex("dbo.DownholeEquipments", "_Name", unique: true, name: "IX_DownholeEquipment_Name");
        }
    }
}
