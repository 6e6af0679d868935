/*
 * Entity Framework migration that drops six double columns holding SurfaceData Rpm readings from
 * dbo.FluidPVTTests, and recreates them on rollback.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_90 : DbMigration
    {
        public override void Up()
        {
            // Dropping a column discards its stored values, so running Up then Down does not bring
            // the readings back.
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm600");
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm300");
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm200");
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm100");
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm6");
            DropColumn("dbo.FluidPVTTests", "SurfaceData__Rpm3");
        }
        
        public override void Down()
        {
            // Down re-adds the columns as non-nullable doubles, in reverse order of the drops,
            // restoring the schema but not the data.
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm3", c => c.Double(nullable: false));
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm6", c => c.Double(nullable: false));
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm100", c => c.Double(nullable: false));
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm200", c => c.Double(nullable: false));
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm300", c => c.Double(nullable: false));
            AddColumn("dbo.FluidPVTTests", "SurfaceData__Rpm600", c => c.Double(nullable: false));
        }
    }
}
