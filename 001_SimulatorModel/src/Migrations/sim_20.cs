/*
 * Adds a required CementBehindId link from DICasingStrings to Fluids, with an index and a foreign
 * key; Down undoes these steps in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_20 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DICasingStrings", "CementBehindId", c => c.Long(nullable: true, identity: false, defaultValue: null));
            // Existing rows get 1 so the NOT NULL change below succeeds; the foreign key then
            // needs a Fluids row with Id 1 whenever casing strings exist.
            Sql("Update dbo.DICasingStrings set CementBehindId = 1");
            AlterColumn("dbo.DICasingStrings", "CementBehindId", c => c.Long(nullable: false, identity: false, defaultValue: null));

            CreateIndex("dbo.DICasingStrings", "CementBehindId");
            AddForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids");
            DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            DropColumn("dbo.DICasingStrings", "CementBehindId");
        }
    }
}
