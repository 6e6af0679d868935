/*
 * Makes each casing string share its Id with a Columns row. An SQL batch renumbers the existing
 * casing strings and gives each one a Columns row, plus a DSSections section when it has a pipe.
 * After that, Id stops being an identity and becomes a foreign key to Columns. The batch has to
 * run first, because that key only holds once every casing string id exists in Columns.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class sim_143 : DbMigration
    {
        public override void Up()
        {
            this.Sql(UpdateCSs);

            this.DropPrimaryKey("dbo.DICasingStrings");
            this.AlterColumn("dbo.DICasingStrings", "Id", c => c.Long(nullable: false));
            this.AddPrimaryKey("dbo.DICasingStrings", "Id");
            this.CreateIndex("dbo.DICasingStrings", "Id");
            this.AddForeignKey("dbo.DICasingStrings", "Id", "dbo.Columns", "Id");
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.DICasingStrings", "Id", "dbo.Columns");
            this.DropIndex("dbo.DICasingStrings", new[] { "Id" });
            this.DropPrimaryKey("dbo.DICasingStrings");
            // Down restores the identity property but leaves in place the Columns and DSSections
            // rows that Up created.
            this.AlterColumn("dbo.DICasingStrings", "Id", c => c.Long(nullable: false, identity: true));
            this.AddPrimaryKey("dbo.DICasingStrings", "Id");
        }

        private string UpdateCSs = @"Declare @CSId bigint, @ColumnId bigint, @PipeId bigint, @IntervalId bigint;
            Declare @TopMD float, @ShoeMD float;
            Declare @MaxCSId bigint;

            select @ColumnId = Max(Id) from Columns;
                    select @MaxCSId = Max(Id) from DICasingStrings;

            if (@MaxCSId is not null)
            begin
	            if (@ColumnId is not null and @ColumnId > @MaxCSId)
	            begin
                    set @MaxCSId = @ColumnId;
	            end

                set @MaxCSId = @MaxCSId + 1;
	            DBCC CHECKIDENT('DICasingStrings', RESEED, @MaxCSId);
                    DBCC CHECKIDENT('Columns', RESEED, @MaxCSId);


                    Declare Cur1 CURSOR
                    For

                Select Id, PipeId, _ShoeMD, _TopMD, DrillingIntervalId

                From DICasingStrings

                Where Id<@MaxCSId;

                Open Cur1;
                    Fetch Next From Cur1

                    Into @CSId, @PipeId, @ShoeMD, @TopMD, @IntervalId;

                    While @@FETCH_STATUS = 0  
                Begin
                    Insert into dbo.Columns Default Values;
                    Select @ColumnId = @@IDENTITY;

		            Insert into DICasingStrings(PipeId, _ShoeMD, _TopMD, DrillingIntervalId)

                        values(@PipeId, @ShoeMD, @TopMD, @IntervalId);

                    delete from DICasingStrings where Id = @CSId;

		            if (@PipeId is not null)
		            begin
                        Insert Into DSSections(_Length, _Position, PipeId, DrillStringId)

                            values(@ShoeMD - @TopMD, 1, @PipeID, @ColumnId);
                    end

                    Fetch Next From Cur1
                        Into @CSId, @PipeId, @ShoeMD, @TopMD, @IntervalId;
                END

                CLOSE Cur1;  
	            DEALLOCATE Cur1;
                    end

                    GO";
    }
}
