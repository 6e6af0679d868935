/*
 * Removes _HoleDepth from OD_WashingTest. Down brings the column back as a required double, but
 * not the values Up dropped.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_167 : DbMigration {
        public override void Up() {
            DropColumn("dbo.OD_WashingTest", "_HoleDepth");
        }
        
        public override void Down() {
            AddColumn("dbo.OD_WashingTest", "_HoleDepth", c => c.Double(nullable: false));
        }
    }
}
