namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_116 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_116));

        public override void Up()
        {
            this.AddColumn("dbo.PipeTypes", "DefaultProps__Density", c => c.Double(nullable: false));
            this.AddColumn("dbo.PipeTypes", "DefaultProps__ThermalConductivity", c => c.Double(nullable: false));
            this.AddColumn("dbo.PipeTypes", "DefaultProps__SpecificHeatCapacity", c => c.Double(nullable: false));
        }

        public override void Down()
        {
            this.DropColumn("dbo.PipeTypes", "DefaultProps__SpecificHeatCapacity");
            this.DropColumn("dbo.PipeTypes", "DefaultProps__ThermalConductivity");
            this.DropColumn("dbo.PipeTypes", "DefaultProps__Density");
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804070632081_sim_116"; }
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
