/*
 * Renames Project_DrillString to DrillString and DrillStrings to Columns, and Down undoes the two
 * renames in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_139 : DbMigration
    {
        public override void Up()
        {
            this.RenameTable(name: "dbo.Project_DrillString", newName: "DrillString");
            // Freeing the DrillStrings name here lets sim_140 reuse it.
            this.RenameTable(name: "dbo.DrillStrings", newName: "Columns");
        }
        
        public override void Down()
        {
            this.RenameTable(name: "dbo.Columns", newName: "DrillStrings");
            this.RenameTable(name: "dbo.DrillString", newName: "Project_DrillString");
        }
    }
}
