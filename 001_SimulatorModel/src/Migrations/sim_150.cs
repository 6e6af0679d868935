/*
 * Makes CustomOptimizations.OperationId nullable in Up and non-nullable in Down, with a unique
 * index on it either way.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_150 : DbMigration
    {
        public override void Up()
        {
            // SQL Server will not alter a column that an index uses, so the index is dropped first
            // and then rebuilt.
            DropIndex("dbo.CustomOptimizations", new[] { "OperationId" });
            AlterColumn("dbo.CustomOptimizations", "OperationId", c => c.Long());
            CreateIndex("dbo.CustomOptimizations", "OperationId", unique: true);
        }
        
        public override void Down()
        {
            DropIndex("dbo.CustomOptimizations", new[] { "OperationId" });
            // This step fails if any OperationId is null by then.
            AlterColumn("dbo.CustomOptimizations", "OperationId", c => c.Long(nullable: false));
            CreateIndex("dbo.CustomOptimizations", "OperationId", unique: true);
        }

    }
}
