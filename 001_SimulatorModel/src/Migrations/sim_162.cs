/*
 * Removes the _Position and _Volume columns from both DOPumpingModes and PumpingModes, and Down
 * adds them back as non-nullable int and double columns.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_162 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.DOPumpingModes", "_Position");
            DropColumn("dbo.DOPumpingModes", "_Volume");
            DropColumn("dbo.PumpingModes", "_Position");
            DropColumn("dbo.PumpingModes", "_Volume");
        }
        
        public override void Down()
        {
            // The re-added columns do not get back the values dropped by Up, since Up discarded
            // them.
            AddColumn("dbo.PumpingModes", "_Volume", c => c.Double(nullable: false));
            AddColumn("dbo.PumpingModes", "_Position", c => c.Int(nullable: false));
            AddColumn("dbo.DOPumpingModes", "_Volume", c => c.Double(nullable: false));
            AddColumn("dbo.DOPumpingModes", "_Position", c => c.Int(nullable: false));
        }
    }
}
