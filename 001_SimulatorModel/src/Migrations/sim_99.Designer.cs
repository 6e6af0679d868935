namespace SimulatorModel.Migrations
{
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

[GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
public sealed partial class sim_99 : IMigrationMetadata
{
private readonly ResourceManager Resources = new ResourceManager(typeof(sim_99));

string IMigrationMetadata.Id
{
get { return "201801111150112_sim_99"; }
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
