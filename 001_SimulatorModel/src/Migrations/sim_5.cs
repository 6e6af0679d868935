/*
 * Entity Framework migration that adds a RigTypes table and links each Rig to one through
 * RigTypeId. It also adds two depth columns to Rigs. Down removes the foreign key, index and
 * columns before dropping RigTypes.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_5 : DbMigration
    {
        public override void Up()
        {
            // Unlike PipeTypes, _Name here is unbounded and not uniquely indexed, so two rig types
            // may share a name.
            CreateTable(
                "dbo.RigTypes",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        IsDefault = c.Int(nullable: false),
                        _Name = c.String(),
                        Supports = c.Int(nullable: false),
                        MaxSupportConnectors = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.Rigs", "_RKBDepth", c => c.Double(nullable: false));
            AddColumn("dbo.Rigs", "_SeaDepth", c => c.Double(nullable: false));
            AddColumn("dbo.Rigs", "RigTypeId", c => c.Long(nullable: false));
            // The key column is indexed before the foreign key is added; Down drops them in the
            // reverse order.
            CreateIndex("dbo.Rigs", "RigTypeId");
            AddForeignKey("dbo.Rigs", "RigTypeId", "dbo.RigTypes", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Rigs", "RigTypeId", "dbo.RigTypes");
            DropIndex("dbo.Rigs", new[] { "RigTypeId" });
            DropColumn("dbo.Rigs", "RigTypeId");
            DropColumn("dbo.Rigs", "_SeaDepth");
            DropColumn("dbo.Rigs", "_RKBDepth");
            DropTable("dbo.RigTypes");
        }
    }
}
