/*
 * Recreates the foreign keys from DO_Circulation, DO_Drilling, DO_Tripping and DO_Displacement to
 * DrillingOperations with cascade delete, so deleting an operation removes its matching row in
 * each table.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_79 : DbMigration
    {
        public override void Up()
        {
            // Each table references the operation through its own Id; the old key must be dropped
            // before the cascading one is added.
            DropForeignKey("dbo.DO_Circulation", "Id", "dbo.DrillingOperations");
            AddForeignKey("dbo.DO_Circulation", "Id", "dbo.DrillingOperations", cascadeDelete: true);

            DropForeignKey("dbo.DO_Drilling", "Id", "dbo.DrillingOperations");
            AddForeignKey("dbo.DO_Drilling", "Id", "dbo.DrillingOperations", cascadeDelete: true);

            DropForeignKey("dbo.DO_Tripping", "Id", "dbo.DrillingOperations");
            AddForeignKey("dbo.DO_Tripping", "Id", "dbo.DrillingOperations", cascadeDelete: true);

            DropForeignKey("dbo.DO_Displacement", "Id", "dbo.DrillingOperations");
            AddForeignKey("dbo.DO_Displacement", "Id", "dbo.DrillingOperations", cascadeDelete: true);
        }
        
        public override void Down()
        {
        }
    }
}
