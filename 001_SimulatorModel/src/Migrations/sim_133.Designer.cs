namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class sim_133 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_133));
        
        string IMigrationMetadata.Id
        {
            get { return "201807270838414_sim_133"; }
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
