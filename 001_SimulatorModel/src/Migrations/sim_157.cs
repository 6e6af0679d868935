/*
 * Creates the DOFluids table, which links OD_Displacement rows to FluidProperties rows with an
 * order number and a fraction, and removes it on rollback.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_157 : DbMigration
    {
        public override void Up()
        {
            // Only the FluidProperties key cascades: deleting a fluid also deletes its DOFluids
            // rows, while the database refuses to delete an OD_Displacement row that still has
            // DOFluids rows. Both key columns get indexes.
            CreateTable(
                "dbo.DOFluids",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        _FluidId = c.Long(nullable: false),
                        _Order = c.Int(nullable: false),
                        _Fraction = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t._FluidId, cascadeDelete: true)
                .ForeignKey("dbo.OD_Displacement", t => t.OwnerId)
                .Index(t => t.OwnerId)
                .Index(t => t._FluidId);
        }
        
        /// <summary>
        /// Drops the foreign keys and indexes before the table, undoing Up in reverse order.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.DOFluids", "OwnerId", "dbo.OD_Displacement");
            DropForeignKey("dbo.DOFluids", "_FluidId", "dbo.FluidProperties");
            DropIndex("dbo.DOFluids", new[] { "_FluidId" });
            DropIndex("dbo.DOFluids", new[] { "OwnerId" });
            DropTable("dbo.DOFluids");
        }
    }
}
