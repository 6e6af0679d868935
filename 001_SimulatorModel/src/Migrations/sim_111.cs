/*
 * Adds one table that pairs an in and an out connection setting for a data section. Its Id is also
 * the foreign key to DTDataSections, and Down removes the constraints, indexes and table in
 * reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_111 : DbMigration
    {
        public override void Up()
        {
            // The in side and the out side each have a required integer and an optional
            // ConnectionTypes link. Because both links reference the same table, each needs its
            // own foreign key and index.
            CreateTable(
                "dbo.DTDS_CrossoverConnectionDTDS",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _InHotsideRSC = c.Int(nullable: false),
                        _InRSCTypeId = c.Long(),
                        _OutHotsideRSC = c.Int(nullable: false),
                        _OutRSCTypeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id)
                .ForeignKey("dbo.ConnectionTypes", t => t._InRSCTypeId)
                .ForeignKey("dbo.ConnectionTypes", t => t._OutRSCTypeId)
                .Index(t => t.Id)
                .Index(t => t._InRSCTypeId)
                .Index(t => t._OutRSCTypeId);
            
        }
        
        public override void Down()
        {
            // Constraints are dropped before their indexes and before the table, which runs the
            // creation steps of Up backwards.
            DropForeignKey("dbo.DTDS_CrossoverConnectionDTDS", "_OutRSCTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_CrossoverConnectionDTDS", "_InRSCTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_CrossoverConnectionDTDS", "Id", "dbo.DTDataSections");
            DropIndex("dbo.DTDS_CrossoverConnectionDTDS", new[] { "_OutRSCTypeId" });
            DropIndex("dbo.DTDS_CrossoverConnectionDTDS", new[] { "_InRSCTypeId" });
            DropIndex("dbo.DTDS_CrossoverConnectionDTDS", new[] { "Id" });
            // Removing the table discards the stored in and out settings, while the referenced
            // data sections and connection types are left untouched.
            DropTable("dbo.DTDS_CrossoverConnectionDTDS");
        }
    }
}
