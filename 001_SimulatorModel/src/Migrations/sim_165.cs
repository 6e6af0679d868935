/*
 * Adds a required time column, _ConnectionTime, to OD_Tripping on upgrade and drops it again on
 * downgrade.
 */
namespace SimulatorModel.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class sim_165 : DbMigration {
        public override void Up() {
            AddColumn("dbo.OD_Tripping", "_ConnectionTime", c => c.Time(nullable: false, precision: 7));
        }
        
        public override void Down() {
            DropColumn("dbo.OD_Tripping", "_ConnectionTime");
        }
    }
}
