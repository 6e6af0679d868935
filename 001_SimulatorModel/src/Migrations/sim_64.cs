/*
 * Recreates the foreign key from dbo.OD_BitJets.Id to dbo.CustomOptimizations with cascade delete,
 * so deleting a CustomOptimizations row also deletes the OD_BitJets row with the same Id.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_64 : DbMigration
    {
        public override void Up()
        {
            // The key is dropped and added again rather than changed in place; DropForeignKey
            // finds it by the conventional name built from these three arguments.
            DropForeignKey("dbo.OD_BitJets", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_BitJets", "Id", "dbo.CustomOptimizations", cascadeDelete: true);
        }
        
        /// <summary>
        /// The key is re-added without cascadeDelete, which defaults to false.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.OD_BitJets", "Id", "dbo.CustomOptimizations");
            AddForeignKey("dbo.OD_BitJets", "Id", "dbo.CustomOptimizations");
        }
    }
}
