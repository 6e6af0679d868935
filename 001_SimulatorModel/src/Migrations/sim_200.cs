/*
 * Changes SimulationErrors._Time from time(7) to bigint by dropping the column and adding it
 * again.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_200 : DbMigration
    {
        public override void Up()
        {
            // Dropping the column discards its stored values in both directions, and Up fills
            // existing rows with 0.
            DropColumn("dbo.SimulationErrors", "_Time");
            AddColumn("dbo.SimulationErrors", "_Time", c => c.Long(nullable: false, defaultValue: 0));
        }

        public override void Down()
        {
            DropColumn("dbo.SimulationErrors", "_Time");
            AddColumn("dbo.SimulationErrors", "_Time", c => c.Time(nullable: false, precision: 7));
        }
    }
}
