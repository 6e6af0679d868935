/*
 * Renames HoleSizeId in dbo.DrillingIntervals to _HoleSizeId and renames IX_HoleSizeId to
 * IX__HoleSizeId so the index name keeps matching the column, as sim_62 does for MudDetails.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_63 : DbMigration
    {
        public override void Up()
        {
            RenameColumn(table: "dbo.DrillingIntervals", name: "HoleSizeId", newName: "_HoleSizeId");
            RenameIndex(table: "dbo.DrillingIntervals", name: "IX_HoleSizeId", newName: "IX__HoleSizeId");
        }
        
        /// <summary>
        /// Undoes the two renames in reverse order, leaving the table as it was before Up.
        /// </summary>
        public override void Down()
        {
            RenameIndex(table: "dbo.DrillingIntervals", name: "IX__HoleSizeId", newName: "IX_HoleSizeId");
            RenameColumn(table: "dbo.DrillingIntervals", name: "_HoleSizeId", newName: "HoleSizeId");
        }
    }
}
