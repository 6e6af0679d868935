/*
 * Changes nothing in either direction; applying it only records the migration.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_152 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
