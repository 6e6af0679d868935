/*
 * Creates OD_WashingTest, keyed by Id, which is also a foreign key to CustomOptimizations. Down
 * removes it.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_127 : DbMigration
    {
        public override void Up()
        {
            // The four double columns are non-nullable. Because the table is new, there are no
            // existing rows to fill.
            CreateTable(
                "dbo.OD_WashingTest",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _CurrentOD = c.Double(nullable: false),
                        _CurrentMSE = c.Double(nullable: false),
                        _TSDesired = c.Double(nullable: false),
                        _Tolerance = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id, cascadeDelete: true)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            // The foreign key goes first, then the index, then the table.
            DropForeignKey("dbo.OD_WashingTest", "Id", "dbo.CustomOptimizations");
            DropIndex("dbo.OD_WashingTest", new[] { "Id" });
            DropTable("dbo.OD_WashingTest");
        }
    }
}
