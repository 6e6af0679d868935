using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace SimulatorModel.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class sim_208 : IMigrationMetadata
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
    }
}
