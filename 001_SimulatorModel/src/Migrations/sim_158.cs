/*
 * Replaces the three VolumeToBePumped From, To and Step columns of OD_Displacement with a single
 * _VolumeIncrement double column.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_158 : DbMigration
    {
        /// <summary>
        /// The new column is added before the old ones are dropped, but nothing copies the old
        /// values into it, so existing rows lose them.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.OD_Displacement", "_VolumeIncrement", c => c.Double(nullable: false));
            DropColumn("dbo.OD_Displacement", "VolumeToBePumped__From");
            DropColumn("dbo.OD_Displacement", "VolumeToBePumped__To");
            DropColumn("dbo.OD_Displacement", "VolumeToBePumped__Step");
        }
        
        /// <summary>
        /// Re-adds the three range columns without their former data, then drops _VolumeIncrement.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.OD_Displacement", "VolumeToBePumped__Step", c => c.Double(nullable: false));
            AddColumn("dbo.OD_Displacement", "VolumeToBePumped__To", c => c.Double(nullable: false));
            AddColumn("dbo.OD_Displacement", "VolumeToBePumped__From", c => c.Double(nullable: false));
            DropColumn("dbo.OD_Displacement", "_VolumeIncrement");
        }
    }
}
