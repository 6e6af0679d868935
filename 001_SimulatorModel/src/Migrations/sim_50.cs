/*
 * Changes only data: Up sets _Mode to 1 on every dbo.DO_Tripping row, and Down sets every row back
 * to 0.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_50 : DbMigration
    {
        public override void Up()
        {
            Sql("Update dbo.DO_Tripping set _Mode = 1");
        }
        
        public override void Down()
        {
            Sql("Update dbo.DO_Tripping set _Mode = 0");
        }
    }
}
