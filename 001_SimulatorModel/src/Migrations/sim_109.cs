/*
 * Adds an optional text column of at most 450 characters to the Pipes table in Up, and drops it
 * again in Down.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_109 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Pipes", "_Description", c => c.String(maxLength: 450));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Pipes", "_Description");
        }
    }
}
