/*
 * Entity Framework migration that adds a Pipes table linked to a new PipeTypes lookup table. It
 * also adds a system id column to Domains and a comment column to Projects. Down undoes each step,
 * removing constraints and indexes before columns and tables.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_4 : DbMigration
    {
        public override void Up()
        {
            // PipeTypeId is non-nullable, so every pipe must reference an existing PipeTypes row;
            // it is indexed for the foreign key.
            CreateTable(
                "dbo.Pipes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Setka = c.Double(nullable: false),
                        Xr = c.Double(nullable: false),
                        Diameter = c.Double(nullable: false),
                        PipeTypeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.PipeTypes", t => t.PipeTypeId)
                .Index(t => t.PipeTypeId);
            
            // The 450-character limit on _Name lets it serve as a unique index key; the index is
            // named IX_Project_Name, and Down drops it by that name.
            CreateTable(
                "dbo.PipeTypes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        IsDefault = c.Int(nullable: false),
                        _Name = c.String(maxLength: 450),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_Project_Name");
            
            AddColumn("dbo.Domains", "_SystemId", c => c.Long(nullable: false));
            AddColumn("dbo.Projects", "_Comment", c => c.String());
        }
        
        public override void Down()
        {
            // The foreign key is removed first because PipeTypes cannot be dropped while Pipes
            // still references it.
            DropForeignKey("dbo.Pipes", "PipeTypeId", "dbo.PipeTypes");
            DropIndex("dbo.PipeTypes", "IX_Project_Name");
            DropIndex("dbo.Pipes", new[] { "PipeTypeId" });
            DropColumn("dbo.Projects", "_Comment");
            DropColumn("dbo.Domains", "_SystemId");
            // Dropping both tables discards any pipes and pipe types stored in them.
            DropTable("dbo.PipeTypes");
            DropTable("dbo.Pipes");
        }
    }
}
