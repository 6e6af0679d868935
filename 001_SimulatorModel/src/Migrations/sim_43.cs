/*
 * Adds five required double columns to Pipes: three with the _TJ prefix, plus thermal conductivity
 * and specific heat capacity. Down removes them in reverse order.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_43 : DbMigration
    {
        public override void Up()
        {
            // Each column is non-nullable, so rows already in Pipes get zero in all five.
            AddColumn("dbo.Pipes", "_TJOD", c => c.Double(nullable: false));
            AddColumn("dbo.Pipes", "_TJID", c => c.Double(nullable: false));
            AddColumn("dbo.Pipes", "_TJLength", c => c.Double(nullable: false));
            AddColumn("dbo.Pipes", "_ThermalConductivity", c => c.Double(nullable: false));
            AddColumn("dbo.Pipes", "_SpecificHeatCapacity", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Pipes", "_SpecificHeatCapacity");
            DropColumn("dbo.Pipes", "_ThermalConductivity");
            DropColumn("dbo.Pipes", "_TJLength");
            DropColumn("dbo.Pipes", "_TJID");
            // Dropping these discards their data, and running Up again brings them back as zero.
            DropColumn("dbo.Pipes", "_TJOD");
        }
    }
}
