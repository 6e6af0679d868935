/*
 * Creates the DMTFluids table, each row tying a FluidProperties record to an owning
 * OD_DisplacementTest with an index and a time, and removes it on downgrade.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_166 : DbMigration {
        public override void Up() {
            // Deleting an OD_DisplacementTest removes its DMTFluids rows, but the FluidProperties
            // key does not cascade, so a fluid still referenced here cannot be deleted.
            CreateTable(
                "dbo.DMTFluids",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    _FluidId = c.Long(nullable: false),
                    _Index = c.Int(nullable: false),
                    _Time = c.Double(nullable: false),
                    OwnerId = c.Long(nullable: false),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t._FluidId)
                .ForeignKey("dbo.OD_DisplacementTest", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId)
                .Index(t => t._FluidId);
            
        }
        
        /// <summary>
        /// Keys and indexes are dropped before the table, the reverse of the order Up built them
        /// in.
        /// </summary>
        public override void Down() {
            DropForeignKey("dbo.DMTFluids", "OwnerId", "dbo.OD_DisplacementTest");
            DropForeignKey("dbo.DMTFluids", "_FluidId", "dbo.FluidProperties");
            DropIndex("dbo.DMTFluids", new[] { "_FluidId" });
            DropIndex("dbo.DMTFluids", new[] { "OwnerId" });
            DropTable("dbo.DMTFluids");
        }
    }
}
