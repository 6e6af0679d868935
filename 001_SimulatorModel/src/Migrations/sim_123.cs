/*
 * Adds InsideAnnulas__MinFlowRate, a non-nullable double, to dbo.DepthDatas. Down drops that
 * column by the same name and loses its values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_123 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DepthDatas", "InsideAnnulas__MinFlowRate", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DepthDatas", "InsideAnnulas__MinFlowRate");
        }
    }
}
