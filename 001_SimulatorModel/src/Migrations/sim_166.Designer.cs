namespace SimulatorModel.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class sim_166 : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_166));

        string IMigrationMetadata.Id {
            get { return "201812211155152_sim_166"; }
        }

        string IMigrationMetadata.Source {
            get { return null; }
        }

        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
