/*
 * Schema step that adds three non-nullable double columns to dbo.DepthDatas and one string column
 * to dbo.SimulationErrors, while Down removes the same four in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_45 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DepthDatas", "_TJOD", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_TJID", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_TJLength", c => c.Double(nullable: false));
            // With no nullable argument, c.String() leaves _InternalId nullable, unlike the three
            // doubles above.
            AddColumn("dbo.SimulationErrors", "_InternalId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SimulationErrors", "_InternalId");
            DropColumn("dbo.DepthDatas", "_TJLength");
            DropColumn("dbo.DepthDatas", "_TJID");
            DropColumn("dbo.DepthDatas", "_TJOD");
        }
    }
}
