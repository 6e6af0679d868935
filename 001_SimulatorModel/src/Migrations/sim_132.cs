/*
 * Links drilling intervals to wellbores and back-fills one extra interval per project from its
 * drill string and drilling progress. Up adds a nullable _WellboreId with its index and foreign
 * key plus a _GeneratedByUpdate flag, and only then runs two SQL batches: AddIntervals inserts the
 * new intervals, and the update that follows copies each project's wellbore id onto its intervals.
 * Down deletes the flagged rows first, while the flag column still exists, then removes the key,
 * index and columns.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_132 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DrillingIntervals", "_WellboreId", c => c.Long());
            // The flag tells rows inserted by AddIntervals (set to 1) apart from intervals that
            // already existed, so Down can remove just those.
            AddColumn("dbo.DrillingIntervals", "_GeneratedByUpdate", c => c.Boolean(nullable: false));
            CreateIndex("dbo.DrillingIntervals", "_WellboreId");
            AddForeignKey("dbo.DrillingIntervals", "_WellboreId", "dbo.Wellbores", "Id");

            // Both batches need the new columns, since the insert writes _GeneratedByUpdate and
            // the update writes _WellboreId.
            Sql(AddIntervals);
            // The derived table pairs every interval with each wellbore whose OwnerId equals the
            // interval's ProjectId, and the outer filter matches rows by interval Id; intervals
            // whose project owns no wellbore keep a null _WellboreId.
            Sql("update drillingintervals set _WellboreId = t3.WellboreId from(select t1.Id as WellboreId, t.Id as IntervalId from drillingintervals t, Wellbores t1 where t.ProjectId = t1.OwnerId) t3 where t3.IntervalId = Id");
        }

        /// <summary>
        /// Only the intervals AddIntervals inserted carry the flag value 1, so pre-existing
        /// intervals survive a rollback.
        /// </summary>
        private const string DeleteIntervals = "delete from DrillingIntervals where _GeneratedByUpdate = 1";
        /// <summary>
        /// A cursor walks each project: it takes the project's drill string, reads the bit size as
        /// the OD of the section whose pipe type has _SystemId 9000, and sums _DrillingProgress
        /// over the project's drilling operations. With positive progress it finds or inserts a
        /// HoleSizes row of that diameter and inserts an interval whose bottom is the deepest
        /// existing _BottomMD plus the progress, described by _InvestigatedInterval, unless one
        /// with that bottom and hole size already exists. Example: deepest bottom 1200 and progress
        /// 300 give an interval at 1500.
        /// </summary>
        private const string AddIntervals = "DECLARE @ProjectId bigint, @DSId bigint, @HoleSizeId bigint, @IntervalId bigint;\ndeclare @InvInterval nvarchar(max);\ndeclare @BitSize float;\ndeclare @IntervalLength float;\ndeclare @Bottom float;\n\nDECLARE Cur1 CURSOR\n     FOR\n     SELECT Id, _InvestigatedInterval\n  FROM Projects\n\nOpen Cur1;\n\nFETCH NEXT FROM Cur1\nINTO @ProjectId, @InvInterval;\n\nWHILE @@FETCH_STATUS = 0  \nBEGIN \n\n\tset @DSId = null;\n\n    select @DSId = Id\n\t    from dbo.Project_DrillString\n\t\twhere OwnerId = @ProjectId\n\n\tif (@DSId is not null)\n\tbegin\n\t\tset @BitSize = null;\n\n\t\tselect @BitSize = t1._OD\n\t\t\tfrom DSSections t, Pipes t1, PipeTypes t2\n\t\t\twhere t.DrillStringId = @DSId and t.PipeId = t1.Id and t1.PipeTypeId = t2.Id and t2._SystemId = 9000\n\n\t\tif (@BitSize is not null)\n\t\tbegin\n\t\t\tset @IntervalLength = null;\n\n\t\t\tselect @IntervalLength = Sum(t2._DrillingProgress)\n\t\t\t\tfrom ProjectDrillingProcesses t, DrillingOperations t1, DO_Drilling t2\n\t\t\t\twhere t.ProjectId = @ProjectId and t1.DrillingProcessId = t.Id and t2.Id = t1.Id\n\t\t\t\n\t\t\tif (@IntervalLength is not null and @IntervalLength > 0)\n\t\t\tbegin\n\t\t\t\tselect @Bottom = Max(_BottomMD)\n\t\t\t\t\tfrom DrillingIntervals\n\t\t\t\t\twhere ProjectId = @ProjectId\n\n\t\t\t\tset @HoleSizeId = null;\n\n\t\t\t\tselect @HoleSizeId = Id\n\t\t\t\t\tfrom HoleSizes\n\t\t\t\t\twhere _Diameter = @BitSize\n\n\t\t\t\tif (@HoleSizeId is null)\n\t\t\t\tbegin\n\t\t\t\t    insert into dbo.HoleSizes(_Diameter)\n\t\t\t\t\tvalues(@BitSize);\n\t\t\t        select @HoleSizeId = @@IDENTITY;\n\t\t\t\tend\n\n\t\t\t\tset @Bottom = @Bottom + @IntervalLength;\n\t\t\t\tselect @IntervalId = Id\n\t\t\t\t\tfrom DrillingIntervals\n\t\t\t\t\twhere ProjectId = @ProjectId and _BottomMD = @Bottom and _HoleSizeId = @HoleSizeId \n\n\t\t\t\tif (@IntervalId is null)\n\t\t\t\tbegin\n\t\t\t\t\tinsert into DrillingIntervals(_BottomMD, _HoleSizeId, ProjectId, _Description, _GeneratedByUpdate)\n\t\t\t\t\t\tvalues(@Bottom, @HoleSizeId, @ProjectId, @InvInterval, 1);\n\t\t\t\tend\n\t\t\tend\n\t\tend\n\tend\n\n\tFETCH NEXT FROM Cur1 INTO @ProjectId, @InvInterval;\nEND\n\nCLOSE Cur1;  \nDEALLOCATE Cur1;\nGO";

        public override void Down()
        {
            // Must run before the columns are dropped because the delete filters on
            // _GeneratedByUpdate.
            Sql(DeleteIntervals);

            DropForeignKey("dbo.DrillingIntervals", "_WellboreId", "dbo.Wellbores");
            DropIndex("dbo.DrillingIntervals", new[] { "_WellboreId" });
            DropColumn("dbo.DrillingIntervals", "_GeneratedByUpdate");
            DropColumn("dbo.DrillingIntervals", "_WellboreId");
        }
    }
}
