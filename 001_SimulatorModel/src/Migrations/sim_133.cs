/*
 * Re-homes custom optimizations onto projects and gives each its own fluids-in-hole list. Up
 * creates FluidInHoles, adds owner, interval, drill string, bottom-hole depth, description and
 * creation date columns to CustomOptimizations with their indexes and keys, and then runs UpdateCO
 * to fill those columns for the rows that exist. UpdateCO finds each optimization's project
 * through its drilling operation and looks for intervals flagged with _GeneratedByUpdate. Down
 * drops the keys, indexes, columns and finally the FluidInHoles table.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_133 : DbMigration
    {
        public override void Up()
        {
            // Each fluid-in-hole row is removed with either its fluid or its owning optimization,
            // and _Position orders the rows within one optimization.
            CreateTable(
                "dbo.FluidInHoles",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        _Volume = c.Double(nullable: false),
                        OwnerId = c.Long(nullable: false),
                        _Position = c.Int(nullable: false),
                        _FluidId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FluidProperties", t => t._FluidId, cascadeDelete: true)
                .ForeignKey("dbo.CustomOptimizations", t => t.OwnerId, cascadeDelete: true)
                .Index(t => t.OwnerId)
                .Index(t => t._FluidId);
            
            // The three link columns are nullable so they can be added to existing rows before
            // UpdateCO fills them.
            AddColumn("dbo.CustomOptimizations", "OwnerId", c => c.Long());
            AddColumn("dbo.CustomOptimizations", "_IntervalId", c => c.Long());
            AddColumn("dbo.CustomOptimizations", "_DrillStringId", c => c.Long());
            // Non-nullable like _CreationDate; UpdateCO overwrites both for every optimization
            // whose project it can resolve.
            AddColumn("dbo.CustomOptimizations", "_BottomHoleMD", c => c.Double(nullable: false));
            AddColumn("dbo.CustomOptimizations", "_Description", c => c.String());
            AddColumn("dbo.CustomOptimizations", "_CreationDate", c => c.DateTime(nullable: false));
            CreateIndex("dbo.CustomOptimizations", "_IntervalId");
            CreateIndex("dbo.CustomOptimizations", "_DrillStringId");
            AddForeignKey("dbo.CustomOptimizations", "_DrillStringId", "dbo.Project_DrillString", "Id");
            AddForeignKey("dbo.CustomOptimizations", "_IntervalId", "dbo.DrillingIntervals", "Id");
            // Only the project key cascades, so deleting a project removes its optimizations and,
            // through FluidInHoles' own cascade, their fluids in hole.
            AddForeignKey("dbo.CustomOptimizations", "OwnerId", "dbo.Projects", "Id", cascadeDelete: true);

            // Runs after the keys exist, so every id it writes must reference a real row. The
            // bottom depth comes from OD_DrillingTest._HoleDepth, else
            // OD_BitJets.HoleDepth__Value, else OD_WashingTest._HoleDepth, each matched by the
            // optimization's Id. Failing all three, it is the deepest interval bottom (0.0 when
            // none) plus the drilling progress of operations positioned before this one in the
            // same process; for example a deepest bottom of 1500 and earlier drilling steps of 100
            // and 50 give 1650.
            Sql(UpdateCO);
        }
        
        public override void Down()
        {
            // Keys go before the indexes and columns they rely on, and FluidInHoles' key to
            // CustomOptimizations goes before the columns of either table.
            DropForeignKey("dbo.CustomOptimizations", "OwnerId", "dbo.Projects");
            DropForeignKey("dbo.CustomOptimizations", "_IntervalId", "dbo.DrillingIntervals");
            DropForeignKey("dbo.FluidInHoles", "OwnerId", "dbo.CustomOptimizations");
            DropForeignKey("dbo.FluidInHoles", "_FluidId", "dbo.FluidProperties");
            DropForeignKey("dbo.CustomOptimizations", "_DrillStringId", "dbo.Project_DrillString");
            DropIndex("dbo.FluidInHoles", new[] { "_FluidId" });
            DropIndex("dbo.FluidInHoles", new[] { "OwnerId" });
            DropIndex("dbo.CustomOptimizations", new[] { "_DrillStringId" });
            DropIndex("dbo.CustomOptimizations", new[] { "_IntervalId" });
            DropIndex("dbo.CustomOptimizations", new[] { "OwnerId" });
            DropColumn("dbo.CustomOptimizations", "_CreationDate");
            DropColumn("dbo.CustomOptimizations", "_Description");
            DropColumn("dbo.CustomOptimizations", "_BottomHoleMD");
            DropColumn("dbo.CustomOptimizations", "_DrillStringId");
            DropColumn("dbo.CustomOptimizations", "_IntervalId");
            DropColumn("dbo.CustomOptimizations", "OwnerId");
            // Dropped last, after its keys and indexes are gone.
            DropTable("dbo.FluidInHoles");
        }

        /// <summary>
        /// A cursor reads each optimization's Id and OperationId and resolves the project and
        /// drilling process through the operation, fetching the next row and continuing when no
        /// project is found. It takes the project's drill string, the interval flagged
        /// _GeneratedByUpdate or else the one with the deepest _BottomMd, and the project's
        /// _CreationDate, then writes these with the bottom depth into the optimization. If the
        /// optimization has no fluid in hole yet and the project has a ProjectInitialMuds row, it
        /// inserts one at position 1 with volume 0 that refers to that row's Id.
        /// </summary>
        private const string UpdateCO = "DECLARE @OptId bigint, @OperationId bigint, @ProjectId bigint, @DSId bigint, @IntervalId bigint, @DProcessId bigint, @FluidId bigint;\n            declare @OpIndex int;\n            declare @InvInterval nvarchar(max);\n            declare @BitSize float;\n            declare @IntervalLength float;\n            declare @Bottom float;\n            declare @Date datetime;\n            declare @Progress float;\n\n            DECLARE Cur1 CURSOR\n                 FOR\n                 SELECT Id, OperationId\n              FROM CustomOptimizations\n\n            Open Cur1;\n\n            FETCH NEXT FROM Cur1\n            INTO @OptId, @OperationId;\n\n            WHILE @@FETCH_STATUS = 0  \n            BEGIN\n\t            set @ProjectId = null;\n\t            select @ProjectId = t2.ProjectId, @DProcessId = t2.Id\n\t\t            from DrillingOperations t1, ProjectDrillingProcesses t2\n\t\t            where t1.Id = @OperationId and t1.DrillingProcessId = t2.Id\n    \n\t            if (@ProjectId is null)\n\t            begin\n\t\t            FETCH NEXT FROM Cur1\n\t\t\t            INTO @OptId, @OperationId;\n\t\t            continue;\n\t            end\n    \n\t            --Find related project\n\t            set @DSId = null;\n                select @DSId = Id\n\t                from dbo.Project_DrillString\n\t\t            where OwnerId = @ProjectId\n\n                --Find related interval\n\t            set @IntervalId = null;\n\t            select @IntervalId = Id\n\t\t            from DrillingIntervals\n\t\t            where ProjectId = @ProjectId and _GeneratedByUpdate = 1\n\n\t            if (@IntervalId is null)\n\t            begin\n\t\t            select TOP 1 @IntervalId = Id \n\t\t\t            from DrillingIntervals \n\t\t\t            where ProjectId = @ProjectId\n\t\t\t            order by _BottomMd desc \n\t            end\n\n\t            --Use creation date of project as creation date of calculations\n\t            set @Date = null;\n\t            select @Date = _CreationDate\n\t\t            from Projects\n\t\t            where Id = @ProjectId\n\n                --Determine hole depth for the calculation\n\t            set @Bottom = null;\n\t            --Select bottom for drilling test\n\t            select @Bottom = _HoleDepth\n\t\t            from OD_DrillingTest\n\t\t            where Id = @OptId;\n\t            --Select bottom for drilling test\n\t            if (@Bottom is null)\n\t            begin\n\t            select @Bottom = HoleDepth__Value\n\t\t            from OD_BitJets\n\t\t            where Id = @OptId;\n\t            end\n\t            --Select bottom for washing test\n\t            if (@Bottom is null)\n\t            begin\n\t            select @Bottom = _HoleDepth\n\t\t            from OD_WashingTest\n\t\t            where Id = @OptId;\n\t            end\n\t            --Select bottom for others\n\t            if (@Bottom is null)\n\t            begin\n\t\t            select @OpIndex = _Position\n\t\t\t            from DrillingOperations\n\t\t\t            where Id = @OperationId\n\n\t\t            select @Progress = COALESCE(Sum (t2._DrillingProgress), 0.0)\n\t\t\t            from DrillingOperations t1, DO_Drilling t2\n\t\t\t            where t1.DrillingProcessId = @DProcessId and t1._Position < @OpIndex and t2.Id = t1.Id\n\t   \n\t                select @Bottom = COALESCE(Max(t1._BottomMd), 0.0)\n\t\t\t            from DrillingIntervals t1\n\t\t\t            where t1.ProjectId = @ProjectId\n\t\t\n\t                if (@Bottom is null)\n\t                begin\n\t\t              select @Bottom = _RKBDepth\n\t\t\t            from Rigs t1\n\t\t\t            where t1.ProjectId = @ProjectId\n\t                end\n\n\t                if (@Bottom is null)\n\t                begin\n\t\t\t            set @Bottom = 0;\n\t                end\n\t\t\n\t\t            set @Bottom = @Bottom + @Progress;\t\t\n\n\t            end\n\n\t            update CustomOptimizations\n                        set OwnerId = @ProjectId,\n\t\t\t\t            _IntervalId = @IntervalId,\n\t\t\t                _DrillStringId = @DSId,\n\t\t\t\t            _BottomHoleMD = @Bottom,\n\t\t\t\t            _CreationDate = @Date\n                where Id = @OptId;\n\n\t            --Add fluids in hole\n\t            set @FluidId = null;\n\n\t            select @FluidId = t1.Id\n\t\t            from FluidInHoles t1\n\t\t            where t1.OwnerId = @OptId\n\t\n\t            if (@FluidId is null)\n\t            begin\n\t\t            select @FluidId = Id\n\t\t\t            from ProjectInitialMuds\n\t\t\t            where ProjectId = @ProjectId\n\t\n\n\t\t            if (@FluidId is not null)\n\t\t            begin\n\t\t\t            insert into FluidInHoles (_Volume, OwnerId, _Position, _FluidId) \n\t\t\t\t            values(0, @OptId, 1, @FluidId)\n\t\t            end\n\t            end \n\n\t            FETCH NEXT FROM Cur1\n\t            INTO @OptId, @OperationId;\n            END\n\n            CLOSE Cur1;  \n            DEALLOCATE Cur1;\n            GO";
    }
}
