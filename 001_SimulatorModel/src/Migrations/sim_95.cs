namespace SimulatorModel.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_95 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_95));

        string IMigrationMetadata.Id
        {
            get { return "201710200656345_sim_95"; }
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
            DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            AlterColumn("dbo.DICasingStrings", "CementBehindId", c => c.Long());
            CreateIndex("dbo.DICasingStrings", "CementBehindId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            AlterColumn("dbo.DICasingStrings", "CementBehindId", c => c.Long(nullable: false));
            CreateIndex("dbo.DICasingStrings", "CementBehindId");
        }
    }
}
