/*
 * An Entity Framework code-first migration that adds a displacement record to drilling operations
 * and three kinds of child data under it: pumping modes, replacement muds and spacers.
 * DO_Displacement shares its key with DrillingOperations, and each child table points at a
 * displacement row through OwnerId. Up creates the four tables with their keys, foreign keys and
 * indexes. Down undoes Up by dropping every foreign key first, then the indexes, then the tables.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_51 : DbMigration {
        public override void Up() {
            // Pumping modes belong to one displacement through OwnerId. The foreign key has no
            // cascade delete, so a displacement row cannot be deleted while pumping modes still
            // reference it.
            CreateTable(
                "dbo.PumpingModes",
                c => new {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Speed = c.Long(nullable: false),
                        Flow = c.Double(nullable: false),
                        MudDepth = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId)
                .Index(t => t.OwnerId);
            
            // BaseOilId, BrineId and PVTTestId use c.Long() with no nullable argument, so these
            // columns are nullable and a mud may omit them. FluidTypeId is required. Three
            // separate foreign keys point at Fluids, and none of them cascades.
            CreateTable(
                "dbo.ReplacementMuds",
                c => new {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Volume = c.Double(nullable: false),
                        BaseOilId = c.Long(),
                        BrineId = c.Long(),
                        Concentration = c.Double(nullable: false),
                        Co2 = c.Double(nullable: false),
                        PVTTestId = c.Long(),
                        CaCo3 = c.Double(nullable: false),
                        Barite = c.Double(nullable: false),
                        Density = c.Double(nullable: false),
                        FreezingPoint = c.Double(nullable: false),
                        Viscosity = c.Double(nullable: false),
                        Pv = c.Double(nullable: false),
                        Yp = c.Double(nullable: false),
                        ThBpds = c.Double(nullable: false),
                        ThBpd = c.Double(nullable: false),
                        Remark = c.String(),
                        FluidTypeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.BaseOilId)
                .ForeignKey("dbo.Fluids", t => t.BrineId)
                .ForeignKey("dbo.Fluids", t => t.FluidTypeId)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId)
                .ForeignKey("dbo.FluidPVTTests", t => t.PVTTestId)
                .Index(t => t.OwnerId)
                .Index(t => t.PVTTestId)
                .Index(t => t.BaseOilId)
                .Index(t => t.BrineId)
                .Index(t => t.FluidTypeId);
            
            // Spacers has the only cascading key in this migration. Deleting a Fluids row also
            // deletes the spacers that use it as their FluidTypeId. Replacement muds that
            // reference the same fluid would still block that delete.
            CreateTable(
                "dbo.Spacers",
                c => new {
                        Id = c.Long(nullable: false, identity: true),
                        OwnerId = c.Long(nullable: false),
                        Name = c.String(),
                        Judge = c.Long(nullable: false),
                        Volume = c.Double(nullable: false),
                        Density = c.Double(nullable: false),
                        FreezingPoint = c.Double(nullable: false),
                        Viscosity = c.Double(nullable: false),
                        Pv = c.Double(nullable: false),
                        Yp = c.Double(nullable: false),
                        ThBpds = c.Double(nullable: false),
                        ThBpd = c.Double(nullable: false),
                        Remark = c.String(),
                        FluidTypeId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Fluids", t => t.FluidTypeId, cascadeDelete: true)
                .ForeignKey("dbo.DO_Displacement", t => t.OwnerId)
                .Index(t => t.OwnerId)
                .Index(t => t.FluidTypeId);
            
            // Id is not an identity column, and it is also the foreign key to DrillingOperations.
            // A displacement therefore takes the key of an existing drilling operation, so each
            // operation has at most one displacement. The index on Id duplicates the primary key's
            // columns.
            CreateTable(
                "dbo.DO_Displacement",
                c => new {
                        Id = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DrillingOperations", t => t.Id)
                .Index(t => t.Id);
        }
        
        /// <summary>
        /// The foreign keys must go before the tables. Otherwise, dropping DO_Displacement would
        /// fail while the child tables still reference it.
        /// </summary>
        public override void Down() {
            // This removes the shared-key link first, so DO_Displacement no longer depends on
            // DrillingOperations.
            DropForeignKey("dbo.DO_Displacement", "Id", "dbo.DrillingOperations");
            DropForeignKey("dbo.Spacers", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.Spacers", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.ReplacementMuds", "PVTTestId", "dbo.FluidPVTTests");
            DropForeignKey("dbo.ReplacementMuds", "OwnerId", "dbo.DO_Displacement");
            DropForeignKey("dbo.ReplacementMuds", "FluidTypeId", "dbo.Fluids");
            DropForeignKey("dbo.ReplacementMuds", "BrineId", "dbo.Fluids");
            DropForeignKey("dbo.ReplacementMuds", "BaseOilId", "dbo.Fluids");
            DropForeignKey("dbo.PumpingModes", "OwnerId", "dbo.DO_Displacement");
            // Each index name is given by its table and column list, and these must match the
            // Index calls in Up.
            DropIndex("dbo.DO_Displacement", new[] {"Id"});
            DropIndex("dbo.Spacers", new[] {"FluidTypeId"});
            DropIndex("dbo.Spacers", new[] {"OwnerId"});
            DropIndex("dbo.ReplacementMuds", new[] {"FluidTypeId"});
            DropIndex("dbo.ReplacementMuds", new[] {"BrineId"});
            DropIndex("dbo.ReplacementMuds", new[] {"BaseOilId"});
            DropIndex("dbo.ReplacementMuds", new[] {"PVTTestId"});
            DropIndex("dbo.ReplacementMuds", new[] {"OwnerId"});
            DropIndex("dbo.PumpingModes", new[] {"OwnerId"});
            // By this point no constraint references any of the four tables, so they can be
            // dropped in any order.
            DropTable("dbo.DO_Displacement");
            DropTable("dbo.Spacers");
            DropTable("dbo.ReplacementMuds");
            DropTable("dbo.PumpingModes");
        }
    }
}
