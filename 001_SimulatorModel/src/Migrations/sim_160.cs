using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq;
using System.Text;

namespace SimulatorModel.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class sim_160 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.PumpingModes", "_TurnOnAfter", c => c.Double(nullable: false));
            AddColumn("dbo.DOPumpingModes", "_TurnOnAfter", c => c.Double(nullable: false));
            Sql(UpdateModes);
            Sql(UpdateModes2);
            Sql(UpdateFluids);
        }
        
        public override void Down()
        {
            DropColumn("dbo.DOPumpingModes", "_TurnOnAfter");
            DropColumn("dbo.PumpingModes", "_TurnOnAfter");
        }

        private string UpdateModes = @"Update DOPumpingModes
            Set _TurnOnAfter = 
            (Select COALESCE(SUM(_Volume), 0.0)
            from DOPumpingModes T1
            Where  T1.OwnerId = DOPumpingModes.OwnerId and T1._Position<DOPumpingModes._Position)";

        private string UpdateModes2 = @"Update PumpingModes
            Set _TurnOnAfter = 
            (Select COALESCE(SUM(_Volume), 0.0)
            from PumpingModes T1
            Where  T1.OwnerId = PumpingModes.OwnerId and T1._Position<PumpingModes._Position)";


        private string UpdateFluids = @"DECLARE @SId bigint, @SPosition int, @SName nvarchar(max), @SOwnerId bigint, @SVolume float;

            declare @ProjectId bigint;

            DECLARE Cur1 CURSOR
                 FOR
                 SELECT Id, _Position, _Name, OwnerId, _Volume
            FROM Spacers

            Open Cur1;

            FETCH NEXT FROM Cur1
            INTO @SId, @SPosition, @SName, @SOwnerId,  @SVolume;

            WHILE @@FETCH_STATUS = 0  
            BEGIN
				set @ProjectId = null;

				select @ProjectId = t2.ProjectId
		            from DrillingOperations t1, ProjectDrillingProcesses t2
		            where t1.Id = @SOwnerId and t1.DrillingProcessId = t2.Id

				if (@ProjectId is null)
				begin
					select @ProjectId = t2.ProjectId
		            from DrillingOperations t1, SimulationProcesses t2
		            where t1.Id = @SOwnerId and t1.DrillingProcessId = t2.Id
				end
				if (@ProjectId is not null)
				begin
					insert into ProjectInitialMuds(Id, ProjectId) 
								values(@SId, @ProjectId)
			
					insert into DisplacementFluids(OwnerId, _FluidId, _Position, _Volume)
								values(@SOwnerId, @SId, @SPosition, @SVolume);

					insert into DOFluids(OwnerId, _FluidId, _Position, _Volume)
					select t1.Id, @SId, @SPosition, @SVolume
					from OD_Displacement t1, CustomOptimizations t2
					where t1.Id = t2.Id and t2.OperationId = @SOwnerId 

				end

				FETCH NEXT FROM Cur1
				INTO @SId, @SPosition, @SName, @SOwnerId,  @SVolume;
            END

            CLOSE Cur1;  
            DEALLOCATE Cur1;

			DECLARE Cur2 CURSOR
                 FOR
                 SELECT Id, OwnerId
            FROM ReplacementMuds

            Open Cur2;

            FETCH NEXT FROM Cur2
            INTO @SId, @SOwnerId;

            WHILE @@FETCH_STATUS = 0  
            BEGIN

				set @ProjectId = null;

	            select @ProjectId = t2.ProjectId
		            from DrillingOperations t1, ProjectDrillingProcesses t2
		            where t1.Id = @SOwnerId and t1.DrillingProcessId = t2.Id

				if (@ProjectId is null)
				begin
					select @ProjectId = t2.ProjectId
		            from DrillingOperations t1, SimulationProcesses t2
		            where t1.Id = @SOwnerId and t1.DrillingProcessId = t2.Id
				end
				
				if (@ProjectId is not null)
				begin
					insert into ProjectInitialMuds(Id, ProjectId) 
								values(@SId, @ProjectId)

					set @SPosition = null;
					select @SPosition = COALESCE(Max(_Position), 0)
					from Spacers
					where OwnerId = @SOwnerId

					set @SPosition = @SPosition + 1;

					insert into DisplacementFluids(OwnerId, _FluidId, _Position, _Volume)
								values(@SOwnerId, @SId, @SPosition, 0.0);

					insert into DOFluids(OwnerId, _FluidId, _Position, _Volume)
						select t1.Id, @SId, @SPosition, 0.0
						from OD_Displacement t1, CustomOptimizations t2
						where t1.Id = t2.Id and t2.OperationId = @SOwnerId
				end	 


            FETCH NEXT FROM Cur2
            INTO @SId, @SOwnerId;
            END

            CLOSE Cur2;  
            DEALLOCATE Cur2;

GO";



        string IMigrationMetadata.Id
        {
            get { return "201812031300487_sim_160"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(sim_160));
    }
}
