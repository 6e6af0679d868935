/*
 * Creates the ConnectionTypes table, with an identity key and a name capped at 450 characters
 * under a unique index named IX_Project_Name. Down drops that index before dropping the table that
 * holds it.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_107 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.ConnectionTypes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_Project_Name");
            
        }
        
        public override void Down()
        {
            DropIndex("dbo.ConnectionTypes", "IX_Project_Name");
            DropTable("dbo.ConnectionTypes");
        }
    }
}
