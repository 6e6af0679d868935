using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace SimulatorModel.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_33 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_33));

        string IMigrationMetadata.Id
        {
            get { return "201601220811210_sim_33"; }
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
            AddColumn("dbo.SimulationProcesses", "_CreationDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.SimulationProcesses", "_ModificationDate", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SimulationProcesses", "_ModificationDate");
            DropColumn("dbo.SimulationProcesses", "_CreationDate");
        }
    }
}
