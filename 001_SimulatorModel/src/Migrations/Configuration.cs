/*
 * Sets up Entity Framework migrations for SimulatorContext with automatic schema updates turned
 * off.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorModel.SimulatorContext>
    {
        public Configuration()
        {
            // Model changes therefore need an explicitly added migration before the database can
            // be updated.
            AutomaticMigrationsEnabled = false;
        }
    }
}
