namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class sim_208 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_208));

        string IMigrationMetadata.Id
        {
            get { return "202207121824077_sim_208"; }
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
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsBedHeight", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsSuspended", c => c.Double(nullable: false));
            AddColumn("dbo.SimulationProcesses", "HoleCleaning__ExtraMudDensitySUS", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__ExtraMudDensitySUS");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsSuspended");
            DropColumn("dbo.SimulationProcesses", "HoleCleaning__MaxCuttingsBedHeight");
        }
    }
}
