/*
 * Replaces the _HoleDepth column of OD_DrillingTest with a non-nullable _DifferentialPressure
 * column and fills it from DO_Drilling; Down brings _HoleDepth back.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_134 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_DrillingTest", "_DifferentialPressure", c => c.Double(nullable: false));
            DropColumn("dbo.OD_DrillingTest", "_HoleDepth");
            // The update runs after AddColumn, since it writes the new column.
            Sql(DPUpdate);
        }
        
        public override void Down()
        {
            // The restored _HoleDepth holds none of the values dropped by Up.
            AddColumn("dbo.OD_DrillingTest", "_HoleDepth", c => c.Double(nullable: false));
            DropColumn("dbo.OD_DrillingTest", "_DifferentialPressure");
        }

        /// <summary>
        /// Links DO_Drilling to CustomOptimizations by OperationId, then updates each
        /// OD_DrillingTest row whose Id matches that CustomOptimizations Id.
        /// </summary>
        private static string DPUpdate = @"update OD_DrillingTest 
            set OD_DrillingTest._DifferentialPressure = t2.DP
            from (select it1._DifferentialPressure as DP, it2.Id as Id
	              from DO_Drilling it1, CustomOptimizations it2
	              where it1.id = it2.OperationId) t2
            where OD_DrillingTest.Id = t2.Id";
    }
}
