/*
 * Removes the casing-string table, whose primary key also served as its link to a drilling
 * interval, and gives each rig an optional link to a surface-equipment row. Up and Down mirror
 * each other in reverse order, so running Down after Up returns the schema to its earlier shape.
 * Row data is not carried across, so casing-string rows dropped by Up are not restored by Down.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_24 : DbMigration
    {
        public override void Up()
        {
            // The table's foreign keys and then its indexes are removed before the table itself is
            // dropped.
            DropForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids");
            DropForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes");
            DropForeignKey("dbo.DICasingStrings", "Id", "dbo.DrillingIntervals");
            DropIndex("dbo.DICasingStrings", new[] { "Id" });
            DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            DropTable("dbo.DICasingStrings");
            // The column is nullable, so existing rig rows simply get no surface equipment and
            // need no default value.
            AddColumn("dbo.Rigs", "SurfaceEquipmentId", c => c.Long());
            CreateIndex("dbo.Rigs", "SurfaceEquipmentId");
            AddForeignKey("dbo.Rigs", "SurfaceEquipmentId", "dbo.SurfaceEquipments", "Id");
        }
        
        public override void Down()
        {
            // Id is both the primary key and the foreign key to DrillingIntervals, so at most one
            // casing string exists per drilling interval.
            CreateTable(
                "dbo.DICasingStrings",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        PipeId = c.Long(nullable: false),
                        HangerX = c.Double(nullable: false),
                        HangerY = c.Double(nullable: false),
                        XSectionOuter = c.Double(nullable: false),
                        XSectionInner = c.Double(nullable: false),
                        CementBehindId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.DICasingStrings", "PipeId");
            CreateIndex("dbo.DICasingStrings", "CementBehindId");
            CreateIndex("dbo.DICasingStrings", "Id");
            // Cascade delete is set only on this key, so deleting a drilling interval also removes
            // its casing string, while Pipes and Fluids rows are protected.
            AddForeignKey("dbo.DICasingStrings", "Id", "dbo.DrillingIntervals", "Id", cascadeDelete: true);
            AddForeignKey("dbo.DICasingStrings", "PipeId", "dbo.Pipes", "Id");
            AddForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids", "Id");
            // The rig link is undone in the reverse order of Up: foreign key, then index, then
            // column.
            DropForeignKey("dbo.Rigs", "SurfaceEquipmentId", "dbo.SurfaceEquipments");
            DropIndex("dbo.Rigs", new[] { "SurfaceEquipmentId" });
            DropColumn("dbo.Rigs", "SurfaceEquipmentId");
        }
    }
}
