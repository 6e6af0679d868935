/*
 * Seeds the simulator database with fixed reference data inside the EF6 migrations Seed hook: a
 * stored UI culture, physical measures, their units with conversion factors, domains tied to a
 * source unit, well and rig lookup lists, and then several helper-built lists. The culture is read
 * or created first and put on the current thread, so every localized resource name that follows
 * comes out in that one language. Units find their measure, and domains find their unit, by
 * localized name in the context's tracked entities, so measures must be added before units and
 * units before domains. The thread's earlier UI culture is put back in a finally block.
 */
namespace SimulatorModel.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using EFCore;

    // https://ef.readthedocs.io/en/latest/miscellaneous/enabling-data-migrations.html

    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        //https://msdn.microsoft.com/en-us/data/jj591621.aspx
        //https://www.codeproject.com/Articles/1054062/Seeding-Your-Entity-Framework-Database

        #region Protected Methods

        protected override void Seed(SimulatorContext context)
        {
            // get the culture from dataBase
            var culture = context._SystemDatas.FirstOrDefault(t => t._Key.Equals("Culture"));
            // FirstOrDefault runs as a database query and yields null when no row has the key
            // "Culture"; that null is the signal to create the row. On any later run the row is
            // found, and its stored value is used unchanged, whatever the machine's own culture
            // is.
            if (culture == null)
            {
                // The new row gets only its key here; its value is chosen just below, and nothing
                // sets an Id, so the database key is left to the store.
                culture = new SystemData { _Key = "Culture" };
                // Count() sends a query to the database. A database that already holds domain rows
                // but has no Culture row is given "en". An empty domain table instead takes the UI
                // culture of the process running the seed, for example "fr-FR", so a first seed
                // follows the machine's language.
                if (context._Domains.Count() > 0)
                { culture._Value = "en"; }
                else
                { culture._Value = CultureInfo.CurrentUICulture.Name; }
                // The row is only added to the context here. It is written together with the rest
                // of the seeded data when the context is saved after Seed returns, so later runs
                // find it.
                context._SystemDatas.Add(culture);
            }

            // The UI culture in effect before the switch is kept, so the finally block can put the
            // thread back exactly as it was, whether seeding succeeds or throws.
            var CurrentCulture = CultureInfo.CurrentUICulture;
            // Resource lookups that follow the thread's UI culture now return names in the stored
            // language. Measures, units, well types and profiles are matched by those localized
            // names, so seeding under the same culture each run keeps the match keys equal. An
            // unknown culture name makes the CultureInfo constructor throw before the try starts,
            // which is harmless because the thread's culture has not been changed yet.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture._Value);

            // Everything that depends on the switched culture runs inside this try, so the finally
            // block restores the culture on every exit path, including an exception thrown by a
            // helper or a query.
            try
            {
                // AddOrUpdate matches each measure by its localized _Name: a stored row with that
                // name is updated, and any other entry is inserted. _SystemId runs from 1 to 23 in
                // list order but is not the match key here. Every unit group below looks its
                // measure up by the same resource name, so a measure renamed here must be renamed
                // in its lookup too.
                context._Measures.AddOrUpdate
                    (t => t._Name,
                     new Measure { _Name = Resources.Length, _SystemId = 1 },
                     new Measure { _Name = Resources.Volume, _SystemId = 2 },
                     new Measure { _Name = Resources.Mass, _SystemId = 3 },
                     new Measure { _Name = Resources.MassGradient, _SystemId = 4 },
                     new Measure { _Name = Resources.Pressure, _SystemId = 5 },
                     new Measure { _Name = Resources.Temperature, _SystemId = 6 },
                     new Measure { _Name = Resources.TemperatureGradient, _SystemId = 7 },
                     new Measure { _Name = Resources.Density, _SystemId = 8 },
                     new Measure { _Name = Resources.Angle, _SystemId = 9 },
                     new Measure { _Name = Resources.Area, _SystemId = 10 },
                     new Measure { _Name = Resources.Velocity, _SystemId = 11 },
                     new Measure { _Name = Resources.FlowRate, _SystemId = 12 },
                     new Measure { _Name = Resources.ForceAndWeight, _SystemId = 13 },
                     new Measure { _Name = Resources.ThermalConductivity, _SystemId = 14 },
                     new Measure { _Name = Resources.HeatCapacity, _SystemId = 15 },
                     new Measure { _Name = Resources.Viscosity, _SystemId = 16 },
                     new Measure { _Name = Resources.VolumeConcentration, _SystemId = 17 },
                     new Measure { _Name = Resources.Part, _SystemId = 18 },
                     new Measure { _Name = Resources.MassFraction, _SystemId = 19 },
                     new Measure { _Name = Resources.PressureGradient, _SystemId = 20 },
                     new Measure { _Name = Resources.Power, _SystemId = 21 },
                     new Measure { _Name = Resources.PowerPerArea, _SystemId = 22 },
                     new Measure { _Name = Properties.Resources.DynamicViscosity, _SystemId = 23 }
                     );

                // Local covers the entities the context is tracking, so this sees the measure
                // AddOrUpdate just added or loaded, with no second query. FirstOrDefault yields
                // null if no tracked measure has this localized name, and the units below would
                // then get no measure.
                var lengthMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Length));
                // Meter is the base, with A=0, B=1, C=1, D=0, the identity pattern that every
                // group's base unit follows. In the other units only B and C vary, and their ratio
                // is the unit's size against the base. Foot gives 3048/10000 = 0.3048, inch
                // 254/10000 = 0.0254, millimeter 1/1000 and centimeter 1/100. One thirty-second
                // inch stores 254/320000 = 0.00079375, which is the inch ratio divided by 32.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                  new UnitOfMeasure
                  {
                      _Name = Resources.Meter,
                      _Symbol = Resources.m,
                      Measure = lengthMeasure,
                      _Base = true,
                      _Factor_A = 0,
                      _Factor_B = 1,
                      _Factor_C = 1,
                      _Factor_D = 0
                  },
                  new UnitOfMeasure
                  {
                      _Name = Resources.Millimeter,
                      _Symbol = Resources.mm,
                      Measure = lengthMeasure,
                      _Base = false,
                      _Factor_A = 0,
                      _Factor_B = 1,
                      _Factor_C = 1000,
                      _Factor_D = 0
                  },
                  new UnitOfMeasure
                  {
                      _Name = Resources.Centimeter,
                      _Symbol = Resources.cm,
                      Measure = lengthMeasure,
                      _Base = false,
                      _Factor_A = 0,
                      _Factor_B = 1,
                      _Factor_C = 100,
                      _Factor_D = 0
                  },
                  new UnitOfMeasure
                  {
                      _Name = Resources.Foot,
                      _Symbol = Resources.ft,
                      Measure = lengthMeasure,
                      _Base = false,
                      _Factor_A = 0,
                      _Factor_B = 3048,
                      _Factor_C = 10000,
                      _Factor_D = 0
                  },
                  new UnitOfMeasure
                  {
                      _Name = Resources.Inch,
                      _Symbol = Resources.in_,
                      Measure = lengthMeasure,
                      _Base = false,
                      _Factor_A = 0,
                      _Factor_B = 254,
                      _Factor_C = 10000,
                      _Factor_D = 0
                  },
                  new UnitOfMeasure
                  {
                      _Name = Resources.OneOf32Inch,
                      _Symbol = Resources.OneOf32in,
                      Measure = lengthMeasure,
                      _Base = false,
                      _Factor_A = 0,
                      _Factor_B = 254,
                      _Factor_C = 320000,
                      _Factor_D = 0
                  }

                  );

                // This lookup by the localized volume name relies on the measure list above
                // already having run; before it, Local would not hold the measure and the lookup
                // would return null.
                var volumeMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Volume));
                // Cubic meter is the base. Liter stores 1/1000, barrel 158987/1000000 = 0.158987
                // and gallon 3785412/1000000000 = 0.003785412. Quart writes its constant the other
                // way up, B=100 over C=105669, which is about 0.000946, so storing B and C apart
                // lets a constant be kept either as a product or as a reciprocal without rounding
                // it into one decimal.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicMeter,
                       _Symbol = Resources.m3,
                       Measure = volumeMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Liter,
                       _Symbol = Resources.l,
                       Measure = volumeMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Barrel,
                       _Symbol = Resources.bbl,// oil barrel
                       Measure = volumeMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 158987,
                       _Factor_C = 1000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Gallon,
                       _Symbol = Resources.gl,
                       Measure = volumeMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 3785412,
                       _Factor_C = 1000000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Quart,
                       _Symbol = Resources.qt,
                       Measure = volumeMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 100,
                       _Factor_C = 105669,
                       _Factor_D = 0
                   }
              );

                // The mass measure is fetched from the tracked set the same way; its name is also
                // used for the later Mass domain, whose source unit is kilogram.
                var massMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Mass));
                // Kilogram is the base. Pound keeps its constant as two integers, 45359237 over
                // 100000000, which is exactly 0.45359237, so no floating rounding enters the
                // stored factor itself.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.Kilogram,
                       _Symbol = Resources.kg,
                       Measure = massMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Pound,
                       _Symbol = Resources.lb,
                       Measure = massMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 45359237,
                       _Factor_C = 100000000,
                       _Factor_D = 0
                   }
                );

                // The mass gradient measure is looked up by name; the pipe weight domain later
                // points at this group's base unit, kilogram per meter.
                var massGradientMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MassGradient));
                // Kilogram per meter is the base. Pound per foot stores 1488163944/1000000000 =
                // 1.488163944, which is the pound ratio 0.45359237 divided by the foot ratio
                // 0.3048, so this entry follows from the mass and length entries above.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilogramPerMeter,
                       _Symbol = Resources.kg_per_m,
                       Measure = massGradientMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundPerFoot,
                       _Symbol = Resources.lb_per_ft,
                       Measure = massGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1488163944,
                       _Factor_C = 1000000000,
                       _Factor_D = 0
                   }
                );

                // The pressure measure serves the Pressure domain and, through kilopascal, also
                // the yield point domain further down.
                var pressureMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Pressure));
                // The base here is kilopascal, not pascal, so the ratios are against kPa. Bar
                // stores 100/1, pascal 1/1000 and megapascal 1000/1. Pound per square inch stores
                // 6894757/1000000 = 6.894757, and the pound-force per 100 square foot entry stores
                // 478803/1000000000 = 0.000478803. A ratio above 1 marks a unit bigger than the
                // base.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.Kilopascal,
                       _Symbol = Resources.kPa,
                       Measure = pressureMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Bar,
                       _Symbol = Resources.bar_abr,
                       Measure = pressureMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 100,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Pascal,
                       _Symbol = Resources.Pa,
                       Measure = pressureMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundForcesPer100SquareFoot,
                       _Symbol = Resources.lb_per_100ft2, // oil
                       Measure = pressureMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 478803,
                       _Factor_C = 1000000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundPerSquareInch,
                       _Symbol = Resources.psi,// oil PSI
                       Measure = pressureMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 6894757,
                       _Factor_C = 1000000,
                       _Factor_D = 0
                   },
                   
                   new UnitOfMeasure
                   {
                       _Name = Resources.MegaPascal,
                       _Symbol = Resources.MPa,
                       Measure = pressureMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The temperature measure is fetched for the three units below, whose names are
                // also used by the Temperature domain.
                var temperatureMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Temperature));
                // Temperature is one of the few groups with a nonzero A. Celsius is the base with
                // the identity pattern. Fahrenheit stores A=-160 with B=5 and C=9, the numbers of
                // (5F - 160)/9, so an input of 212 gives (1060 - 160)/9 = 100. Kelvin keeps B=1,
                // C=1 and puts 273.15 in A, so for that unit the offset rather than the ratio
                // carries the difference.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.CelsiusDegree,
                       _Symbol = Resources.C,
                       Measure = temperatureMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.FahrenheitDegree,
                       _Symbol = Resources.F,
                       Measure = temperatureMeasure,
                       _Base = false,
                       _Factor_A = -160,
                       _Factor_B = 5,
                       _Factor_C = 9,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Kelvin,
                       _Symbol = Resources.K,
                       Measure = temperatureMeasure,
                       _Base = false,
                       _Factor_A = 273.15,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The temperature gradient measure is looked up by name for the three gradient
                // units.
                var temperatureGradientMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.TemperatureGradient));
                // Degrees Celsius per meter is the base. Degrees Fahrenheit per foot stores
                // 182/100 = 1.82. Degrees Fahrenheit per meter stores a decimal B, 55.55556 over
                // 100, which is about 0.5556; unlike most groups this entry keeps a rounded
                // decimal in B rather than an exact integer pair.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.DegCperMeter,
                       _Symbol = Resources.degC_per_m,
                       Measure = temperatureGradientMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.DegFperFoot,
                       _Symbol = Resources.degF_per_ft,
                       Measure = temperatureGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 182,
                       _Factor_C = 100,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.DegFperMeter,
                       _Symbol = Resources.degF_per_m,
                       Measure = temperatureGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 55.55556,
                       _Factor_C = 100,
                       _Factor_D = 0
                   }
               );

                // The density measure is fetched here; the Density domain later points at this
                // group's base, kilogram per cubic meter.
                var densityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Density));
                // Kilogram per cubic meter is the base. Gram per liter stores 1000/1 and milligram
                // per liter 1/1000. Pound per barrel and pound per gallon share B=119826 and
                // differ only in C, 42000 against 1000, so their ratios, about 2.853 and 119.826,
                // differ by exactly the factor 42 that also separates C.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilogramPerCubicMeter,
                       _Symbol = Resources.kg_per_m3, //kg/m3
                       Measure = densityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.GrammPerLiter,
                       _Symbol = Resources.g_per_l,
                       Measure = densityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MilligramPerLiter,
                       _Symbol = Resources.mg_per_l,
                       Measure = densityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundPerBarrel,
                       _Symbol = Resources.ppb,// oil lb/bbl
                       Measure = densityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 119826,
                       _Factor_C = 42000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundPerGallon,
                       _Symbol = Resources.ppg,
                       Measure = densityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 119826,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   }
               );

                // The angle measure is fetched by name for the degree and radian entries.
                var angleMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Angle));
                // Degree is the base with the identity pattern. Radian keeps B=1 and C=10000000
                // and puts its constant 174533 into A rather than into B, so for this unit the
                // offset field, not the B over C ratio, carries the number.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,

                   new UnitOfMeasure
                   {
                       _Name = Resources.Degree,
                       _Symbol = Resources.deg,// deg
                       Measure = angleMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Radian,
                       _Symbol = Resources.rad,
                       Measure = angleMeasure,
                       _Base = false,
                       _Factor_A = 174533,
                       _Factor_B = 1,
                       _Factor_C = 10000000,
                       _Factor_D = 0
                   }
               );

                // The area measure is looked up here; the flow area domain later uses this group's
                // square millimeter entry as its source unit.
                var areaMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Area));
                // Square meter is the base. Square centimeter stores 1/10000 and square millimeter
                // 1/1000000, the squares of the centimeter and millimeter ratios. Square inch
                // stores 64516/100000000 = 0.00064516, which is 0.0254 squared, matching the inch
                // entry in the length group.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.SquareMeter,
                       _Symbol = Resources.m2,// m2
                       Measure = areaMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.SquareCentimeter,
                       _Symbol = Resources.cm2,// cm2
                       Measure = areaMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 10000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.SquareInch,
                       _Symbol = Resources.in2,// in2
                       Measure = areaMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 64516,
                       _Factor_C = 100000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.SquareMillimeter,
                       _Symbol = Resources.mm2,// mm2
                       Measure = areaMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000000,
                       _Factor_D = 0
                   }
               );

                // The velocity measure feeds both the Velocity and jets velocity domains, which
                // both use meter per minute, and the ROP domain, which uses meter per hour.
                var velocityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Velocity));
                // The base is meter per minute, so every ratio is taken against a per-minute rate.
                // Meter per second stores 60/1, meter per hour 1/60 and meter per day 1/1440. Foot
                // per minute stores 3048/10000 = 0.3048 and foot per second 18288/1000 = 18.288,
                // which is 0.3048 times 60. Foot per hour stores 508/100000 = 0.00508, that is
                // 0.3048/60, and foot per day 508/2400000, that is 0.3048/1440.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.MeterPerMinute,
                       _Symbol = Resources.m_per_min,//m/min
                       Measure = velocityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.FootPerDay,
                       _Symbol = Resources.ft_per_d,// ft/d
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 508,
                       _Factor_C = 2400000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.FootPerHour,
                       _Symbol = Resources.ft_per_h,// ft/h
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 508,
                       _Factor_C = 100000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.FootPerMinute,
                       _Symbol = Resources.ft_per_min,// ft/min
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 3048,
                       _Factor_C = 10000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.FootPerSecond,
                       _Symbol = Resources.ft_per_sec,// ft/s
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 18288,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MeterPerDay,
                       _Symbol = Resources.m_per_d,//m/d
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1440,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MeterPerHour,
                       _Symbol = Resources.m_per_h,//m/h
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 60,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MeterPerSecond,
                       _Symbol = Resources.m_per_sec,//m/s
                       Measure = velocityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 60,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The flow rate measure is looked up by name; the FlowRate domain later uses cubic
                // meter per minute from this group.
                var flowRateMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.FlowRate));
                // Cubic meter per minute carries the identity pattern. Barrel per minute stores
                // the barrel ratio 158987/1000000, and barrel per hour the same B over 60000000,
                // the same value divided by 60. Cubic foot per minute stores 2831685/100000000 =
                // 0.02831685. Liter per minute is 1/1000, liter per hour 1/60000 and liter per
                // second 60/1000 = 0.06. Milliliter per 30 minutes stores 30/10000000. Cubic meter
                // per hour also has _Base set true, with ratio 1/60.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicMeterPerMinute,
                       _Symbol = Resources.m3_per_min,//m3/min
                       Measure = flowRateMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BarrelPerHour,
                       _Symbol = Resources.bbl_per_h, // oil
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 158987,
                       _Factor_C = 60000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BarrelPerMinute,
                       _Symbol = Resources.bbl_per_min,
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 158987,
                       _Factor_C = 1000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicFootPerMinute,
                       _Symbol = Resources.ft3_per_min,//ft3/min
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 2831685,
                       _Factor_C = 100000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicMeterPerHour,
                       _Symbol = Resources.m3_per_h,//m3/h
                       Measure = flowRateMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 60,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicMeterPerSecond,
                       _Symbol = Resources.m3_per_sec,//m3/s
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 60,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.GallonPerMinute,
                       _Symbol = Resources.gal_per_m,//gal/m
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 3785412,
                       _Factor_C = 1000000000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.LiterPerHour,
                       _Symbol = Resources.l_per_h,//l/h
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 60000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.LiterPerMinute,
                       _Symbol = Resources.l_per_min,//l/m
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.LitersPerSecond,
                       _Symbol = Resources.LpS,//l/s
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 60,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MilliliterPer30Minits,
                       _Symbol = Resources.ml_per_30min,//ml/30min
                       Measure = flowRateMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 30,
                       _Factor_C = 10000000,
                       _Factor_D = 0
                   }
               );

                // The force and weight measure is fetched here; its domain later picks
                // kilogram-force rather than newton as the source unit.
                var forceAndWeightMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.ForceAndWeight));
                // Newton carries the identity pattern. This group keeps most constants as decimals
                // in B with C=1: dyne 0.00001, kilogram-force 9.80665, kilonewton 1000,
                // millinewton 0.001 and US ton-force 8896.443. Pound-force alone uses an integer
                // pair, 444822/100000 = 4.44822. Millinewton also has _Base set true, while its B
                // of 0.001 differs from the identity pattern.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.Newton,
                       _Symbol = Resources.N,// N
                       Measure = forceAndWeightMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Dynes,
                       _Symbol = Resources.dyne,
                       Measure = forceAndWeightMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 0.00001,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilogramForce,
                       _Symbol = Resources.kgf,// kgf
                       Measure = forceAndWeightMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 9.80665,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KiloNewton,
                       _Symbol = Resources.kN,//kN
                       Measure = forceAndWeightMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Millinewtons,
                       _Symbol = Resources.mN,//mN
                       Measure = forceAndWeightMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 0.001,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PoundForce,
                       _Symbol = Resources.lbf,//lbf
                       Measure = forceAndWeightMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 444822,
                       _Factor_C = 100000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.USTonsForce,
                       _Symbol = Resources.tonfUS,
                       Measure = forceAndWeightMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 8896.443,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The thermal conductivity measure is looked up by name; its domain later uses the
                // watt per meter per degree Celsius entry, not this group's identity unit.
                var thermalConductivityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.ThermalConductivity));
                // Watt per meter kelvin carries the identity pattern. The other ratios are plain
                // decimals over C=1: 1.73074 for watt per meter degree Celsius, 1.16222 for the
                // kilocalorie unit, 418.4 for the calorie unit and 103.8441 for Btu per minute
                // foot degree Fahrenheit. The per-hour Btu unit repeats 1.73074. The two Btu
                // entries reuse their name resource as the symbol, so name and symbol show the
                // same text.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.WattMeterKelvin,
                       _Symbol = Resources.W_per_m_K,// W/(m·K)
                       Measure = thermalConductivityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.WattMeterCelsius,
                       _Symbol = Resources.W_per_m_C,// W/(m·°C)
                       Measure = thermalConductivityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1.73074,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilocaloriesHourMeterDegCelsius,
                       _Symbol = Resources.kcal_per_h_m_degC,// kcal/(h·m·°C)
                       Measure = thermalConductivityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1.16222,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.CaloriesSecondCentimetreDegCelsius,
                       _Symbol = Resources.cal_per_s_cm_degC,// cal/(s·cm·°C)
                       Measure = thermalConductivityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 418.4,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BtusMinFootDegFahrenheit,
                       _Symbol = Resources.BtusMinFootDegFahrenheit,// Btu/(min·ft·°F)
                       Measure = thermalConductivityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 103.8441,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BtusHourFootdegFahrenheit,
                       _Symbol = Resources.BtusHourFootdegFahrenheit,// Btu/(h·ft·°F)
                       Measure = thermalConductivityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1.73074,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The heat capacity measure is looked up by name; its domain later uses joules per
                // kilogram kelvin, which is also this group's base entry.
                var heatCapacityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.HeatCapacity));
                // Here the base, joules per kilogram kelvin with B=1.0, is the fifth entry rather
                // than the first, which matters only for reading; AddOrUpdate does not depend on
                // order. The others are decimals over C=1: 4186.8 for both Btu per pound-mass
                // entries, 4184.0 for the three calorie and kilocalorie entries, 1000 for the
                // three joule-per-gram and kilojoule entries, and 3.6e6, that is 3600000, for
                // kilowatt hours per kilogram degree Celsius.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.BritishThermalUnitsPerPoundMassDegF,
                       _Symbol = Resources.Btu_per_lbm_degF,// Btu/(lbm·°F)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 4186.8,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BritishThermalUnitsPerPoundMassDegR,
                       _Symbol = Resources.Btu_per_lbm_degR,// Btu/(lbm·°R)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 4186.8,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.CaloriesPerGramDegreeKelvin,
                       _Symbol = Resources.cal_per_gK,// cal/(g·K)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 4184.0,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.JoulesPerGramDegreeKelvin,
                       _Symbol = Resources.J_per_g_K,// J/(g·K)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.JuonesPerKilogramDegreeKelvin,
                       _Symbol = Resources.J_per_kg_K,// J/(kg·K)
                       Measure = heatCapacityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1.0,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilocaloriesPerKilogramDegreeCelsius,
                       _Symbol = Resources.kcal_per_kg_degC,// kcal/(kg·°C)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 4184.0,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilocaloriesPerKilogramDegreeKelvin,
                       _Symbol = Resources.kcal_per_kg_K,// kcal/(kg·K)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 4184.0,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilojoulesPerKilogramDegreeCelsius,
                       _Symbol = Resources.kJ_per_kg_C,// kJ/(kg·°C)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilojoulesPerKilogramDegreeKelvin,
                       _Symbol = Resources.kJ_per_kg_K,// kJ/(kg·K)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KilowattHoursPerKilogramDegreeC,
                       _Symbol = Resources.kWh_per_kg_degC,// kW·h/(kg·°C)
                       Measure = heatCapacityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 3.6e6,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The viscosity measure is fetched for centipoise and the pascal-second units; the
                // plastic viscosity domain later uses millipascal second from this group.
                var viscosityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Viscosity));
                // Centipoise is the base. Millipascal second stores the same 1/1 ratio, so both
                // units convert to identical numbers, and pascal second stores 1000/1. The plastic
                // viscosity domain points at millipascal second, so its source unit is numerically
                // equal to the base.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.CentiPoise,
                       _Symbol = Resources.cP, // cP
                       Measure = viscosityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MilliPascalSecond,
                       _Symbol = Resources.mPa_s, // mPa.s
                       Measure = viscosityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PascalSecond,
                       _Symbol = Resources.Pa_s, // Pa.s
                       Measure = viscosityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The volume concentration measure is looked up by name; the solids concentration
                // domain later uses the volume percent entry.
                var volumeConcentrationMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.VolumeConcentration));
                // Cubic meter per cubic meter is the base. Volume percent stores 100/1, gallon per
                // barrel 2381/100000 = 0.02381, and both liter per cubic meter and milliliter per
                // liter store 1/1000, so those two give identical numbers for the same input.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.CubicMeterPerCubicMeter,
                       _Symbol = Resources.m3_per_m3,// (m3/m3)
                       Measure = volumeConcentrationMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.VolumePercents,
                       _Symbol = Resources.VolPer,  // (Vol%)
                       Measure = volumeConcentrationMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 100,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.GallonPerBarrel,
                       _Symbol = Resources.gal_per_bbl, // gal/bbl
                       Measure = volumeConcentrationMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 2381,
                       _Factor_C = 100000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.LiterPerCubicMeter,
                       _Symbol = Resources.l_per_m3, // l/m3
                       Measure = volumeConcentrationMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.MilliliterPerLiter,
                       _Symbol = Resources.ml_per_l, // ml/l
                       Measure = volumeConcentrationMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   }

               );

                // The part measure serves both the percentage ratio and the washout factor
                // domains, which each use this group's percentage entry.
                var partMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Part));
                // Percentage is the base. Decimal fraction stores 100/1, per mille 1/10, basis
                // point 1/100 and per cent mille 1/1000, each against a percent. Increasing factor
                // is the one entry here with an offset: A=-100 with B=100, so a factor of 1.2
                // gives 120 - 100 = 20 by the same pattern as the Fahrenheit entry. Its symbol
                // reuses its name resource.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.Percentage,
                       _Symbol = Resources.perc, // (%)
                       Measure = partMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.DecimalFraction,
                       _Symbol = Resources.frac,
                       Measure = partMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 100,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PerMille,
                       _Symbol = Resources.per_mille_abr, // (‰)
                       Measure = partMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 10,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.BasisPoint,
                       _Symbol = Resources.basis_point_abr, // (bp)
                       Measure = partMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 100,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PerCentMille,
                       _Symbol = Resources.pcm, // (pcm)
                       Measure = partMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   },
                    new UnitOfMeasure
                    {
                        _Name = Resources.IncreasingFactor,
                        _Symbol = Resources.IncreasingFactor,
                        Measure = partMeasure,
                        _Base = false,
                        _Factor_A = -100,
                        _Factor_B = 100,
                        _Factor_C = 1,
                        _Factor_D = 0
                    }
               );

                // The mass fraction measure is fetched for its single unit, which also becomes the
                // MassFraction domain's source unit.
                var massFractionMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MassFraction));
                // This group has only one unit, weight percent, which is the base with the
                // identity pattern, so values in this measure are never scaled.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.PercentageByWeight,
                       _Symbol = Resources.wt_perc, // (Wt%)
                       Measure = massFractionMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // The pressure gradient measure is looked up by name; its domain later uses
                // kilopascal per meter, not the pascal per meter base.
                var pressureGradientMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.PressureGradient));
                // Pascal per meter is the base. Kilopascal per meter stores 1000/1. Psi per foot
                // stores 226206/10 = 22620.6, and psi per meter stores 68947.5888/10 = 6894.75888,
                // which is the psi ratio 6.894757 times 1000, since psi above was expressed
                // against kilopascal while this group's base is pascal.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.PascalPerMeter,
                       _Symbol = Resources.Pa_per_m, // (pa/m)
                       Measure = pressureGradientMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PsiPerFoot,
                       _Symbol = Resources.psi_per_ft, // (psi/ft)
                       Measure = pressureGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 226206,
                       _Factor_C = 10,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KiloPascalPerMeter,
                       _Symbol = Resources.kPa_per_m, // (kpa/m)
                       Measure = pressureGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PsiPerMeter,
                       _Symbol = Resources.psi_per_m, // (psi/m)
                       Measure = pressureGradientMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 68947.5888,
                       _Factor_C = 10,
                       _Factor_D = 0
                   }
               );

                // The power measure is fetched here; the hydraulic power domain later uses watt,
                // this group's base.
                var powerMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Power));
                // Watt carries the identity pattern. Kilowatt stores 1000/1 and horsepower
                // 746043/1000 = 746.043.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.Watt,
                       _Symbol = Resources.W, // (W)
                       Measure = powerMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.KiloWatt,
                       _Symbol = Resources.kW, // (kW)
                       Measure = powerMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.Horsepower,
                       _Symbol = Resources.hp, // (hp)
                       Measure = powerMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 746043,
                       _Factor_C = 1000,
                       _Factor_D = 0
                   }
               );

                // The power per area measure is looked up by name; the hydraulic power per area
                // domain later uses this group's base, watt per square meter.
                var powerPerAreaMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Resources.PowerPerArea));
                // Watt per square meter is the base. Watt per square centimeter stores 10000/1,
                // the reciprocal of the square centimeter area ratio 1/10000. Horsepower per
                // square inch stores 1140310/1 directly in B.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.WattPerSquareMeter,
                       _Symbol = Resources.W_per_m2, // (W_per_m2)
                       Measure = powerPerAreaMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.HorsepowerPerSquareInch,
                       _Symbol = Resources.hp_per_in2, // (hp_per_in2)
                       Measure = powerPerAreaMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 1140310,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.WattPerSquareCentimeter,
                       _Symbol = Resources.W_per_cm2, // (W_per_cm2)
                       Measure = powerPerAreaMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 10000,
                       _Factor_C = 1,
                       _Factor_D = 0
                   }
               );

                // This measure's name comes from Properties.Resources rather than Resources, the
                // same class used when the measure was added at the top of the list, so the two
                // names match. The consistency index domain later uses this group's base unit.
                var DynamicViscosityMeasure = context._Measures.Local.FirstOrDefault(t => t._Name.Equals(Properties.Resources.DynamicViscosity));
                // The base unit is the one whose name and symbol are both
                // LbfSecPowN_Div_100ftPow2. The other entry stores B=10000000 over C=4788026, a
                // ratio of about 2.0885, written as a reciprocal the same way as quart. Both
                // entries reuse their name resource as their symbol.
                context._UnitOfMeasures.AddOrUpdate(t => t._Name,
                   new UnitOfMeasure
                   {
                       _Name = Resources.LbfSecPowN_Div_100ftPow2,
                       _Symbol = Resources.LbfSecPowN_Div_100ftPow2, // (LbfSecPowN_Div_100ftPow2)
                       Measure = DynamicViscosityMeasure,
                       _Base = true,
                       _Factor_A = 0,
                       _Factor_B = 1,
                       _Factor_C = 1,
                       _Factor_D = 0
                   },
                   new UnitOfMeasure
                   {
                       _Name = Resources.PaSecPowN,
                       _Symbol = Resources.PaSecPowN, // Pa sec^n)
                       Measure = DynamicViscosityMeasure,
                       _Base = false,
                       _Factor_A = 0,
                       _Factor_B = 10000000,
                       _Factor_C = 4788026,
                       _Factor_D = 0
                   }
               );

                // Domains are matched by _SystemId, not by name, so a stored domain keeps its
                // identity even if its localized name differs. Each SourceUOM is found by
                // localized unit name among the tracked units, so every unit group above must run
                // first; a name with no tracked unit leaves SourceUOM null. A source unit need not
                // be its measure's base: pipe size uses millimeter and force and weight uses
                // kilogram-force. List order does not matter, as VolumeChange with 34000 sits next
                // to 5000, and 21000 comes before 20000.
                context._Domains.AddOrUpdate(t => t._SystemId,
                       new Domain
                       {
                           _Name = Resources.DepthAndLength,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Meter)),
                           _SystemId = 1000L
                       },
                       new Domain
                       {
                           _Name = Resources.PipeSize,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Millimeter)),
                           _SystemId = 2000L
                       },
                       new Domain
                       {
                           _Name = Resources.PumpStrokeLength,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Millimeter)),
                           _SystemId = 3000L
                       },
                       new Domain
                       {
                           _Name = Resources.LinerSizeAndRodDiameter,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Millimeter)),
                           _SystemId = 4000L
                       },
                       new Domain
                       {
                           _Name = Resources.Volume,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.CubicMeter)),
                           _SystemId = 5000L
                       },
                       new Domain
                       {
                           _Name = Resources.VolumeChange,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.CubicMeter)),
                           _SystemId = 34000L
                       },
                       new Domain
                       {
                           _Name = Resources.PipeWeight,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.KilogramPerMeter)),
                           _SystemId = 6000L
                       },
                       new Domain
                       {
                           _Name = Resources.HoleSize,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Millimeter)),
                           _SystemId = 7000L
                       },
                       new Domain
                       {
                           _Name = Resources.StrokeDisplacement,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Liter)),
                           _SystemId = 8000L
                       },
                       new Domain
                       {
                           _Name = Resources.Pressure,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Kilopascal)),
                           _SystemId = 9000L
                       },
                       new Domain
                       {
                           _Name = Resources.Temperature,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.CelsiusDegree)),
                           _SystemId = 10000L
                       },
                       new Domain
                       {
                           _Name = Resources.TemperatureGradient,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.DegCperMeter)),
                           _SystemId = 11000L
                       },
                       new Domain
                       {
                           _Name = Resources.Density,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.KilogramPerCubicMeter)),
                           _SystemId = 12000L
                       },
                       new Domain
                       {
                           _Name = Resources.Angle,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Degree)),
                           _SystemId = 13000L
                       },
                       new Domain
                       {
                           _Name = Resources.JetSize,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Millimeter)),
                           _SystemId = 14000L
                       },
                       new Domain
                       {
                           _Name = Resources.FlowArea,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.SquareMillimeter)),
                           _SystemId = 15000L
                       },
                       new Domain
                       {
                           _Name = Resources.ROP,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MeterPerHour)),
                           _SystemId = 16000L
                       },
                       new Domain
                       {
                           _Name = Resources.FlowRate,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.CubicMeterPerMinute)),
                           _SystemId = 17000L
                       },
                       new Domain
                       {
                           _Name = Resources.ForceAndWeight,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.KilogramForce)),
                           _SystemId = 18000L
                       },
                       new Domain
                       {
                           _Name = Resources.Velocity,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MeterPerMinute)),
                           _SystemId = 19000L
                       },
                       new Domain
                       {
                           _Name = Resources.ThermalConductivity,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.WattMeterCelsius)),
                           _SystemId = 21000L
                       },
                       new Domain
                       {
                           _Name = Resources.HeatCapacity,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.JuonesPerKilogramDegreeKelvin)),
                           _SystemId = 20000L
                       },
                       new Domain
                       {
                           _Name = Resources.PlasticViscosity,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MilliPascalSecond)),
                           _SystemId = 22000L
                       },

                       new Domain
                       {
                           _Name = Resources.YeildPoint,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Kilopascal)),
                           _SystemId = 23000L
                       },
                       new Domain
                       {
                           _Name = Resources.SolidsConcentration,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.VolumePercents)),
                           _SystemId = 24000L
                       },
                       new Domain
                       {
                           _Name = Resources.PercentageRatio,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Percentage)),
                           _SystemId = 25000L
                       },
                       new Domain
                       {
                           _Name = Resources.MassFraction,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.PercentageByWeight)),
                           _SystemId = 26000L
                       },
                       new Domain
                       {
                           _Name = Resources.PressureGradient,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.KiloPascalPerMeter)),
                           _SystemId = 27000L
                       },
                       new Domain
                       {
                           _Name = Resources.HydraulicPower,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Watt)),
                           _SystemId = 28000L
                       },
                       new Domain
                       {
                           _Name = Resources.JetsVelocity,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.MeterPerMinute)),
                           _SystemId = 29000L
                       },
                       new Domain
                       {
                           _Name = Resources.HydraulicPowerPerArea,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.WattPerSquareMeter)),
                           _SystemId = 30000L
                       },
                       new Domain
                       {
                           _Name = Resources.WashoutFactor,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Percentage)),
                           _SystemId = 31000L
                       },
                       new Domain
                       {
                           _Name = Properties.Resources.ConsistencyIndex,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.LbfSecPowN_Div_100ftPow2)),
                           _SystemId = 32000L
                       },
                       new Domain
                       {
                           _Name = Resources.Mass,
                           SourceUOM = context._UnitOfMeasures.Local.FirstOrDefault(t => t._Name.Equals(Resources.Kilogram)),
                           _SystemId = 33000L
                       }
               );

                // these enums are for all simulators and does not depend on the data model for different companies
                context._WellTypes.AddOrUpdate(t => t._Name,
                    new WellType() { _Name = Resources.Oil },
                    new WellType() { _Name = Resources.Gas },
                    new WellType() { _Name = Resources.OilAndGas },
                    new WellType() { _Name = Resources.WaterInjectionWell },
                    new WellType() { _Name = Resources.WaterWell }
                );

                // Well profiles, like the well types before them, carry only a name, so the
                // localized name is both their content and their match key.
                context._WellProfiles.AddOrUpdate(t => t._Name,
                    new WellProfile() { _Name = Resources.Deviated },
                    new WellProfile() { _Name = Resources.Horizontal },
                    new WellProfile() { _Name = Resources.Multilateral },
                    new WellProfile() { _Name = Resources.Vertical }
                );

                // Well functions follow the same name-keyed pattern. The rig types after them are
                // matched by _SystemId instead and also set a location and the type of the first
                // section.
                context._WellFunctions.AddOrUpdate(t => t._Name,
                    new WellFunction() { _Name = Resources.Appraisal },
                    new WellFunction() { _Name = Resources.Development },
                    new WellFunction() { _Name = Resources.Exploration },
                    new WellFunction() { _Name = Resources.ReEntry },
                    new WellFunction() { _Name = Resources.Wildcat },
                    new WellFunction() { _Name = Resources.Workover }
                );

                //https://petrowiki.org/Rigs_and_rig_equipment
                context._RigTypes.AddOrUpdate(t => t._SystemId,
                    new RigType()
                    {
                        _Name = Resources.DrillShip,
                        _SystemId = 1000,
                        _Location = RigLocation.Offshore,
                        _FirstSection = FirstSectionType.Riser
                    },
                    new RigType() { _Name = Resources.JackUp,
                        _SystemId = 2000,
                        _Location = RigLocation.Offshore,
                        _FirstSection = FirstSectionType.Conductor
                    },
                    new RigType() {
                        _Name = Resources.Land,
                        _SystemId = 3000,
                        _Location = RigLocation.Land,
                        _FirstSection = FirstSectionType.Conductor
                    },
                    new RigType() {
                        _Name = Resources.Platform,
                        _SystemId = 4000,
                        _Location = RigLocation.Offshore,
                        _FirstSection = FirstSectionType.Conductor
                    },
                    new RigType() {
                        _Name = Resources.Semisub,
                        _SystemId = 5000,
                        _Location = RigLocation.Offshore,
                        _FirstSection = FirstSectionType.Riser
                    },
                    new RigType() {
                        _Name = Resources.Submercible,
                        _SystemId = 6000, 
                        _Location = RigLocation.Offshore,
                        _FirstSection = FirstSectionType.Riser
                    }
               );
                
                // Each helper gets the same context and runs inside the try, so the switched UI
                // culture still holds while it builds names, and any exception it throws still
                // reaches the finally block.
                AddDTTypes(context); // called first

                // Connection types are added right after the call marked above as first, using the
                // same context and culture.
                AddConnectionTypes(context);

                // there is a list of outer diameter and inner diameter for casing with omitted connections
                AddPipes(context);

                // this is a list of hole sized for an open hole
                AddHoleSizes(context); 
                
                // Bit sizes are added with the same context after the hole sizes, still under the
                // stored culture.
                AddBitSizes(context);

                // Rocks are added next, again under the stored culture and on the same context.
                AddRocks(context);

                // Fluids are added after rocks on the same context, before the remaining helpers.
                AddFluids(context);
                                
                // This helper also receives the shared context and runs before the unit systems.
                AddSEs(context);

                // Unit systems are added after all unit and domain rows built above are tracked by
                // the context.
                AddUnitSystems(context);

                // Casing kinds are the last helper list, added before the change scan that ends
                // the try.
                AddKindOfCasings(context);

                // DetectChanges scans every tracked entity, so edits made to entities after they
                // were attached, such as by the helpers, are recorded before the migrations
                // pipeline saves the context once Seed returns; Seed itself makes no SaveChanges
                // call.
                context.ChangeTracker.DetectChanges();
            }
            finally
            {
                // The UI culture captured before the switch is put back on every exit from the
                // try, so later code on this thread does not keep the seed's language.
                Thread.CurrentThread.CurrentUICulture = CurrentCulture;
            }
        }


        #endregion
    }
}
