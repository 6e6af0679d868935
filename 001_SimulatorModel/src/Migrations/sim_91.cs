/*
 * Migration that makes _Name on dbo.FluidPVTTests unique, and reverts it to an unindexed,
 * unbounded string.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_91 : DbMigration
    {
        public override void Up()
        {
            // The 450-character cap keeps the column within SQL Server's index key size, so it
            // must come before CreateIndex.
            AlterColumn("dbo.FluidPVTTests", "_Name", c => c.String(maxLength: 450));
            CreateIndex("dbo.FluidPVTTests", "_Name", unique: true, name: "IX_HTHPTest_Name");
        }
        
        public override void Down()
        {
            DropIndex("dbo.FluidPVTTests", "IX_HTHPTest_Name");
            AlterColumn("dbo.FluidPVTTests", "_Name", c => c.String());
        }
    }
}
