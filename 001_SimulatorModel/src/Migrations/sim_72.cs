/*
 * Caps RigTypes._Name at 450 characters and indexes it as unique.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_72 : DbMigration
    {
        public override void Up()
        {
            // SQL Server cannot index an unbounded string column, so the length cap must come
            // before CreateIndex.
            AlterColumn("dbo.RigTypes", "_Name", c => c.String(maxLength: 450));
            CreateIndex("dbo.RigTypes", "_Name", unique: true, name: "IX_RT_Name");
        }
        
        public override void Down()
        {
            DropIndex("dbo.RigTypes", "IX_RT_Name");
            AlterColumn("dbo.RigTypes", "_Name", c => c.String());
        }
    }
}
