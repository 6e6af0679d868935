/*
 * Adds two non-nullable date-time columns to the Projects table; Down drops them again.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_35 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Projects", "_CreationDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.Projects", "_ModificationDate", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the columns in reverse order of Up, so Down undoes each AddColumn.
            DropColumn("dbo.Projects", "_ModificationDate");
            DropColumn("dbo.Projects", "_CreationDate");
        }
    }
}
