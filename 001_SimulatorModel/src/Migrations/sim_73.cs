namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_73 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Rigs", "ProjectId", c => c.Long(nullable: false));
            // Copies the old key into ProjectId, so each rig keeps pointing at the project it
            // shared its key with.
            Sql("Update dbo.Rigs set ProjectId = Id");
            // The key, its index and the foreign key on Id must be dropped before Id can become an
            // identity column.
            DropForeignKey("dbo.Rigs", "Id", "dbo.Projects");
            DropIndex("dbo.Rigs", new[] { "Id" });
            DropPrimaryKey("dbo.Rigs");
            AlterColumn("dbo.Rigs", "Id", c => c.Long(nullable: false, identity: true));
            AddPrimaryKey("dbo.Rigs", "Id");
            CreateIndex("dbo.Rigs", "ProjectId");
            // Deleting a project now deletes its rigs.
            AddForeignKey("dbo.Rigs", "ProjectId", "dbo.Projects", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Rigs", "ProjectId", "dbo.Projects");
            DropIndex("dbo.Rigs", new[] { "ProjectId" });
            DropPrimaryKey("dbo.Rigs");
            // Id may be an identity column by now (sim_74), which cannot be updated, so ProjectId
            // takes its place and each rig keeps pointing at its project.
            DropColumn("dbo.Rigs", "Id");
            RenameColumn("dbo.Rigs", "ProjectId", "Id");
            AddPrimaryKey("dbo.Rigs", "Id");
            CreateIndex("dbo.Rigs", "Id");
            AddForeignKey("dbo.Rigs", "Id", "dbo.Projects", "Id", cascadeDelete: true);
        }
    }
}
