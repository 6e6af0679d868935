/*
 * Creates two child tables of dbo.OD_IDM, TrippingDatas and TrippingSpeeds, and Down removes them
 * again. Each row has a required OwnerId that is indexed and cascades on delete. The class is
 * partial: the other half holds the migration Id and the Target model resource.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_186 : DbMigration
    {
        public override void Up()
        {
            // Each row holds a required Depth, Weight and TrippingType. The four weight variants
            // may be null. Deleting an OD_IDM row also deletes its TrippingDatas rows.
            CreateTable(
                "dbo.TrippingDatas",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Depth = c.Double(nullable: false),
                        Weight = c.Double(nullable: false),
                        TrippingType = c.Int(nullable: false),
                        WithWeight = c.Double(),
                        NotWithWeight = c.Double(),
                        WithoutWeight = c.Double(),
                        NotWithoutWeight = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // No is required, but Depth and all three speeds may be null, so a row can carry only
            // its number.
            CreateTable(
                "dbo.TrippingSpeeds",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        No = c.Int(nullable: false),
                        Depth = c.Double(),
                        ActualSpeed = c.Double(),
                        DesignSpeed = c.Double(),
                        ReasonableSpeed = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_IDM", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            // Foreign keys and indexes are dropped before the tables, which undoes Up in reverse
            // order.
            DropForeignKey("dbo.TrippingSpeeds", "OwnerId", "dbo.OD_IDM");
            DropForeignKey("dbo.TrippingDatas", "OwnerId", "dbo.OD_IDM");
            DropIndex("dbo.TrippingSpeeds", new[] { "OwnerId" });
            DropIndex("dbo.TrippingDatas", new[] { "OwnerId" });
            DropTable("dbo.TrippingSpeeds");
            DropTable("dbo.TrippingDatas");
        }
    }
}
