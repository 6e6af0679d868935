namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    // Empty Up/Down; only the model snapshot is updated.
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class sim_210 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_210));

        string IMigrationMetadata.Id
        {
            get { return "202608240001000_sim_210"; }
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
        }
        
        public override void Down()
        {
        }
    }
}
