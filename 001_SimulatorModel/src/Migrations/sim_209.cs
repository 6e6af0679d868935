namespace SimulatorModel.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    // Persist JointLength and JointsPerStand on DSSection.
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class sim_209 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(sim_209));

        string IMigrationMetadata.Id
        {
            get { return "202608060001000_sim_209"; }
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
            AddColumn("dbo.DSSections", "_JointLength",    c => c.Double());
            AddColumn("dbo.DSSections", "_JointsPerStand", c => c.Int());
        }

        public override void Down()
        {
            DropColumn("dbo.DSSections", "_JointsPerStand");
            DropColumn("dbo.DSSections", "_JointLength");
        }
    }
}
