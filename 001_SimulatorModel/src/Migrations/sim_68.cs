/*
 * Schema migration that adds an OD_ECD table sharing its key with CustomOptimizations, plus two
 * child tables with identical columns whose rows each belong to one OD_ECD row through OwnerId. Up
 * builds the tables and their keys. Down removes foreign keys and indexes before the tables they
 * touch.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class sim_68 : DbMigration
    {
        public override void Up()
        {
            // Each row is owned by an OD_ECD row. cascadeDelete removes these rows when their
            // owner is deleted, and the OwnerId index serves lookups by owner. Depth and A_angle
            // are the only nullable measurement columns.
            CreateTable(
                "dbo.FlowRateVsROPs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        DrillPipeOD = c.Double(nullable: false),
                        FlowRate = c.Double(nullable: false),
                        Depth = c.Double(),
                        A_angle = c.Double(),
                        B_angle = c.Double(nullable: false),
                        Parameter = c.Double(nullable: false),
                        ROP = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_ECD", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // Same columns and ownership rules as FlowRateVsROPs but a separate table, so a column
            // change to one is not applied to the other.
            CreateTable(
                "dbo.ActiveFlowRateVsROPs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        DrillPipeOD = c.Double(nullable: false),
                        FlowRate = c.Double(nullable: false),
                        Depth = c.Double(),
                        A_angle = c.Double(),
                        B_angle = c.Double(nullable: false),
                        Parameter = c.Double(nullable: false),
                        ROP = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OD_ECD", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId);
            
            // Id is not an identity column: it must equal an existing CustomOptimizations Id,
            // making each row a one-to-one extension of that row, without cascade delete.
            CreateTable(
                "dbo.OD_ECD",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        _MaxECD = c.Double(nullable: false),
                        _TargetECD = c.Double(nullable: false),
                        RigWeight = c.Double(nullable: false),
                        _MaxFlowRate = c.Double(nullable: false),
                        _MaxROP = c.Double(nullable: false),
                        _MaxRPM = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CustomOptimizations", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            // A table cannot be dropped while a constraint still references it, so the three
            // foreign keys go first; after that OD_ECD can be dropped before its former children.
            DropForeignKey("dbo.OD_ECD", "Id", "dbo.CustomOptimizations");
            DropForeignKey("dbo.ActiveFlowRateVsROPs", "OwnerId", "dbo.OD_ECD");
            DropForeignKey("dbo.FlowRateVsROPs", "OwnerId", "dbo.OD_ECD");
            DropIndex("dbo.OD_ECD", new[] { "Id" });
            DropIndex("dbo.ActiveFlowRateVsROPs", new[] { "OwnerId" });
            DropIndex("dbo.FlowRateVsROPs", new[] { "OwnerId" });
            DropTable("dbo.OD_ECD");
            DropTable("dbo.ActiveFlowRateVsROPs");
            DropTable("dbo.FlowRateVsROPs");
        }
    }
}
