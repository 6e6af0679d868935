namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_89 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_89));
        
        string IMigrationMetadata.Id
        {
            get { return "201705310730001_sim_89"; }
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
            AddColumn("dbo.OD_Displacement", "_AvoidTurbulentFlow", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.OD_Displacement", "_AvoidTurbulentFlow");
        }
    }
}
