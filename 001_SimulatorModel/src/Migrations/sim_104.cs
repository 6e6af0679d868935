/*
 * Extends the schema with company and oil field lookup tables and links each project to an
 * operator company, a contractor company and an oil field, plus a free-text well pad. Up builds
 * the new tables first so that the foreign keys added at its end have targets. Down undoes every
 * step in reverse dependency order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_104 : DbMigration
    {
        public override void Up()
        {
            // Names are capped at 450 characters so the column can carry the unique index;
            // unlimited strings cannot be indexed.
            CreateTable(
                "dbo.Companies",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        _Description = c.String(),
                        _Photo = c.Binary(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_Company_Name");
            
            CreateTable(
                "dbo.OilFields",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        _Description = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_OilField_Name");
            
            // All three new keys are non-nullable, so every project must reference an operator, a
            // contractor and an oil field.
            AddColumn("dbo.Projects", "_OperatorId", c => c.Long(nullable: false));
            AddColumn("dbo.Projects", "_ContractorId", c => c.Long(nullable: false));
            AddColumn("dbo.Projects", "_OilFieldId", c => c.Long(nullable: false));
            AddColumn("dbo.Projects", "_WellPad", c => c.String());
            CreateIndex("dbo.Projects", "_OperatorId");
            CreateIndex("dbo.Projects", "_ContractorId");
            CreateIndex("dbo.Projects", "_OilFieldId");
            // Both contractor and operator reference Companies, so one company may fill either
            // role on different projects.
            AddForeignKey("dbo.Projects", "_ContractorId", "dbo.Companies", "Id");
            AddForeignKey("dbo.Projects", "_OilFieldId", "dbo.OilFields", "Id");
            AddForeignKey("dbo.Projects", "_OperatorId", "dbo.Companies", "Id");
        }
        
        public override void Down()
        {
            // Foreign keys go first because they depend on the indexed columns and on the
            // Companies and OilFields tables dropped later.
            DropForeignKey("dbo.Projects", "_OperatorId", "dbo.Companies");
            DropForeignKey("dbo.Projects", "_OilFieldId", "dbo.OilFields");
            DropForeignKey("dbo.Projects", "_ContractorId", "dbo.Companies");
            DropIndex("dbo.OilFields", "IX_OilField_Name");
            DropIndex("dbo.Companies", "IX_Company_Name");
            DropIndex("dbo.Projects", new[] { "_OilFieldId" });
            DropIndex("dbo.Projects", new[] { "_ContractorId" });
            DropIndex("dbo.Projects", new[] { "_OperatorId" });
            DropColumn("dbo.Projects", "_WellPad");
            DropColumn("dbo.Projects", "_OilFieldId");
            DropColumn("dbo.Projects", "_ContractorId");
            DropColumn("dbo.Projects", "_OperatorId");
            DropTable("dbo.OilFields");
            DropTable("dbo.Companies");
        }
    }
}
