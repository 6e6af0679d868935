/*
 * Empty migration: neither Up nor Down changes the schema, so applying or reverting it alters no
 * tables.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_105 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
