namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    // Add _LMWFromCirculatingPressure to OD_WashingTest, OD_DisplacementTest, OD_DrillingTest.
    // Default false.
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class sim_211 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_211));

        string IMigrationMetadata.Id
        {
            get { return "202611170001000_sim_211"; }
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
            AddColumn("dbo.OD_WashingTest", "_LMWFromCirculatingPressure", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.OD_DisplacementTest", "_LMWFromCirculatingPressure", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.OD_DrillingTest", "_LMWFromCirculatingPressure", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_DrillingTest", "_LMWFromCirculatingPressure");
            DropColumn("dbo.OD_DisplacementTest", "_LMWFromCirculatingPressure");
            DropColumn("dbo.OD_WashingTest", "_LMWFromCirculatingPressure");
        }
    }
}
