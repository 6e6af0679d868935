/*
 * Entity Framework migration that removes the Name column from WellFunctions.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_3 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.WellFunctions", "Name");
        }
        
        public override void Down()
        {
            // Downgrade re-adds Name as a nullable string, but the values removed by Up are not
            // restored.
            AddColumn("dbo.WellFunctions", "Name", c => c.String());
        }
    }
}
