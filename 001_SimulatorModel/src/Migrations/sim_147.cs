/*
 * Removes the ProjectDeviationSurveys table in Up, and in Down rebuilds its shape: an identity
 * key, a ProjectId link to Projects and three double columns.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_147 : DbMigration
    {
        public override void Up()
        {
            // The constraint and index are removed before the table, which is the reverse of the
            // order Down builds them in.
            DropForeignKey("dbo.ProjectDeviationSurveys", "ProjectId", "dbo.Projects");
            DropIndex("dbo.ProjectDeviationSurveys", new[] { "ProjectId" });
            DropTable("dbo.ProjectDeviationSurveys");
        }
        
        public override void Down()
        {
            // Only the structure comes back; rows deleted by Up stay lost.
            CreateTable(
                "dbo.ProjectDeviationSurveys",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProjectId = c.Long(nullable: false),
                        MD = c.Double(nullable: false),
                        AZ = c.Double(nullable: false),
                        INC = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.ProjectDeviationSurveys", "ProjectId");
            // With cascadeDelete set, deleting a project also deletes its survey rows.
            AddForeignKey("dbo.ProjectDeviationSurveys", "ProjectId", "dbo.Projects", "Id", cascadeDelete: true);
        }
    }
}
