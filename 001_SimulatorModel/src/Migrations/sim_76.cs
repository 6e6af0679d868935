/*
 * Adds a required double _SpecificGravity column to Rocks; Down drops it.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_76 : DbMigration
    {
        public override void Up()
        {
            // Because the column is non-nullable, existing rows receive 0.
            AddColumn("dbo.Rocks", "_SpecificGravity", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Rocks", "_SpecificGravity");
        }
    }
}
