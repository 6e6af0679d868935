/*
 * Seeds reference data for migrations: surface equipment cases, connection type names and kinds of
 * casing. Each method calls AddOrUpdate, which matches rows by the given key expression and then
 * updates a match or inserts a new row, so a repeated run does not create duplicates. The changes
 * are only staged on the context and reach the database when the context saves.
 */
using EFCore;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;

namespace SimulatorModel.Migrations
{
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        private void AddSEs(SimulatorContext context)
        {
            // The match key is _Name, so each case is identified only by its name; a name that
            // differs between runs adds a new row instead of updating the old one.
            context.Set<SurfaceEquipment>().AddOrUpdate(t => t._Name,
                new SurfaceEquipment() { Name = Resources.Case1, _HoseID = 76.2, _HoseLength = 16.76, _KellyID = 82.55, _KellyLength = 12.19, _StandPipeID = 101.6, _StandPipeLength = 13.72, _SwivelID = 63.5, _SwivelLength = 1.52 },
                new SurfaceEquipment() { Name = Resources.Case2, _HoseID = 76.2, _HoseLength = 16.76, _KellyID = 101.6, _KellyLength = 12.19, _StandPipeID = 101.6, _StandPipeLength = 13.72, _SwivelID = 76.2, _SwivelLength = 1.83 },
                new SurfaceEquipment() { Name = Resources.Case3, _HoseID = 50.8, _HoseLength = 13.72, _KellyID = 57.15, _KellyLength = 12.19, _StandPipeID = 76.2, _StandPipeLength = 12.19, _SwivelID = 50.8, _SwivelLength = 1.22 },
                new SurfaceEquipment() { Name = Resources.Case4, _HoseID = 63.5, _HoseLength = 16.76, _KellyID = 82.55, _KellyLength = 12.19, _StandPipeID = 88.9, _StandPipeLength = 12.19, _SwivelID = 63.5, _SwivelLength = 1.52 });
        }
        private void AddConnectionTypes(SimulatorContext context)
        {
            // Each name here is distinct, so each entry matches at most one row by _Name. Adding a
            // name inserts it on the next run, while removing a name leaves the old row in place.
            context._ConnectionTypes.AddOrUpdate(t => t._Name, new ConnectionType[]
            {
                new ConnectionType(){ _Name = "NC26"},
                new ConnectionType(){ _Name = "NC38"},
                new ConnectionType(){ _Name = "NC40"},
                new ConnectionType(){ _Name = "NC46"},
                new ConnectionType(){ _Name = "NC50"},
                new ConnectionType(){ _Name = "OH"},
                new ConnectionType(){ _Name = "WO"},
                new ConnectionType(){ _Name = "SLH90"},
                new ConnectionType(){ _Name = "NC31"},
                new ConnectionType(){ _Name = "XH"},
                new ConnectionType(){ _Name = "MC31"},
                new ConnectionType(){ _Name = "PAC"},
                new ConnectionType(){ _Name = "H90"},
                new ConnectionType(){ _Name = "BC46"},
                new ConnectionType(){ _Name = "SH"},
                new ConnectionType(){ _Name = "FH"},
                new ConnectionType(){ _Name = "5 1/2 FH"},
                new ConnectionType(){ _Name = "6 5/8 FH"},
                new ConnectionType(){ _Name = "4 1/2 Reg"},
                new ConnectionType(){ _Name = "6 5/8 Reg"}
            });
        }

        private void AddKindOfCasings(SimulatorContext context)
        {
            // Kinds of casing are matched on the fixed _SystemId codes, 1000 to 5000 in steps of
            // 1000, and not on the localized name. A changed resource string therefore updates the
            // existing row's _Name and adds no second row.
            context.Set<KindOfCasing>().AddOrUpdate(t => t._SystemId,
                    new KindOfCasing()
                    {
                        _Name = Properties.Resources.SurfaceCasing,
                        _SystemId = 1000
                    },
                    new KindOfCasing()
                    {
                        _Name = Properties.Resources.ConductorCasing,
                        _SystemId = 2000
                    },
                    new KindOfCasing()
                    {
                        _Name = Properties.Resources.IntermediateCasing,
                        _SystemId = 3000
                    },
                    new KindOfCasing()
                    {
                        _Name = Properties.Resources.ProductionCasing,
                        _SystemId = 4000
                    },
                    new KindOfCasing()
                    {
                        _Name = Properties.Resources.Liner,
                        _SystemId = 5000
                    });
        }
    }
}
