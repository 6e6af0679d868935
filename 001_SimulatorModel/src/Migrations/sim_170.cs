/*
 * Creates the LockedObjects table, where each row holds an Owner string, an object id, a type id
 * and a date-time. Down drops the table.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_170 : DbMigration {
        public override void Up() {
            // Only a primary key is defined, with no foreign keys or indexes on ObjectId or
            // _TypeId.
            CreateTable(
                "dbo.LockedObjects",
                c => new {
                    Id = c.Long(nullable: false, identity: true),
                    Owner = c.String(),
                    ObjectId = c.Long(nullable: false),
                    _TypeId = c.Long(nullable: false),
                    _DT = c.DateTime(nullable: false),
                })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down() {
            DropTable("dbo.LockedObjects");
        }
    }
}
