/*
 * Replaces the global unique index on _Name with one on _Name and OwnerId, so a name need only be
 * unique for its owner.
 */
namespace SimulatorModel.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class sim_172 : DbMigration {
        public override void Up() {
            DropIndex("dbo.CustomOptimizations", new[] { "OwnerId" });
            DropIndex("dbo.CustomOptimizations", "IX_Project_Name");
            CreateIndex("dbo.CustomOptimizations", new[] { "_Name", "OwnerId" }, unique: true, name: "IX_Calculation_Name");
        }
        
        /// <summary>
        /// Restoring the global uniqueness fails if two owners now share a name.
        /// </summary>
        public override void Down() {
            DropIndex("dbo.CustomOptimizations", "IX_Calculation_Name");
            CreateIndex("dbo.CustomOptimizations", "_Name", unique: true, name: "IX_Project_Name");
            CreateIndex("dbo.CustomOptimizations", "OwnerId");
        }
    }
}
