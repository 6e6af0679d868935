namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class sim_183 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_183));

        public override void Up()
        {
            AddColumn("dbo.DataAtHoleDepths", "_MD", c => c.Double(nullable: false));
            AddColumn("dbo.DataAtHoleDepths", "_TVD", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DataAtHoleDepths", "_TVD");
            DropColumn("dbo.DataAtHoleDepths", "_MD");
        }

        string IMigrationMetadata.Id
        {
            get { return "202102060758501_sim_183"; }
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
