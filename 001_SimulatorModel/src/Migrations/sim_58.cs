/*
 * Creates MudPortions again with the columns, keys and indexes that sim_57 removed. After both
 * migrations the table exists but starts empty.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_58 : DbMigration
    {
        public override void Up()
        {
            // Id is both the primary key and a foreign key to FluidProperties, so each row needs a
            // matching FluidProperties row. OwnerId must match a SimulationProcesses row.
            CreateTable(
                "dbo.MudPortions",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        Yp = c.Double(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        FlowState = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.OwnerId)
                .Index(t => t.Id)
                .Index(t => t.OwnerId);
        }
        
        /// <summary>
        /// Reverses Up: the constraints and indexes come off before the table itself is dropped.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.MudPortions", "OwnerId", "dbo.SimulationProcesses");
            DropForeignKey("dbo.MudPortions", "Id", "dbo.FluidProperties");
            DropIndex("dbo.MudPortions", new[] { "OwnerId" });
            DropIndex("dbo.MudPortions", new[] { "Id" });
            DropTable("dbo.MudPortions");
        }
    }
}
