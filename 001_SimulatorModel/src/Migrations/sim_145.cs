/*
 * Adds a KindOfCasings lookup table and an optional _KindId link to it from each casing string.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_145 : DbMigration
    {
        public override void Up()
        {
            // _Name is capped at 450 characters so that it fits SQL Server's index key size limit.
            // The unique index rejects duplicate names, including those on rows whose IsDeleted is
            // set.
            this.CreateTable(
                "dbo.KindOfCasings",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Name = c.String(maxLength: 450),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t._Name, unique: true, name: "IX_Domain_Name");
            
            // Nullable, so existing casing strings need no kind.
            this.AddColumn("dbo.DICasingStrings", "_KindId", c => c.Long());
            this.CreateIndex("dbo.DICasingStrings", "_KindId");
            this.AddForeignKey("dbo.DICasingStrings", "_KindId", "dbo.KindOfCasings", "Id");
        }
        
        public override void Down()
        {
            // Down removes the link and its index before the table it points to.
            this.DropForeignKey("dbo.DICasingStrings", "_KindId", "dbo.KindOfCasings");
            this.DropIndex("dbo.DICasingStrings", new[] { "_KindId" });
            this.DropIndex("dbo.KindOfCasings", "IX_Domain_Name");
            this.DropColumn("dbo.DICasingStrings", "_KindId");
            this.DropTable("dbo.KindOfCasings");
        }
    }
}
