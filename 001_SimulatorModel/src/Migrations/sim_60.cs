/*
 * Removes the double columns _TopTVD and _ShoeTVD from dbo.DICasingStrings, and Down adds them
 * back as non-nullable doubles.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_60 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.DICasingStrings", "_TopTVD");
            DropColumn("dbo.DICasingStrings", "_ShoeTVD");
        }
        
        /// <summary>
        /// Only the column shape comes back; the values dropped in Up are not restored.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.DICasingStrings", "_ShoeTVD", c => c.Double(nullable: false));
            AddColumn("dbo.DICasingStrings", "_TopTVD", c => c.Double(nullable: false));
        }
    }
}
