namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_119 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.ProjectDeviationSurveys", "_Eccentricity");
        }
        
        /// <summary>
        /// Non-nullable restore gives every existing survey row the provider default value, not its
        /// old eccentricity.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.ProjectDeviationSurveys", "_Eccentricity", c => c.Double(nullable: false));
        }
    }
}
