/*
 * Drops _TopMD and PipeId from casing strings, whose pipe and depth span sim_143 has already
 * copied into DSSections.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_144 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index on PipeId go first, because the column cannot be dropped
            // while they reference it.
            this.DropForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes");
            this.DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            this.DropColumn("dbo.DICasingStrings", "_TopMD");
            this.DropColumn("dbo.DICasingStrings", "PipeId");
        }
        
        public override void Down()
        {
            // Down recreates the columns but not their values.
            this.AddColumn("dbo.DICasingStrings", "PipeId", c => c.Long(nullable: false));
            this.AddColumn("dbo.DICasingStrings", "_TopMD", c => c.Double(nullable: false));
            this.CreateIndex("dbo.DICasingStrings", "PipeId");
            this.AddForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes", "Id");
        }
    }
}
