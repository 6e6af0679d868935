/*
 * Removes the optional CementBehindId link from casing strings to Fluids.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_142 : DbMigration
    {
        public override void Up()
        {
            // The foreign key and then the index go before the column, since SQL Server will not
            // drop a column that they still use.
            this.DropForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids");
            this.DropIndex("dbo.DICasingStrings", new[] { "CementBehindId" });
            this.DropColumn("dbo.DICasingStrings", "CementBehindId");
        }
        
        public override void Down()
        {
            // Re-added as a nullable long, so rollback restores the link, but every row comes back
            // with no cement value.
            this.AddColumn("dbo.DICasingStrings", "CementBehindId", c => c.Long());
            this.CreateIndex("dbo.DICasingStrings", "CementBehindId");
            this.AddForeignKey("dbo.DICasingStrings", "CementBehindId", "dbo.Fluids", "Id");
        }
    }
}
