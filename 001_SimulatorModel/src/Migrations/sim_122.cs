/*
 * Adds a non-nullable double _DifferentialPressure column to dbo.DO_Drilling. Down drops it and
 * discards its values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_122 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DO_Drilling", "_DifferentialPressure", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DO_Drilling", "_DifferentialPressure");
        }
    }
}
