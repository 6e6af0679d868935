/*
 * Creates DTDS_SamplePipeConnection, whose Id is both its primary key and a foreign key to
 * DTDataSections, so each row shares its key with a DTDataSections row. Down reverses this.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_125 : DbMigration
    {
        public override void Up()
        {
            // Id has no identity option, so its value must come from the matching DTDataSections
            // row; cascadeDelete removes this row along with that one, and _ConnectionTypeId is
            // optional.
            CreateTable(
                "dbo.DTDS_SamplePipeConnection",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _ConnectionTypeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id, cascadeDelete: true)
                .ForeignKey("dbo.ConnectionTypes", t => t._ConnectionTypeId)
                .Index(t => t.Id)
                .Index(t => t._ConnectionTypeId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped before their indexes and the table.
            DropForeignKey("dbo.DTDS_SamplePipeConnection", "_ConnectionTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_SamplePipeConnection", "Id", "dbo.DTDataSections");
            DropIndex("dbo.DTDS_SamplePipeConnection", new[] { "_ConnectionTypeId" });
            DropIndex("dbo.DTDS_SamplePipeConnection", new[] { "Id" });
            DropTable("dbo.DTDS_SamplePipeConnection");
        }
    }
}
