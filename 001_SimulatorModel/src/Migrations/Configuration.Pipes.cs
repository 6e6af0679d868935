using System.Data.Entity.Migrations;
using System.Linq;

namespace SimulatorModel.Migrations
{
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        /// <summary>
        /// Seeds API casing sizes without connections: outer and inner diameter in mm, named by
        /// size and weight. Runs after AddDTTypes, whose casing type they take; matched on the name.
        /// </summary>
        private void AddPipes(SimulatorContext context)
        {
            var lCasing = context._pipeTypes.Local.FirstOrDefault(t => t._SystemId == 1000L);
            // OD in inches, weight in lb/ft, ID in inches
            var lSizes = new[]
            {
                new { OD = 20.0,    Weight = 94.0, ID = 19.124 },
                new { OD = 13.375,  Weight = 68.0, ID = 12.415 },
                new { OD = 9.625,   Weight = 47.0, ID = 8.681 },
                new { OD = 7.0,     Weight = 29.0, ID = 6.184 },
                new { OD = 5.5,     Weight = 17.0, ID = 4.892 },
            };
            foreach (var lSize in lSizes)
                context._pipes.AddOrUpdate(t => t._Description, new Pipe()
                {
                    _Description = $"{lSize.OD}\" {lSize.Weight} lb/ft",
                    _OD = lSize.OD * 25.4,
                    _ID = lSize.ID * 25.4,
                    _PipeType = lCasing
                });
        }
    }
}
