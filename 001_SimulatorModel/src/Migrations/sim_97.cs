namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_97 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_97));

        string IMigrationMetadata.Id
        {
            get { return "201801080848098_sim_97"; }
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
                "dbo.OD_DrillingTest",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _FlowRate = c.Double(nullable: false),
                        _WOB = c.Double(nullable: false),
                        _SlipVelocity = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OD_DrillingTest", "Id", "dbo.CustomOptimizations");
            DropIndex("dbo.OD_DrillingTest", new[] { "Id" });
            DropTable("dbo.OD_DrillingTest");
        }
    }
}
