/*
 * Gives every CustomOptimizations row a unique _Name.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_171 : DbMigration {
        public override void Up() {
            AddColumn("dbo.CustomOptimizations", "_Name", c => c.String(maxLength: 450));
            // Existing rows get distinct names such as AG_42, built from their Id, so the unique
            // index can be built. At 450 characters the column is short enough to be indexed.
            Sql("update dbo.CustomOptimizations set _Name = 'AG_' + CAST(Id as varchar(450))");
            CreateIndex("dbo.CustomOptimizations", "_Name", unique: true, name: "IX_Project_Name");
        }
        
        public override void Down() {
            DropIndex("dbo.CustomOptimizations", "IX_Project_Name");
            DropColumn("dbo.CustomOptimizations", "_Name");
        }
    }
}
