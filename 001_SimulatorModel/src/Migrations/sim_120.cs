/*
 * Replaces the _PinTongSpace and _BoxTongSpace columns of dbo.DTDS_ToolJointPinBox with one
 * _Length column. Down restores the pair and drops _Length.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_120 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DTDS_ToolJointPinBox", "_Length", c => c.Double(nullable: false));
            DropColumn("dbo.DTDS_ToolJointPinBox", "_PinTongSpace");
            DropColumn("dbo.DTDS_ToolJointPinBox", "_BoxTongSpace");
        }
        
        public override void Down()
        {
            // Values are not carried between the old and new columns in either direction, so each
            // rollback or upgrade loses them.
            AddColumn("dbo.DTDS_ToolJointPinBox", "_BoxTongSpace", c => c.Double(nullable: false));
            AddColumn("dbo.DTDS_ToolJointPinBox", "_PinTongSpace", c => c.Double(nullable: false));
            DropColumn("dbo.DTDS_ToolJointPinBox", "_Length");
        }
    }
}
