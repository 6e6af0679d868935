namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class sim_112 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_112));

        private string SQLCommand = @"DECLARE @ID bigint, @BitSizeId bigint, @BitId bigint;

declare @RowCount int;
declare @Pos int;
declare @BitDiameter float;
declare @BitTypeId bigint;

set @BitTypeId = null;
        select @BitTypeId = Id

    from dbo.PipeTypes

    where _SystemId = 9000

if (@BitTypeId is null)

    begin
        insert into dbo.PipeTypes(_Name, _SystemId)

        values('Bit', 9000);
        select @BitTypeId = @@IDENTITY;
	end


DECLARE Cur1 CURSOR
     FOR
     SELECT Id,  BitSizeId
  FROM dbo.DrillStrings
  Where BitSizeId is not null

OPEN Cur1;

        set @RowCount = 0;

        FETCH NEXT FROM Cur1
INTO @ID, @BitSizeId;

        WHILE @@FETCH_STATUS = 0  
BEGIN  

   -- Get amount of sections for current drill string
   select @Pos = MAX(_Position)

    from dbo.DSSections

    where DrillStringId = @ID;

   -- Get Bit diameter used in drill string
   select @BitDiameter = _Diameter
    from dbo.BitSizes
    where Id = @BitSizeId;

   --Get id of bit from availables with same diameter
   set @BitId = null;
   select @BitId = Id

    from dbo.Pipes

    where _OD = @BitDiameter and PipeTypeId = @BitTypeId;

   -- if there is not bit with same diameter then insert it and get id of new
   if (@BitId is null)
   BEGIN
      INSERT INTO dbo.Pipes(_OD, _ID, _Weight, PipeTypeId, _TJOD, _TJID, _TJLength, _ThermalConductivity, _SpecificHeatCapacity)

      VALUES(@BitDiameter, @BitDiameter / 2.0, 0, @BitTypeId, 0, 0, 0, 0, 0);
        SELECT @BitId = @@IDENTITY;
   END

   insert into dbo.DSSections(_Length, _Position, PipeId, DrillStringId)
   values(0, @Pos + 1, @BitId, @ID);

        set @RowCount = @RowCount + 1;

        FETCH NEXT FROM Cur1
   INTO @ID, @BitSizeId;
        END

        CLOSE Cur1;  
DEALLOCATE Cur1;
        GO 
";
        public override void Up()
        {
			Sql(SQLCommand);
            this.DropForeignKey("dbo.DrillStrings", "BitSizeId", "dbo.BitSizes");
            this.DropIndex("dbo.DrillStrings", new[] { "BitSizeId" });
            this.DropColumn("dbo.DrillStrings", "BitSizeId");
        }

        public override void Down()
        {
            this.AddColumn("dbo.DrillStrings", "BitSizeId", c => c.Long());
            this.CreateIndex("dbo.DrillStrings", "BitSizeId");
            this.AddForeignKey("dbo.DrillStrings", "BitSizeId", "dbo.BitSizes", "Id");
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201804020812026_sim_112"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString("Target"); }
        }
    }
}
