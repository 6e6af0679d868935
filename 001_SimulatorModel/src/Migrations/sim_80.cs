/*
 * Adds a nullable double InternalCirculationVolume to DO_Displacement, leaving existing rows null;
 * Down drops the column and its values.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_80 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DO_Displacement", "InternalCirculationVolume", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DO_Displacement", "InternalCirculationVolume");
        }
    }
}
