/*
 * Replaces the three HoleDepth range columns of OD_BitJets with _ROP and _RPM, then fills the new
 * columns from drilling data; Down reverses the schema but not the data.
 */
using System;
using System.Data.Entity.Migrations;

namespace SimulatorModel.Migrations
{
    public sealed partial class sim_149 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.OD_BitJets", "_ROP", c => c.Double(nullable: false));
            AddColumn("dbo.OD_BitJets", "_RPM", c => c.Double(nullable: false));
            DropColumn("dbo.OD_BitJets", "HoleDepth__Value");
            DropColumn("dbo.OD_BitJets", "HoleDepth__Min");
            DropColumn("dbo.OD_BitJets", "HoleDepth__Max");
            // Each bit-jet takes RPM and ROP from the DO_Drilling row whose id equals the
            // OperationId of the CustomOptimizations row with the same Id; for example, bit-jet 5
            // copies from the drilling row named by CustomOptimizations 5. Bit-jets with no match
            // are left unchanged.
            Sql(@"update OD_BitJets 
                    set OD_BitJets._RPM = t2.RPM,
	                    OD_BitJets._ROP = t2.ROP

                    from (select it1._RPM as RPM, it1._ROP as ROP, it2.Id as Id
	                      from DO_Drilling it1, CustomOptimizations it2
	                      where it1.id = it2.OperationId) t2
                    where OD_BitJets.Id = t2.Id");

        }
        
        public override void Down()
        {
            AddColumn("dbo.OD_BitJets", "HoleDepth__Max", c => c.Double(nullable: false));
            AddColumn("dbo.OD_BitJets", "HoleDepth__Min", c => c.Double(nullable: false));
            AddColumn("dbo.OD_BitJets", "HoleDepth__Value", c => c.Double(nullable: false));
            DropColumn("dbo.OD_BitJets", "_RPM");
            DropColumn("dbo.OD_BitJets", "_ROP");
        }
    }
}
