/*
 * Rebuilds the Id column of DICasingStrings as a plain non-nullable long, keeping each row's
 * value, its key, its index and its link to Columns; Down only turns Id back into an identity
 * column.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_146 : DbMigration
    {
        public override void Up()
        {
            // The key, index and foreign key all depend on Id, so they must go before SQL Server
            // will drop the column.
            DropPrimaryKey("dbo.DICasingStrings");
            DropIndex("dbo.DICasingStrings", new[] { "Id" });
            DropForeignKey("dbo.DICasingStrings", "Id", "dbo.Columns");
            AddColumn("dbo.DICasingStrings", "IdTemp", c => c.Long(nullable: false));
            // IdTemp holds every value while Id is dropped and added again, so a row with Id 7
            // ends with Id 7.
            Sql("Update DICasingStrings set IdTemp = Id");
            DropColumn("dbo.DICasingStrings", "Id");
            AddColumn("dbo.DICasingStrings", "Id", c => c.Long(nullable: false));
            Sql("Update DICasingStrings set Id = IdTemp");
            DropColumn("dbo.DICasingStrings", "IdTemp");

            AddPrimaryKey("dbo.DICasingStrings", "Id");
            CreateIndex("dbo.DICasingStrings", "Id");
            AddForeignKey("dbo.DICasingStrings", "Id", "dbo.Columns", "Id");
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DICasingStrings", "Id", c => c.Long(nullable: false, identity: true));
        }
    }
}
