/*
 * Removes the dbo.DTDS_ThermodynamicProperties table on upgrade. Downgrade rebuilds the same empty
 * table, linked to dbo.DTDataSections, and none of the dropped rows come back.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_118 : DbMigration
    {
        public override void Up()
        {
            // The key, the index and then the table are removed in the reverse of the order in
            // which Down creates them.
            DropForeignKey("dbo.DTDS_ThermodynamicProperties", "Id", "dbo.DTDataSections");
            DropIndex("dbo.DTDS_ThermodynamicProperties", new[] { "Id" });
            DropTable("dbo.DTDS_ThermodynamicProperties");
        }
        
        public override void Down()
        {
            // Id is not an identity column: it takes the Id of a dbo.DTDataSections row, so each
            // section has at most one row here.
            CreateTable(
                "dbo.DTDS_ThermodynamicProperties",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _Conductivity = c.Double(nullable: false),
                        _SpecificHeat = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateIndex("dbo.DTDS_ThermodynamicProperties", "Id");
            // Added last, once the table and its Id index exist.
            AddForeignKey("dbo.DTDS_ThermodynamicProperties", "Id", "dbo.DTDataSections", "Id");
        }
    }
}
