/*
 * Removes duplicate PVTReadings rows, then enforces uniqueness of OwnerId, _Temperature and
 * _Pressure.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_78 : DbMigration
    {
        public override void Up()
        {
            // Rows sharing all three values are numbered from 1, and every copy past the first is
            // deleted, so three copies become one; which copy survives is arbitrary.
            string sFix = @"with CTE as (SELECT OwnerId, _Temperature, _Pressure, RN = ROW_NUMBER() OVER(PARTITION BY OwnerId, _Temperature, _Pressure ORDER BY OwnerId) FROM dbo.PVTReadings ) delete from CTE where RN > 1";
            Sql(sFix);

            DropIndex("dbo.PVTReadings", new[] { "OwnerId" });
            CreateIndex("dbo.PVTReadings", new[] { "OwnerId", "_Temperature", "_Pressure" }, unique: true, name: "IX_HTHPReadings_UI");
        }
        
        public override void Down()
        {
            DropIndex("dbo.PVTReadings", "IX_HTHPReadings_UI");
            CreateIndex("dbo.PVTReadings", "OwnerId");
        }
    }
}
