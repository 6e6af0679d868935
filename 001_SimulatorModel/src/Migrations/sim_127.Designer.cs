namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class sim_127 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_127));
        
        string IMigrationMetadata.Id
        {
            get { return "201805300455198_sim_127"; }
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
