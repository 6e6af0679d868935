/*
 * Removes the optional OperationId link from CustomOptimizations to DrillingOperations. Down
 * rebuilds the column, its index and a cascading key.
 */
namespace SimulatorModel.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class sim_168 : DbMigration {
        public override void Up() {
            // The key and the index both depend on the column, so they must go before DropColumn
            // can succeed.
            DropForeignKey("dbo.CustomOptimizations", "OperationId", "dbo.DrillingOperations");
            DropIndex("dbo.CustomOptimizations", new[] { "OperationId" });
            DropColumn("dbo.CustomOptimizations", "OperationId");
        }
        
        public override void Down() {
            AddColumn("dbo.CustomOptimizations", "OperationId", c => c.Long());
            CreateIndex("dbo.CustomOptimizations", "OperationId");
            AddForeignKey("dbo.CustomOptimizations", "OperationId", "dbo.DrillingOperations", "Id", cascadeDelete: true);
        }
    }
}
