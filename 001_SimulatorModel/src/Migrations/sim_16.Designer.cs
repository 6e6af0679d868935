using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace SimulatorModel.Migrations {
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class sim_16 : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_16));
        
        string IMigrationMetadata.Id {
            get { return "201509040731013_sim_16"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
