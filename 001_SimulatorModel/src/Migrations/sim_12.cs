/*
 * Adds the ProjectDeviationSurveys table, where each row holds Depth, Inclination, Azimuth and Tvd
 * for one project; Up creates it and Down removes it again, undoing Up in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_12 : DbMigration
    {
        public override void Up()
        {
            // Every survey row needs a project, and deleting a project row also deletes its survey
            // rows through the cascade.
            CreateTable(
                "dbo.ProjectDeviationSurveys",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProjectId = c.Long(nullable: false),
                        Depth = c.Double(nullable: false),
                        Inclination = c.Double(nullable: false),
                        Azimuth = c.Double(nullable: false),
                        Tvd = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectId, cascadeDelete: true)
                .Index(t => t.ProjectId);
            
        }
        
        public override void Down()
        {
            // The key and the index come off before the table they belong to.
            DropForeignKey("dbo.ProjectDeviationSurveys", "ProjectId", "dbo.Projects");
            DropIndex("dbo.ProjectDeviationSurveys", new[] { "ProjectId" });
            DropTable("dbo.ProjectDeviationSurveys");
        }
    }
}
