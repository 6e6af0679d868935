/*
 * Gives the drill string table the plural name DrillStrings, which became free once sim_139
 * renamed the old DrillStrings table to Columns.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_140 : DbMigration
    {
        public override void Up()
        {
            this.RenameTable(name: "dbo.DrillString", newName: "DrillStrings");
        }
        
        public override void Down()
        {
            this.RenameTable(name: "dbo.DrillStrings", newName: "DrillString");
        }
    }
}
