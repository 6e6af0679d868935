/*
 * Creates a dbo.ProfileDatas table of non-null double columns, each row belonging to a dbo.OD_IDM
 * row through OwnerId, and removes it again on rollback. The migrations framework runs Up and
 * Down, and Down undoes Up in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_187 : DbMigration
    {
        public override void Up()
        {
            // The database assigns Id as an identity. With cascadeDelete, deleting an OD_IDM row
            // also deletes its ProfileDatas rows, and the index on OwnerId supports lookups by
            // owner.
            CreateTable(
                "dbo.ProfileDatas",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        DistanceToBottom = c.Double(nullable: false),
                        VerticalDepth = c.Double(nullable: false),
                        MeasuredDepth = c.Double(nullable: false),
                        CognatePlaceAngle = c.Double(nullable: false),
                        FalseTake = c.Double(nullable: false),
                        ZenithAngle = c.Double(nullable: false),
                        ZenithAngleSin = c.Double(nullable: false),
                        ZenithAngleCos = c.Double(nullable: false),
                        Azimuth = c.Double(nullable: false),
                        MeasuredInterval = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            // The foreign key and the index are dropped before the table they depend on.
            DropForeignKey("dbo.ProfileDatas", "OwnerId", "dbo.OD_IDM");
            DropIndex("dbo.ProfileDatas", new[] { "OwnerId" });
            DropTable("dbo.ProfileDatas");
        }
    }
}
