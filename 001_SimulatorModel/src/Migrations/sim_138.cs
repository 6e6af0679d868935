/*
 * Re-points the drill string foreign keys of downhole equipment and bit jets from DrillStrings to
 * Project_DrillString, after first removing DrillStrings rows that have no counterpart there.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_138 : DbMigration
    {
        public override void Up()
        {
            // Runs before the keys move, so that DrillStrings is left holding only ids that are
            // also present in Project_DrillString.
            this.Sql("Delete from drillstrings where id not in (select id from project_DrillString)");

            this.DropForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.DrillStrings");
            this.DropForeignKey("dbo.BitJets", "DrillStringId", "dbo.DrillStrings");
            // With cascadeDelete, deleting a Project_DrillString row also deletes the equipment
            // and jets that reference it.
            this.AddForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.Project_DrillString", "Id", cascadeDelete: true);
            this.AddForeignKey("dbo.BitJets", "DrillStringId", "dbo.Project_DrillString", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.BitJets", "DrillStringId", "dbo.Project_DrillString");
            this.DropForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.Project_DrillString");
            this.AddForeignKey("dbo.BitJets", "DrillStringId", "dbo.DrillStrings", "Id", cascadeDelete: true);
            this.AddForeignKey("dbo.DownholeEquipments", "DrillStringId", "dbo.DrillStrings", "Id", cascadeDelete: true);
        }
    }
}
