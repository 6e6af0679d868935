/*
 * Replaces the Settings__UseGeothermalTemperature flag on dbo.CustomOptimizations with three
 * non-nullable columns, each given a default so existing rows get a value.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_203 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CustomOptimizations", "_TemperatureProfile", c => c.Int(nullable: false, defaultValue: 1));
            AddColumn("dbo.CustomOptimizations", "_InitialInletTemperature", c => c.Double(nullable: false, defaultValue: 48.9));
            AddColumn("dbo.CustomOptimizations", "_InletTempDifference", c => c.Double(nullable: false, defaultValue: 0.0));
            // sim_206's Up repeats these four changes behind existence checks, so any change to a
            // name, type or default here needs the same change there.
            DropColumn("dbo.CustomOptimizations", "Settings__UseGeothermalTemperature");
        }
        
        public override void Down()
        {
            // The flag comes back as a non-nullable Boolean with no default, so its earlier values
            // are not restored.
            AddColumn("dbo.CustomOptimizations", "Settings__UseGeothermalTemperature", c => c.Boolean(nullable: false));
            DropColumn("dbo.CustomOptimizations", "_InletTempDifference");
            DropColumn("dbo.CustomOptimizations", "_InitialInletTemperature");
            DropColumn("dbo.CustomOptimizations", "_TemperatureProfile");
        }
    }
}
