/*
 * Adds the TOOperationDurations table, with the same columns as the displacement durations table
 * but owned by an OD_Tripping row, and a non-nullable _MaxSpeedCriterion column on SpeedAtDepths;
 * Down undoes both.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_164 : DbMigration
    {
        public override void Up()
        {
            // Id is generated by the database, and deleting an OD_Tripping row also deletes its
            // rows here.
            CreateTable(
                "dbo.TOOperationDurations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        RDepth = c.Long(nullable: false),
                        PipeOD = c.Long(nullable: false),
                        TextureED = c.Int(nullable: false),
                        OwnerId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_Tripping", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            AddColumn("dbo.SpeedAtDepths", "_MaxSpeedCriterion", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // The constraint and the index are removed before the table is dropped.
            DropForeignKey("dbo.TOOperationDurations", "OwnerId", "dbo.OD_Tripping");
            DropIndex("dbo.TOOperationDurations", new[] { "OwnerId" });
            DropColumn("dbo.SpeedAtDepths", "_MaxSpeedCriterion");
            DropTable("dbo.TOOperationDurations");
        }
    }
}
