/*
 * Applies the same cascade-delete switch to two more branches under dbo.CustomOptimizations:
 * OD_Displacement with its FlowRateAtPumpedVolumes and DOPumpingModes children, and OD_Tripping
 * with its SpeedAtDepths and OptSpeedModes children. Each key is dropped and re-added with
 * cascadeDelete true, and Down repeats the same pairs without it.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_66 : DbMigration
    {
        /// <summary>
        /// Within each branch the parent link comes first, then its children; every drop is
        /// followed at once by its add, so no key stays missing past the next step.
        /// </summary>
        public override void Up()
        {
            DropForeignKey("dbo.OD_Displacement", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_Displacement", "Id", "dbo.CustomOptimizations", cascadeDelete: true);
            // This key's column is _OwnerId, not OwnerId; the drop matches the existing constraint
            // name only if this column name is exact.
            DropForeignKey("dbo.FlowRateAtPumpedVolumes", "_OwnerId", "dbo.OD_Displacement");
            AddForeignKey("dbo.FlowRateAtPumpedVolumes", "_OwnerId", "dbo.OD_Displacement", cascadeDelete: true);
            DropForeignKey("dbo.DOPumpingModes", "OwnerId", "dbo.OD_Displacement");
            AddForeignKey("dbo.DOPumpingModes", "OwnerId", "dbo.OD_Displacement", cascadeDelete: true);
            DropForeignKey("dbo.OD_Tripping", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_Tripping", "Id", "dbo.CustomOptimizations", cascadeDelete: true);
            DropForeignKey("dbo.SpeedAtDepths", "OwnerId", "dbo.OD_Tripping");
            AddForeignKey("dbo.SpeedAtDepths", "OwnerId", "dbo.OD_Tripping", cascadeDelete: true);
            DropForeignKey("dbo.OptSpeedModes", "OwnerId", "dbo.OD_Tripping");
            AddForeignKey("dbo.OptSpeedModes", "OwnerId", "dbo.OD_Tripping", cascadeDelete: true);
        }
        
        /// <summary>
        /// After reverting, deleting a CustomOptimizations row that still has OD_Displacement or
        /// OD_Tripping rows is blocked by the database rather than cascading.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.OD_Displacement", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_Displacement", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.FlowRateAtPumpedVolumes", "_OwnerId", "dbo.OD_Displacement");
            AddForeignKey("dbo.FlowRateAtPumpedVolumes", "_OwnerId", "dbo.OD_Displacement");
            DropForeignKey("dbo.DOPumpingModes", "OwnerId", "dbo.OD_Displacement");
            AddForeignKey("dbo.DOPumpingModes", "OwnerId", "dbo.OD_Displacement");
            DropForeignKey("dbo.OD_Tripping", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_Tripping", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.SpeedAtDepths", "OwnerId", "dbo.OD_Tripping");
            AddForeignKey("dbo.SpeedAtDepths", "OwnerId", "dbo.OD_Tripping");
            DropForeignKey("dbo.OptSpeedModes", "OwnerId", "dbo.OD_Tripping");
            AddForeignKey("dbo.OptSpeedModes", "OwnerId", "dbo.OD_Tripping");
        }
    }
}
