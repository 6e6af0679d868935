/*
 * Adds three non-nullable double columns with the DrillingSolids__ prefix to
 * dbo.DrillingProcesses, and Down drops them in reverse order so each step undoes its Up
 * counterpart.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_61 : DbMigration
    {
        /// <summary>
        /// Because the columns are non-nullable, every row already in the table must get a value
        /// for each new column when it is added.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DrillingProcesses", "DrillingSolids__SpGravity", c => c.Double(nullable: false));
            AddColumn("dbo.DrillingProcesses", "DrillingSolids__Size", c => c.Double(nullable: false));
            AddColumn("dbo.DrillingProcesses", "DrillingSolids__Sphericity", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DrillingProcesses", "DrillingSolids__Sphericity");
            DropColumn("dbo.DrillingProcesses", "DrillingSolids__Size");
            DropColumn("dbo.DrillingProcesses", "DrillingSolids__SpGravity");
        }
    }
}
