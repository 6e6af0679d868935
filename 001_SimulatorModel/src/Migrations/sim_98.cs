namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_98 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_98));

        string IMigrationMetadata.Id
        {
            get { return "201801090913554_sim_98"; }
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
            #region //2018-01-08 DrillingTest에 RPM Column이 생겼다.
            this.AddColumn("dbo.OD_DrillingTest", "_RPM", c => c.Double(nullable: false));
            #endregion
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_DrillingTest", "_RPM");
        }
    }
}
