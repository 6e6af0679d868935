namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class sim_182 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_182));

        public override void Up()
        {
            CreateTable(
                "dbo.DataAtHoleDepths",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(),
                        _Depth = c.Double(nullable: false),
                        _Temperature = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DataAtHoleDepths", "OwnerId", "dbo.OD_IDM");
            DropIndex("dbo.DataAtHoleDepths", new[] { "OwnerId" });
            DropTable("dbo.DataAtHoleDepths");
        }

        string IMigrationMetadata.Id
        {
            get { return "202102060747058_sim_182"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
