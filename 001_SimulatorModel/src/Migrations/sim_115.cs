namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_115 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_115));

        public override void Up()
        {
            this.DropColumn("dbo.Pipes", "_TJOD");
            this.DropColumn("dbo.Pipes", "_TJID");
            this.DropColumn("dbo.Pipes", "_TJLength");
        }

        public override void Down()
        {
            this.AddColumn("dbo.Pipes", "_TJLength", c => c.Double(nullable: false));
            this.AddColumn("dbo.Pipes", "_TJID", c => c.Double(nullable: false));
            this.AddColumn("dbo.Pipes", "_TJOD", c => c.Double(nullable: false));
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804031247587_sim_115"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString("Target"); }
        }
    }
}
