/*
 * Makes deleting a DrillingIntervals row also delete its DICasingStrings rows, by re-adding the
 * foreign key with cascade delete.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_38 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.DICasingStrings", "DrillingIntervalId", "dbo.DrillingIntervals");
            AddForeignKey("dbo.DICasingStrings", "DrillingIntervalId", "dbo.DrillingIntervals", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DICasingStrings", "DrillingIntervalId", "dbo.DrillingIntervals");
            // Without cascade, deleting an interval that still has casing strings is rejected.
            AddForeignKey("dbo.DICasingStrings", "DrillingIntervalId", "dbo.DrillingIntervals", "Id");
        }
    }
}
