namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class sim_181 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_181));

        public override void Up()
        {
            AddColumn("dbo.SimulationProcesses", "DrillingParameters__DifferentialPressure", c => c.Double(nullable: false));
            AddColumn("dbo.TimeRecords", "DrillingParameters__DifferentialPressure", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimeRecords", "DrillingParameters__DifferentialPressure");
            DropColumn("dbo.SimulationProcesses", "DrillingParameters__DifferentialPressure");
        }

        string IMigrationMetadata.Id
        {
            get { return "202102041624199_sim_181"; }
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
