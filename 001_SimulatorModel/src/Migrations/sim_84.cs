namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_84 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_84));
        
        string IMigrationMetadata.Id
        {
            get { return "201704040711246_sim_84"; }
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
            AddColumn("dbo.Measures", "SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.measures set SystemId = _SystemId");
            DropColumn("dbo.Measures", "_SystemId");
            AddColumn("dbo.Measures", "_SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.Measures set _SystemId = SystemId");
            DropColumn("dbo.Measures", "SystemId");
            AddColumn("dbo.Fluids", "SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.Fluids set SystemId = _SystemId");
            DropColumn("dbo.Fluids", "_SystemId");
            AddColumn("dbo.Fluids", "_SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.Fluids set _SystemId = SystemId");
            DropColumn("dbo.Fluids", "SystemId");
            AddColumn("dbo.PipeTypes", "SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.PipeTypes set SystemId = _SystemId");
            DropColumn("dbo.PipeTypes", "_SystemId");
            AddColumn("dbo.PipeTypes", "_SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.PipeTypes set _SystemId = SystemId");
            DropColumn("dbo.PipeTypes", "SystemId");
            AddColumn("dbo.RigTypes", "SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.RigTypes set SystemId = _SystemId");
            DropColumn("dbo.RigTypes", "_SystemId");
            AddColumn("dbo.RigTypes", "_SystemId", c => c.Long(nullable: false));
            Sql(@"update dbo.RigTypes set _SystemId = SystemId");
            DropColumn("dbo.RigTypes", "SystemId");
        }
        
        public override void Down()
        {
        }
    }
}
