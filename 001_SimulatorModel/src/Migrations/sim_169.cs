/*
 * Adds _Position to DrillingIntervals and fills it with each interval's rank by _BottomMD within
 * its wellbore.
 */
namespace SimulatorModel.Migrations {
    using System.Data.Entity.Migrations;

    public partial class sim_169 : DbMigration {

        /// <summary>
        /// Pos is one plus the number of shallower intervals in the same wellbore. Bottoms of 100,
        /// 250 and 400 give 1, 2 and 3. Equal bottoms share a rank.
        /// </summary>
        const string updatePos = "update DrillingIntervals set _Position = t3.Pos " +
                "from(select Id as intid, _BottomMD, _WellboreId, " +
                "(select COUNT(*) + 1 from DrillingIntervals t1 where t1._WellboreId = t._WellboreId and t1._BottomMD<t._BottomMD) as Pos" +
                " from DrillingIntervals t) t3 where Id = t3.intid";

        public override void Up() {
            // The column must exist before the update can fill it.
            AddColumn("dbo.DrillingIntervals", "_Position", c => c.Int(nullable: false));
            Sql(updatePos);
        }
        
        public override void Down() {
            DropColumn("dbo.DrillingIntervals", "_Position");
        }
    }
}
