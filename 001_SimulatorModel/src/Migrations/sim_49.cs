/*
 * Adds the non-nullable double columns _PoreEqDensity and _FractureEqDensity to dbo.DepthDatas,
 * and Down drops them in the reverse of the order Up added them.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_49 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DepthDatas", "_PoreEqDensity", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_FractureEqDensity", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DepthDatas", "_FractureEqDensity");
            DropColumn("dbo.DepthDatas", "_PoreEqDensity");
        }
    }
}
