/*
 * Brings dbo.CustomOptimizations to the schema sim_203's Up produces, and guards each step with an
 * information_schema.columns check so a step that is already done is skipped. The three columns
 * are added only if missing, with sim_203's types and defaults, and the old flag column is dropped
 * only if present.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_206 : DbMigration
    {
        public override void Up()
        {
            // SQL Server will not drop a column that still has a default constraint, so the script
            // first finds that constraint's name in sys.default_constraints and drops it. EXECUTE
            // builds that statement because ALTER TABLE cannot take the constraint name from a
            // variable.
            Sql(@"
IF NOT EXISTS (SELECT * FROM information_schema.columns
           WHERE table_schema = 'dbo'
             AND table_name = 'CustomOptimizations'
			 AND column_name = '_TemperatureProfile'
          )
	ALTER TABLE dbo.CustomOptimizations ADD _TemperatureProfile int NOT NULL DEFAULT 1;
GO
IF NOT EXISTS (SELECT * FROM information_schema.columns
           WHERE table_schema = 'dbo'
             AND table_name = 'CustomOptimizations'
			 AND column_name = '_InitialInletTemperature'
          )
	ALTER TABLE dbo.CustomOptimizations ADD _InitialInletTemperature float NOT NULL DEFAULT 48.9;
GO
IF NOT EXISTS (SELECT * FROM information_schema.columns
           WHERE table_schema = 'dbo'
             AND table_name = 'CustomOptimizations'
			 AND column_name = '_InletTempDifference'
          )
	ALTER TABLE dbo.CustomOptimizations ADD _InletTempDifference float NOT NULL DEFAULT 0;
GO
IF EXISTS (SELECT * FROM information_schema.columns
           WHERE table_schema = 'dbo'
             AND table_name = 'CustomOptimizations'
			 AND column_name = 'Settings__UseGeothermalTemperature'
         )
BEGIN
    DECLARE @defConstr nvarchar(max);
	SELECT @defConstr = d.name
		FROM sys.objects o JOIN sys.columns c ON c.object_id = o.object_id
		LEFT JOIN sys.default_constraints d ON d.object_id = c.default_object_id
		WHERE o.name = 'CustomOptimizations' AND c.name = 'Settings__UseGeothermalTemperature';
	IF (@defConstr IS NOT NULL)
	BEGIN
		EXECUTE('ALTER TABLE dbo.CustomOptimizations DROP CONSTRAINT ' + @defConstr);
	END;
	ALTER TABLE dbo.CustomOptimizations DROP COLUMN Settings__UseGeothermalTemperature;
END;
GO
");
        }
        
        public override void Down()
        {
            // Up only makes sure that sim_203's change is there, and sim_203 is still applied
            // after this Down: its own Down undoes that change, so nothing is undone here.
        }
    }
}
