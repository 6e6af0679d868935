/*
 * Drops the _LithologyInputMethod integer from Projects; Down adds it back as a non-nullable int
 * without the old values.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_148 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Projects", "_LithologyInputMethod");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Projects", "_LithologyInputMethod", c => c.Int(nullable: false));
        }
    }
}
