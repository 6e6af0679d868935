/*
 * Seeds two kinds of reference data in the migrations configuration: unit systems with a unit of
 * measure and a display precision for each domain, and a fixed catalogue of pipe types with
 * default material properties. AddUnitSystems upserts the two unit systems by name, then links
 * every domain already in the context's local cache to each system through AddDIUS, which picks
 * the unit and precision from a per-system table keyed by the domain's _SystemId. AddDTTypes
 * upserts pipe types by _SystemId and carries over nonzero material values already stored. Domains
 * and units of measure must already be loaded into the context before AddUnitSystems runs, because
 * lookups only search the Local caches.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using EFCore;

namespace SimulatorModel.Migrations
{
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        /// <summary>
        /// Builds one domain-to-unit link for a unit system. The domain's _SystemId selects a row
        /// from the table for that system, the row's unit name is resolved to a tracked
        /// unit-of-measure entity, and a new entry added to aUnitSystem.Domains receives the
        /// domain, the unit and the precision. Each of the two tables has one row per domain id and
        /// no repeats, so FirstOrDefault finds at most one match. For example, domain 9000 gets
        /// PoundPerSquareInch with precision 1 under OilField, and MegaPascal with precision 2
        /// under Metric.
        /// </summary>
        private void AddDIUS(UnitSystem aUnitSystem, Domain aDomain)
        {
            //Domain id, unit of measure, precision
            var lOilFieldUMInfo = new[]
            {
                                            new {DomainId = 1000L , MU = Resources.Foot                         , Precision = 2},//Meter
                                            new {DomainId = 2000L , MU = Resources.Inch                         , Precision = 3},//Millimeter
                                            new {DomainId = 3000L , MU = Resources.Inch                         , Precision = 2},//Centimeter
                                            new {DomainId = 4000L , MU = Resources.Inch                         , Precision = 2},//Millimeter
                                            new {DomainId = 5000L , MU = Resources.Barrel                       , Precision = 2},//Cubic meter
                                            new {DomainId = 34000L, MU = Resources.Barrel                       , Precision = 4},//Cubic meter (Accumulative)
                                            new {DomainId = 6000L , MU = Resources.PoundPerFoot                 , Precision = 2},//Kilogram on m
                                            new {DomainId = 7000L , MU = Resources.Inch                         , Precision = 3},//Millimeter
                                            new {DomainId = 8000L , MU = Resources.Barrel                       , Precision = 3},//Liter
                                            new {DomainId = 9000L , MU = Resources.PoundPerSquareInch           , Precision = 1},//MegaPascal
                                            new {DomainId = 10000L, MU = Resources.FahrenheitDegree             , Precision = 1},//Celsius degree
                                            new {DomainId = 11000L, MU = Resources.DegFperFoot                  , Precision = 4},//deg C per m
                                            new {DomainId = 12000L, MU = Resources.PoundPerGallon               , Precision = 2},//kg per m3
                                            new {DomainId = 13000L, MU = Resources.Degree                       , Precision = 1},//Degree without changes
                                            new {DomainId = 14000L, MU = Resources.OneOf32Inch                  , Precision = 2},//Millimeter
                                            new {DomainId = 15000L, MU = Resources.SquareInch                   , Precision = 3},//Square centimetre
                                            new {DomainId = 16000L, MU = Resources.FootPerHour                  , Precision = 1},//Meter per hour
                                            new {DomainId = 17000L, MU = Resources.GallonPerMinute              , Precision = 1},//Liters per second
                                            new {DomainId = 18000L, MU = Resources.PoundForce                   , Precision = 0},//KiloNewton
                                            new {DomainId = 19000L, MU = Resources.FootPerMinute                , Precision = 2},//Meter per minute
                                            new {DomainId = 21000L, MU = Resources.BtusHourFootdegFahrenheit    , Precision = 3},//Watt/m*C
                                            new {DomainId = 20000L, MU = Resources.BritishThermalUnitsPerPoundMassDegF, Precision = 4},//kJ/(kg*C)
                                            new {DomainId = 22000L, MU = Resources.CentiPoise                   , Precision = 0},//Mili Pascal sekond
                                            new {DomainId = 23000L, MU = Resources.PoundForcesPer100SquareFoot  , Precision = 0},//Pascal
                                            new {DomainId = 24000L, MU = Resources.VolumePercents               , Precision = 2},//% by volume
                                            new {DomainId = 25000L, MU = Resources.Percentage                   , Precision = 0},//Unchanged (Percents)
                                            new {DomainId = 26000L, MU = Resources.PercentageByWeight           , Precision = 2},//% by weight
                                            new {DomainId = 27000L, MU = Resources.PsiPerFoot                   , Precision = 2},//KiloPascal on meter
                                            new {DomainId = 28000L, MU = Resources.Horsepower                   , Precision = 1},//KiloWatt
                                            new {DomainId = 29000L, MU = Resources.FootPerSecond                , Precision = 1},//Meter per second
                                            new {DomainId = 30000L, MU = Resources.HorsepowerPerSquareInch      , Precision = 4},//W/cm2
                                            new {DomainId = 31000L, MU = Resources.Percentage                   , Precision = 0},//Unchanged (Percents)
                                            new {DomainId = 32000L, MU = Resources.LbfSecPowN_Div_100ftPow2     , Precision = 2},//Pas*s^n
                                            new {DomainId = 33000L, MU = Resources.Pound                        , Precision = 1},//kg (Accumulative)
                                        };
            // Must have the same anonymous shape as the oil-field table: the same property names,
            // types and order. Only then can the same variable hold a row taken from either table.
            var lMetricUMInfo = new[]
            {
                                            new {DomainId = 1000L , MU = Resources.Meter                         , Precision = 2},//Meter
                                            new {DomainId = 2000L , MU = Resources.Millimeter                    , Precision = 0},//Millimeter
                                            new {DomainId = 3000L , MU = Resources.Centimeter                    , Precision = 2},//Centimeter
                                            new {DomainId = 4000L , MU = Resources.Millimeter                    , Precision = 2},//Millimeter
                                            new {DomainId = 5000L , MU = Resources.CubicMeter                    , Precision = 3},//Cubic meter
                                            new {DomainId = 34000L, MU = Resources.CubicMeter                    , Precision = 6},//Cubic meter (Accumulative)
                                            new {DomainId = 6000L , MU = Resources.KilogramPerMeter              , Precision = 2},//Kilogram on m
                                            new {DomainId = 7000L , MU = Resources.Millimeter                    , Precision = 2},//Millimeter
                                            new {DomainId = 8000L , MU = Resources.Liter                         , Precision = 2},//Liter
                                            new {DomainId = 9000L , MU = Resources.MegaPascal                    , Precision = 2},//MegaPascal
                                            new {DomainId = 10000L, MU = Resources.CelsiusDegree                 , Precision = 1},//Celsius degree
                                            new {DomainId = 11000L, MU = Resources.DegCperMeter                  , Precision = 3},//deg C per m
                                            new {DomainId = 12000L, MU = Resources.KilogramPerCubicMeter         , Precision = 2},//kg per m3
                                            new {DomainId = 13000L, MU = Resources.Degree                        , Precision = 2},//Degree without changes
                                            new {DomainId = 14000L, MU = Resources.Millimeter                    , Precision = 2},//Millimeter
                                            new {DomainId = 15000L, MU = Resources.SquareCentimeter              , Precision = 3},//Square centimetre
                                            new {DomainId = 16000L, MU = Resources.MeterPerHour                  , Precision = 2},//Meter per hour
                                            new {DomainId = 17000L, MU = Resources.LitersPerSecond               , Precision = 1},//Liters per second
                                            new {DomainId = 18000L, MU = Resources.KiloNewton                    , Precision = 2},//KiloNewton
                                            new {DomainId = 19000L, MU = Resources.MeterPerMinute                , Precision = 2},//Meter per minute
                                            new {DomainId = 21000L, MU = Resources.WattMeterCelsius              , Precision = 2},//Watt/m*C
                                            new {DomainId = 20000L, MU = Resources.KilojoulesPerKilogramDegreeCelsius, Precision = 3},//kJ/(kg*C)
                                            new {DomainId = 22000L, MU = Resources.MilliPascalSecond             , Precision = 0},//Mili Pascal sekond
                                            new {DomainId = 23000L, MU = Resources.Pascal                        , Precision = 2},//Pascal
                                            new {DomainId = 24000L, MU = Resources.VolumePercents                , Precision = 2},//% by volume
                                            new {DomainId = 25000L, MU = Resources.Percentage                    , Precision = 0},//Unchanged (Percents)
                                            new {DomainId = 26000L, MU = Resources.PercentageByWeight            , Precision = 2},//% by weight
                                            new {DomainId = 27000L, MU = Resources.KiloPascalPerMeter            , Precision = 3},//KiloPascal on meter
                                            new {DomainId = 28000L, MU = Resources.KiloWatt                      , Precision = 1},//KiloWatt
                                            new {DomainId = 29000L, MU = Resources.MeterPerSecond                , Precision = 1},//Meter per second
                                            new {DomainId = 30000L, MU = Resources.WattPerSquareCentimeter       , Precision = 2},//W/cm2
                                            new {DomainId = 31000L, MU = Resources.IncreasingFactor              , Precision = 2},//Unchanged (Factor)
                                            new {DomainId = 32000L, MU = Resources.PaSecPowN                     , Precision = 2},//Pas*s^n
                                            new {DomainId = 33000L, MU = Resources.Kilogram                      , Precision = 1},//kg (Accumulative)
                                        };
            // This throwaway value only fixes the anonymous type of lDomData, so that the
            // FirstOrDefault results below can be assigned to it.
            var lDomData = new { DomainId = 0L, MU = string.Empty, Precision = 0 };
            // Fallback row, used when the system's name is neither OilField nor Metric. It takes
            // the domain's source unit name, or the domain name when there is no source unit, with
            // precision 0.
            lDomData = new { DomainId = aDomain._SystemId, MU = aDomain._SourceUOM?.Name ?? aDomain.Name, Precision = 0 };
            // The row is picked by comparing the system's _Name with the resource strings, so a
            // system whose name doesn't match either string keeps the fallback row from the line
            // above.
            if (aUnitSystem._Name == Resources.OilField)
                lDomData = lOilFieldUMInfo.FirstOrDefault(i => i.DomainId == lDomData.DomainId);
            else
            if (aUnitSystem._Name == Resources.Metric)
                lDomData = lMetricUMInfo.FirstOrDefault(i => i.DomainId == lDomData.DomainId);
            // FirstOrDefault returns null when the table has no row for this domain id, for
            // example a domain with _SystemId 35000. That case stops the seed with an exception
            // rather than adding a link with no unit.
            if (lDomData == null)
                throw new ApplicationException($"Description of domain {aDomain._Name} for Unit system {aUnitSystem._Name} did not found");
            // Searches only entities already tracked in the context's Local cache, matching on the
            // unit's Name against the resource string. A null Context or unloaded units give null
            // here and lead to the exception below.
            var lUOM = aDomain.Context?._UnitOfMeasures?.Local?.FirstOrDefault(i => i.Name == lDomData.MU);
            if (lUOM is null)
                throw new ApplicationException($"Measure of unit with name '{lDomData.MU}' did not found in database");

            // Fills in the entry returned by Domains.Add(true) rather than building a link object
            // separately.
            var lNewItem = aUnitSystem.Domains.Add(true);
            lNewItem._Domain = aDomain;
            lNewItem._UOM = lUOM;
            lNewItem.Precision = lDomData.Precision;
        }
        /// <summary>
        /// Creates the OilField and Metric unit systems if needed, then makes sure each one has a
        /// link for every domain in the local cache. Running it again adds only the links that are
        /// missing.
        /// </summary>
        private void AddUnitSystems(SimulatorContext context)
        {
            // AddOrUpdate keyed on _Name inserts a system whose name isn't stored yet and updates
            // a matching one, so rerunning the seed doesn't create duplicate systems.
            context._UnitSystems.AddOrUpdate(t => t._Name, new UnitSystem[] {
                                                                    new UnitSystem(){_Name = Resources.OilField},
                                                                    new UnitSystem(){_Name = Resources.Metric}
            });
            // Loads the stored systems into Local so the loop below sees both existing rows and
            // the ones just added.
            context._UnitSystems.Load();
            foreach (var lUnitSystem in context._UnitSystems.Local)
            {
                // Iterates context._Domains.Local, so only domains already loaded or added to the
                // context get links. If that cache is empty, no links are made.
                foreach (var lDom in context._Domains.Local)
                {
                    // Skips domains that already have a link in this system, compared by _SystemId
                    // through each link's _Domain. That keeps one link per domain per system
                    // across repeated runs.
                    if (!lUnitSystem.Domains.Any(t => t._Domain._SystemId == lDom._SystemId))
                        AddDIUS(lUnitSystem, lDom);
                }
            }
        }

        /// <summary>
        /// Upserts the fixed list of pipe types keyed by _SystemId. Bit is the only type flagged
        /// _ClosesColumn, and Miscellaneous uses the separate id 100000.
        /// </summary>
        private void AddDTTypes(SimulatorContext context)
        {
            var lDTTypes = new PipeType[]
            {
                new PipeType(){ _Name = Resources.Casing               , _SystemId=1000L            },
                new PipeType(){ _Name = Resources.DrillCollar          , _SystemId=2000L            },
                new PipeType(){ _Name = Resources.DrillPipe            , _SystemId=3000L            },
                new PipeType(){ _Name = Resources.HWDP                 , _SystemId=4000L            },
                new PipeType(){ _Name = Resources.MudMotor             , _SystemId=5000L            },
                new PipeType(){ _Name = Resources.MWD                  , _SystemId=6000L            },
                new PipeType(){ _Name = Resources.Riser                , _SystemId=7000L            },
                new PipeType(){ _Name = Resources.Tubing               , _SystemId=8000L            },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.Bit            , _SystemId=9000L            , _ClosesColumn = true},
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.Crossover      , _SystemId=10000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.Jar            , _SystemId=11000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.FloatSub       , _SystemId=12000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.CatcherSub     , _SystemId=13000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.ValveSub       , _SystemId=14000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.NMDC           , _SystemId=15000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.Stabilizer     , _SystemId=16000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.FilterSub      , _SystemId=17000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.DirectionalTool, _SystemId=18000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.CirculationSub , _SystemId=19000L           },
                new PipeType(){ _Name = SimulatorModel.Properties.Resources.Miscellaneous  , _SystemId=100000L          },
            };
            // Each type is matched to any stored row with the same _SystemId before it is written.
            for (int i = 0; i < lDTTypes.Length; i++)
            {
                var lDTType = lDTTypes[i];
                // FirstOrDefault on the DbSet itself queries the stored rows, so lExist is null
                // only when no pipe type with this _SystemId exists yet.
                var lExist = context._pipeTypes.FirstOrDefault(t => t._SystemId == lDTType._SystemId);
                // Each material property keeps the stored value when it is nonzero and otherwise
                // takes the built-in default. For example, a stored type with _Density 8000 and
                // _ThermalConductivity 0 ends up with density 8000, thermal conductivity 25.3, and
                // specific heat either its stored value or 460.
                lDTType.DefaultProps._Density                = ((lExist == null || lExist.DefaultProps._Density == 0) ? 7850 : lExist.DefaultProps._Density);
                lDTType.DefaultProps._SpecificHeatCapacity   = ((lExist == null || lExist.DefaultProps._SpecificHeatCapacity == 0) ? 460 : lExist.DefaultProps._SpecificHeatCapacity);
                lDTType.DefaultProps._ThermalConductivity    = ((lExist == null || lExist.DefaultProps._ThermalConductivity == 0) ? 25.3 : lExist.DefaultProps._ThermalConductivity);
                // AddOrUpdate writes the values of the object passed in over the matching row,
                // including _Name. That is why stored material values are copied into lDTType
                // first: without that step, a rerun would reset them to the defaults.
                context._pipeTypes.AddOrUpdate(t => t._SystemId, lDTType);
            }
        }
    }
}
