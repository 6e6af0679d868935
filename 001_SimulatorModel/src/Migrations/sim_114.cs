namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_114 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_114));

        public override void Up()
        {
            this.DropColumn("dbo.Pipes", "_ThermalConductivity");
            this.DropColumn("dbo.Pipes", "_SpecificHeatCapacity");
        }

        public override void Down()
        {
            this.AddColumn("dbo.Pipes", "_SpecificHeatCapacity", c => c.Double(nullable: false));
            this.AddColumn("dbo.Pipes", "_ThermalConductivity", c => c.Double(nullable: false));
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804030947572_sim_114"; }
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
