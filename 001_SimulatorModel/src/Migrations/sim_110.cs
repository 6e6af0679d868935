/*
 * Creates two tables of connection settings. In each, the Id column is both the primary key and a
 * foreign key to DTDataSections, so each row extends exactly one data section row. Up builds both
 * tables with their keys and indexes, and Down removes them in reverse.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_110 : DbMigration
    {
        public override void Up()
        {
            // Here one hotside integer is required, while the ConnectionTypes link is nullable, so
            // a row can exist without a connection type. Both foreign key columns, Id and
            // _RSCTypeId, get their own index.
            CreateTable(
                "dbo.DTDS_TopConnection",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _HotsideRSC = c.Int(nullable: false),
                        _RSCTypeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id)
                .ForeignKey("dbo.ConnectionTypes", t => t._RSCTypeId)
                .Index(t => t.Id)
                .Index(t => t._RSCTypeId);
            
            // This table has the same shape as the one above, but with separate top and bottom
            // pairs. Both type columns point at ConnectionTypes through two independent foreign
            // keys, and either of them may be null.
            CreateTable(
                "dbo.DTDS_TopBottomConnection",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _HotsideTopRSC = c.Int(nullable: false),
                        _TopRSCTypeId = c.Long(),
                        _HotsideBottomRSC = c.Int(nullable: false),
                        _BottomRSCTypeId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DTDataSections", t => t.Id)
                .ForeignKey("dbo.ConnectionTypes", t => t._TopRSCTypeId)
                .ForeignKey("dbo.ConnectionTypes", t => t._BottomRSCTypeId)
                .Index(t => t.Id)
                .Index(t => t._TopRSCTypeId)
                .Index(t => t._BottomRSCTypeId);
            
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse order: all five foreign keys go first, then the five
            // indexes, and only then the two tables. This way each constraint and index is removed
            // explicitly before its table.
            DropForeignKey("dbo.DTDS_TopBottomConnection", "_BottomRSCTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_TopBottomConnection", "_TopRSCTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_TopBottomConnection", "Id", "dbo.DTDataSections");
            DropForeignKey("dbo.DTDS_TopConnection", "_RSCTypeId", "dbo.ConnectionTypes");
            DropForeignKey("dbo.DTDS_TopConnection", "Id", "dbo.DTDataSections");
            DropIndex("dbo.DTDS_TopBottomConnection", new[] { "_BottomRSCTypeId" });
            DropIndex("dbo.DTDS_TopBottomConnection", new[] { "_TopRSCTypeId" });
            DropIndex("dbo.DTDS_TopBottomConnection", new[] { "Id" });
            DropIndex("dbo.DTDS_TopConnection", new[] { "_RSCTypeId" });
            DropIndex("dbo.DTDS_TopConnection", new[] { "Id" });
            // Dropping the tables deletes any rows stored in them, while the DTDataSections and
            // ConnectionTypes rows they pointed to remain.
            DropTable("dbo.DTDS_TopBottomConnection");
            DropTable("dbo.DTDS_TopConnection");
        }
    }
}
