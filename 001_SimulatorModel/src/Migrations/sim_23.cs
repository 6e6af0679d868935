/*
 * Creates the SurfaceEquipments table with a unique name index and makes DICasingStrings.PipeId
 * required; Down makes PipeId nullable again and drops the table.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_23 : DbMigration
    {
        public override void Up()
        {
            // _Name is capped at 450 characters so it fits SQL Server's 900-byte index key limit
            // for IX_SE_Name; because the index is unique, at most one row can have a null name.
            CreateTable(
                "dbo.SurfaceEquipments",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        _ToolJointLength = c.Double(nullable: false),
                        _PipeDiameter = c.Double(nullable: false),
                        _PipeLength = c.Double(nullable: false),
                        _CapacityToCubeMetersPerMeter = c.Double(nullable: false),
                        _PipeWallThickness = c.Double(nullable: false),
                        _MaximumSpeed = c.Double(nullable: false),
                        _PipeWeight = c.Double(nullable: false),
                        _Volume = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, name: "IX_SE_Name", unique: true);
            
            // SQL Server will not alter an indexed column, so the index is dropped and rebuilt
            // around the change; the change needs every existing row to have a PipeId.
            DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            AlterColumn("dbo.DICasingStrings", "PipeId", c => c.Long(nullable: false));
            CreateIndex("dbo.DICasingStrings", "PipeId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.DICasingStrings", new[] { "PipeId" });
            AlterColumn("dbo.DICasingStrings", "PipeId", c => c.Long());
            CreateIndex("dbo.DICasingStrings", "PipeId");
            DropIndex("dbo.SurfaceEquipments", "IX_SE_Name");
            DropTable("dbo.SurfaceEquipments");
        }
    }
}
