/*
 * Creates the SimulationErrors table for error records that have a time, a type and a code and are
 * linked to simulation processes, and Down removes it.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_44 : DbMigration
    {
        public override void Up()
        {
            // OwnerId is nullable, so an error need not belong to a process, and its foreign key
            // has no cascade, so a process that still has errors can't be deleted.
            CreateTable(
                "dbo.SimulationErrors",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(),
                        Time = c.Time(nullable: false, precision: 7),
                        Description = c.String(),
                        Type = c.Int(nullable: false),
                        Code = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SimulationProcesses", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
        }
        
        public override void Down()
        {
            // The key and the index are removed before the table, the reverse of the order in
            // which CreateTable added them.
            DropForeignKey("dbo.SimulationErrors", "OwnerId", "dbo.SimulationProcesses");
            DropIndex("dbo.SimulationErrors", new[] { "OwnerId" });
            DropTable("dbo.SimulationErrors");
        }
    }
}
