/*
 * Renames the BrineId column of dbo.MudDetails to _BrineId together with its index, so the index
 * name still follows the IX_ plus column-name pattern.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_62 : DbMigration
    {
        public override void Up()
        {
            RenameColumn(table: "dbo.MudDetails", name: "BrineId", newName: "_BrineId");
            RenameIndex(table: "dbo.MudDetails", name: "IX_BrineId", newName: "IX__BrineId");
        }
        
        /// <summary>
        /// Steps run in mirror order of Up: the index is renamed back first, then the column.
        /// </summary>
        public override void Down()
        {
            RenameIndex(table: "dbo.MudDetails", name: "IX__BrineId", newName: "IX_BrineId");
            RenameColumn(table: "dbo.MudDetails", name: "_BrineId", newName: "BrineId");
        }
    }
}
