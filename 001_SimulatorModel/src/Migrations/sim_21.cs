/*
 * Adds a non-nullable double _InitialBitPosition column to DrillingProcesses; Up and Down touch
 * only this one column and undo each other.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_21 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DrillingProcesses", "_InitialBitPosition", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DrillingProcesses", "_InitialBitPosition");
        }
    }
}
