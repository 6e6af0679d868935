using System.Data.Entity.Migrations;

namespace SimulatorModel.Migrations
{
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        /// <summary>
        /// The start of a store outside SQL Server, where the migrations' SQL can't run: creates
        /// the database from the model when it is missing, then does what the migrator does after
        /// migrating, running <see cref="Seed"/> and saving.
        /// </summary>
        public void CreateAndSeed(SimulatorContext context)
        {
            context.Database.CreateIfNotExists();
            Seed(context);
            context.SaveChanges();
        }
    }
}
