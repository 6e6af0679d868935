namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_87 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_87));
        
        string IMigrationMetadata.Id
        {
            get { return "201705290631427_sim_87"; }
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
            AddColumn("dbo.FlowRateAtPumpedVolumes", "_StandpipePressure", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.FlowRateAtPumpedVolumes", "_StandpipePressure");
        }
    }
}
