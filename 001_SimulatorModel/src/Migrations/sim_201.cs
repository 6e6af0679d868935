/*
 * Adds ten non-nullable double columns to dbo.DepthDatas: four with a leading underscore, and
 * three each under the InsidePipe__ and InsideAnnulas__ prefixes. Down removes the same ten.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_201 : DbMigration
    {
        /// <summary>
        /// Every column is added with nullable: false and no defaultValue, unlike the columns
        /// sim_203 adds.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DepthDatas", "_VolumeInside", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_VolumeInsideCum", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_VolumeAnn", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "_VolumeAnnCum", c => c.Double(nullable: false));
            // The InsidePipe__ and InsideAnnulas__ groups share the same three suffixes:
            // Compression, VolChange and VolChangeCum.
            AddColumn("dbo.DepthDatas", "InsidePipe__Compression", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "InsidePipe__VolChange", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "InsidePipe__VolChangeCum", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "InsideAnnulas__Compression", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "InsideAnnulas__VolChange", c => c.Double(nullable: false));
            AddColumn("dbo.DepthDatas", "InsideAnnulas__VolChangeCum", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Drops the columns in exact reverse of Up's order, so any column added to Up needs a
        /// matching DropColumn here for Down to restore the previous schema.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DepthDatas", "InsideAnnulas__VolChangeCum");
            DropColumn("dbo.DepthDatas", "InsideAnnulas__VolChange");
            DropColumn("dbo.DepthDatas", "InsideAnnulas__Compression");
            DropColumn("dbo.DepthDatas", "InsidePipe__VolChangeCum");
            DropColumn("dbo.DepthDatas", "InsidePipe__VolChange");
            DropColumn("dbo.DepthDatas", "InsidePipe__Compression");
            DropColumn("dbo.DepthDatas", "_VolumeAnnCum");
            DropColumn("dbo.DepthDatas", "_VolumeAnn");
            DropColumn("dbo.DepthDatas", "_VolumeInsideCum");
            DropColumn("dbo.DepthDatas", "_VolumeInside");
        }
    }
}
