/*
 * Removes the _Weight column from Pipes.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_128 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Pipes", "_Weight");
        }
        
        public override void Down()
        {
            // The column comes back empty, because the dropped values are not restored.
            AddColumn("dbo.Pipes", "_Weight", c => c.Double(nullable: false));
        }
    }
}
