/*
 * Adds an integer column-type field to the drill-string table and drops it when the migration is
 * rolled back.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_177 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DrillStrings", "_ColumnType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DrillStrings", "_ColumnType");
        }
    }
}
