namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class sim_180 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_180));
        
        string IMigrationMetadata.Id

        { get { return "202102010506125_sim_180"; } }
        
        string IMigrationMetadata.Source

        { get { return null; } }
        
        string IMigrationMetadata.Target

        { get { return Resources.GetString("Target"); } }
    }
}
