/*
 * Adds three non-nullable DrillingSolids columns to CustomOptimizations, then copies their values
 * from DrillingProcesses; Down drops them again.
 */
namespace SimulatorModel.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_135 : DbMigration
    {
        /// <summary>
        /// Links each DrillingProcesses row to its ProjectDrillingProcesses row by equal Id to get
        /// a ProjectId. It then writes those DrillingSolids values into every CustomOptimizations
        /// row whose OwnerId equals that ProjectId.
        /// </summary>
        private string UpdateDSs = @"update CustomOptimizations
                set DrillingSolids__SpGravity = ds.SpGr,
                    DrillingSolids__Size = ds.Size,
                    DrillingSolids__Sphericity = ds.Sphericity
                from(select t2.DrillingSolids__SpGravity as SpGr,
                             t2.DrillingSolids__Size as Size,
                             t2.DrillingSolids__Sphericity as Sphericity,
                             t1.ProjectId as ProjectId
                      from ProjectDrillingProcesses t1,
                           DrillingProcesses t2

                      where t1.Id = t2.Id) as ds
                where CustomOptimizations.OwnerId = ds.ProjectId
                ";
        public override void Up()
        {
            AddColumn("dbo.CustomOptimizations", "DrillingSolids__SpGravity", c => c.Double(nullable: false));
            AddColumn("dbo.CustomOptimizations", "DrillingSolids__Size", c => c.Double(nullable: false));
            AddColumn("dbo.CustomOptimizations", "DrillingSolids__Sphericity", c => c.Double(nullable: false));
            // Runs after all three AddColumn calls, because the update sets each of them.
            Sql(UpdateDSs);
        }
        
        /// <summary>
        /// Drops the columns in the reverse of the order Up adds them, and the copied values are
        /// lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.CustomOptimizations", "DrillingSolids__Sphericity");
            DropColumn("dbo.CustomOptimizations", "DrillingSolids__Size");
            DropColumn("dbo.CustomOptimizations", "DrillingSolids__SpGravity");
        }
    }
}
