/*
 * Reworks indexes. On dbo.FluidPVTTests, the unique IX_HTHPTest_Name moves from _Name alone to
 * _Name plus OwnerId. On dbo.DownholeEquipments, the unique name index is replaced by a plain
 * DrillStringId index.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_207 : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.FluidPVTTests", "IX_HTHPTest_Name");
            // This index is dropped by column, which EF resolves to the conventional name
            // IX_OwnerId, and Down recreates it under that name.
            DropIndex("dbo.FluidPVTTests", new[] { "OwnerId" });
            CreateIndex("dbo.FluidPVTTests", new[] { "_Name", "OwnerId" }, unique: true, name: "IX_HTHPTest_Name");
            DropIndex("dbo.DownholeEquipments", "IX_DownholeEquipment_Name");
            CreateIndex("dbo.DownholeEquipments", "DrillStringId", name: "IX_DownholeEquipment_DrillStringId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.FluidPVTTests", "IX_HTHPTest_Name");
            CreateIndex("dbo.FluidPVTTests", "_Name", unique: true, name: "IX_HTHPTest_Name");
            CreateIndex("dbo.FluidPVTTests", "OwnerId", name: "IX_OwnerId");
            CreateIndex("dbo.DownholeEquipments", new[] { "_Name", "DrillStringId" }, unique: true, name: "IX_DownholeEquipment_Name");
            DropIndex("dbo.DownholeEquipments", "IX_DownholeEquipment_DrillStringId");
        }
    }
}
