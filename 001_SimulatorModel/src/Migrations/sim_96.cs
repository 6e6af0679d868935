namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_96 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_96));

        string IMigrationMetadata.Id
        {
            get { return "201711141058474_sim_96"; }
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
            AddColumn("dbo.Projects", "_WayToUseWashout", c => c.Int(nullable: false));
            AddColumn("dbo.Stratums", "_WashoutFactor", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Stratums", "_WashoutFactor");
            DropColumn("dbo.Projects", "_WayToUseWashout");
        }
    }
}
