/*
 * Schema migration that adds a required double column to dbo.OD_IDM and sixteen optional double
 * columns to dbo.DataAtHoleDepths when applied, and drops those same seventeen columns when
 * reverted. The Entity Framework migrations runner calls Up or Down and pairs this class with its
 * metadata half, which supplies the migration Id and the stored target model.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class sim_184 : DbMigration
    {
        /// <summary>
        /// Only _MaximumVelocity is non-nullable, so every existing OD_IDM row must get a value for
        /// it when the column is created. The DataAtHoleDepths columns start as NULL.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.OD_IDM", "_MaximumVelocity", c => c.Double(nullable: false));
            // Sixteen columns in four groups (DS_RIH, DS_POOH, Casing_Running_CE,
            // Casing_Running_OE), each holding Value1 to Value4. They are nullable, so rows
            // written before this migration need no data.
            AddColumn("dbo.DataAtHoleDepths", "DS_RIH__Value1", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_RIH__Value2", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_RIH__Value3", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_RIH__Value4", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_POOH__Value1", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_POOH__Value2", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_POOH__Value3", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "DS_POOH__Value4", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value1", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value2", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value3", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value4", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value1", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value2", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value3", c => c.Double());
            AddColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value4", c => c.Double());
        }
        
        /// <summary>
        /// Undoes Up by dropping the same seventeen columns in reverse order, which discards any
        /// data stored in them. Each name must match Up exactly or the rollback fails.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value4");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value3");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value2");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_OE__Value1");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value4");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value3");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value2");
            DropColumn("dbo.DataAtHoleDepths", "Casing_Running_CE__Value1");
            DropColumn("dbo.DataAtHoleDepths", "DS_POOH__Value4");
            DropColumn("dbo.DataAtHoleDepths", "DS_POOH__Value3");
            DropColumn("dbo.DataAtHoleDepths", "DS_POOH__Value2");
            DropColumn("dbo.DataAtHoleDepths", "DS_POOH__Value1");
            DropColumn("dbo.DataAtHoleDepths", "DS_RIH__Value4");
            DropColumn("dbo.DataAtHoleDepths", "DS_RIH__Value3");
            DropColumn("dbo.DataAtHoleDepths", "DS_RIH__Value2");
            DropColumn("dbo.DataAtHoleDepths", "DS_RIH__Value1");
            DropColumn("dbo.OD_IDM", "_MaximumVelocity");
        }
    }
}
