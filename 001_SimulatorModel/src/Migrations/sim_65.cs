/*
 * Switches the three foreign keys that run from OwnerId columns to dbo.OD_BitJets over to cascade
 * delete, each by dropping and re-adding it. With sim_64 in place, deleting a CustomOptimizations
 * row removes its OD_BitJets row and then these child rows in DataAtFlowRates, BOBitJets and
 * ActiveDataAtFlowRates.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_65 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.DataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.DataAtFlowRates", "OwnerId", "dbo.OD_BitJets", cascadeDelete: true);
            DropForeignKey("dbo.BOBitJets", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.BOBitJets", "OwnerId", "dbo.OD_BitJets", cascadeDelete: true);
            DropForeignKey("dbo.ActiveDataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.ActiveDataAtFlowRates", "OwnerId", "dbo.OD_BitJets", cascadeDelete: true);
        }
        
        /// <summary>
        /// Each key is re-added without cascade, so deleting an OD_BitJets row that still has child
        /// rows is blocked by the database again instead of removing them.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.DataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.DataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            DropForeignKey("dbo.BOBitJets", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.BOBitJets", "OwnerId", "dbo.OD_BitJets");
            DropForeignKey("dbo.ActiveDataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
            AddForeignKey("dbo.ActiveDataAtFlowRates", "OwnerId", "dbo.OD_BitJets");
        }
    }
}
