/*
 * Removes the Name column from dbo.WellTypes; Down brings it back as a nullable string column
 * without its old values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_31 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.WellTypes", "Name");
        }
        
        public override void Down()
        {
            AddColumn("dbo.WellTypes", "Name", c => c.String());
        }
    }
}
