namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_113 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_113));

        public override void Up()
        {
            this.AddColumn("dbo.PipeTypes", "_ClosesColumn", c => c.Boolean(nullable: false));
            this.CreateIndex("dbo.PipeTypes", "_SystemId", unique: true, name: "IX_DT_SystemId");
        }

        public override void Down()
        {
            this.DropIndex("dbo.PipeTypes", "IX_DT_SystemId");
            this.DropColumn("dbo.PipeTypes", "_ClosesColumn");
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804021016201_sim_113"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString("Target"); }
        }
    }
}
