/*
 * Creates the FluidsInHole table, whose rows each belong to one simulation process and may point
 * to one mud portion. Up builds the table with its keys and indexes. Down removes them in reverse
 * order, so no constraint outlives the table it refers to.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_173 : DbMigration
    {
        public override void Up()
        {
            // _MudPortionId is declared without nullable: false, so it allows null and the
            // mud-portion link is optional. cascadeDelete removes these rows when their simulation
            // process is deleted.
            CreateTable(
                "dbo.FluidsInHole",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _MudPortionId = c.Long(),
                        SimulationProcessId = c.Long(nullable: false),
                        Он_uncut_i2_bbl = c.Int(nullable: false),
                        He_bit = c.Double(nullable: false),
                        He_uncut_i_bbl = c.Double(nullable: false),
                        Hmcut_i_bbl = c.Double(nullable: false),
                        Hhcut_i_bbl = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.MudPortions", t => t._MudPortionId)
                .ForeignKey("dbo.SimulationProcesses", t => t.SimulationProcessId, cascadeDelete: true)
                .Index(t => t._MudPortionId)
                .Index(t => t.SimulationProcessId);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FluidsInHole", "SimulationProcessId", "dbo.SimulationProcesses");
            DropForeignKey("dbo.FluidsInHole", "_MudPortionId", "dbo.MudPortions");
            DropIndex("dbo.FluidsInHole", new[] { "SimulationProcessId" });
            DropIndex("dbo.FluidsInHole", new[] { "_MudPortionId" });
            DropTable("dbo.FluidsInHole");
        }
    }
}
