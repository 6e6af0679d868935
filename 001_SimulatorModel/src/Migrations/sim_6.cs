/*
 * Entity Framework migration that lets each Rig optionally reference a Pipe through FSPipeId.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_6 : DbMigration
    {
        public override void Up()
        {
            // c.Long() without a nullable argument gives a nullable column, so existing rigs need
            // no pipe.
            AddColumn("dbo.Rigs", "FSPipeId", c => c.Long());
            CreateIndex("dbo.Rigs", "FSPipeId");
            AddForeignKey("dbo.Rigs", "FSPipeId", "dbo.Pipes", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Rigs", "FSPipeId", "dbo.Pipes");
            DropIndex("dbo.Rigs", new[] { "FSPipeId" });
            DropColumn("dbo.Rigs", "FSPipeId");
        }
    }
}
