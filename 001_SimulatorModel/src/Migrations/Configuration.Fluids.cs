/*
 * Seeds the simulator's fluid catalogue through Entity Framework 6 migration seeding, working
 * through one shared context and leaving every change pending, since nothing here calls
 * SaveChanges. Seven fluid groups are upserted by _SystemId first. Each group variable is then
 * swapped for the instance the context actually tracks, and only after that are the fluids
 * upserted by _Name, pointing at those tracked groups. The four brine fluids carry _SystemId 1000
 * to 4000, and the expansion-factor tables are attached to them only when the database held no
 * such fluid before this run. Last, four fluids looked up by name each get one factor row if none
 * exists.
 */
namespace SimulatorModel.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq;

    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        /// <summary>
        /// Adds or refreshes the fluid seed data on the given context in a fixed order: groups,
        /// then fluids, then factor rows. Group variables must be rebound before the fluids are
        /// built, and the brine fluids must be upserted before the factor tables look them up in
        /// Local. Every write uses AddOrUpdate, and factor rows are skipped when the owner already
        /// has some, so running this again on a seeded database updates rows rather than
        /// duplicating them. The method returns without saving, so the caller must commit the
        /// context.
        /// </summary>
        private void AddFluids(SimulatorContext context)
        {
            // Grupos.

            var lOBDFT = new FluidGroup { Name = Resources.OilBasedDrillingFluidTypes, _SystemId = 2000 };
            // AddOrUpdate matches groups on _SystemId, not on name or declaration order, so lOBDFT
            // (2000) and lWBDFT (1000) can be declared in either order. Changing any of these
            // numbers makes an existing database gain a second group instead of updating the old
            // one, while the old group keeps its fluids.
            var lWBDFT = new FluidGroup { Name = Resources.WaterBasedDrillingFluidTypes, _SystemId = 1000 };
            var lWBs = new FluidGroup { Name = Resources.WaterBases, _SystemId = 3000 };
            var lOBs = new FluidGroup { Name = Resources.OilBases, _SystemId = 4000 };
            var lSpacers = new FluidGroup { Name = Resources.Spacers, _SystemId = 5000 };
            var lCements = new FluidGroup { Name = Resources.Cements, _SystemId = 6000 };
            // The brine group gets 7000. The four brine fluids placed in it below carry their own
            // _SystemId values, 1000 to 4000, which are separate from these group ids even though
            // the numbers overlap.
            var lBrines = new FluidGroup { Name = Resources.DrillingCompletionAndWorkoverBrineProducts, _SystemId = 7000 };

            // Adiciona se não tiver.
            context.Set<FluidGroup>().AddOrUpdate(t => t._SystemId, new[] { lWBDFT, lOBDFT, lWBs, lOBs, lSpacers, lCements, lBrines });

            // These four variables hold Fluid rows, not FluidGroup rows. Each query matches the
            // _SystemId of one brine fluid declared below: 1000 is SodiumChloride, 2000
            // CalciumChloride, 3000 PotassiumChloride and 4000 PotassiumFormat. The queries go to
            // the database and run before the fluids are upserted, so a null here means that brine
            // was not stored before this run. That null is what lets the factor tables further
            // down be added.
            var lWBDFTSystemtGroup = context.Set<Fluid>().FirstOrDefault(t => t._SystemId == 1000);
            var lOBDFTSystemGroup = context.Set<Fluid>().FirstOrDefault(t => t._SystemId == 2000);
            var lWBsSystemGroup = context.Set<Fluid>().FirstOrDefault(t => t._SystemId == 3000);
            // Same database lookup for _SystemId 4000. Its result decides whether the nine-row
            // table is seeded for the PotassiumFormat brine.
            var lOBsSystemGroup = context.Set<Fluid>().FirstOrDefault(t => t._SystemId == 4000);

            // AddOrUpdate on a row already in the database tracks the loaded entity and copies the
            // new values onto it. The object built above stays untracked. Reading each group back
            // from Local by its _SystemId gives the tracked instance, whether it was added or
            // loaded, so the fluids reference the entity the context will save. On an empty
            // database the lookup simply returns the object added above.
            lCements = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lCements._SystemId);
            lOBs = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lOBs._SystemId);
            lWBs = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lWBs._SystemId);
            lOBDFT = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lOBDFT._SystemId);
            lWBDFT = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lWBDFT._SystemId);
            // Each of these Local lookups finds a match, because the AddOrUpdate call above puts
            // all seven groups in the tracker.
            lBrines = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lBrines._SystemId);
            // lSpacers is rebound the same way as the other groups, even though no fluid in the
            // list below uses it.
            lSpacers = context.Set<FluidGroup>().Local.FirstOrDefault(t => t._SystemId == lSpacers._SystemId);

            // Fluidos.

            context.Set<Fluid>().AddOrUpdate(
                t => t._Name,
                //Cimentos.
                new Fluid { _Name = Resources.Cement, FluidGroup = lCements, _SpecificGravity = 3.14, _ThermalConductivity = 0.58, _SpecificHeatCapacity = 1117.8756 },

                //Oleos.
                new Fluid { _Name = Resources.InfluxOil, FluidGroup = lOBs, _SpecificGravity = 0.840, _ThermalConductivity = 0.08, _SpecificHeatCapacity = 1867.3128 },
                new Fluid { _Name = Resources.Diesel, FluidGroup = lOBs, _SpecificGravity = 0.840, _ThermalConductivity = 0.08, _SpecificHeatCapacity = 1867.3128 },
                new Fluid { _Name = Resources.Saraline185V, FluidGroup = lOBs, _SpecificGravity = 0.78, _ThermalConductivity = 0.05777893, _SpecificHeatCapacity = 2170.00001808 },

                // Agua.
                new Fluid { _Name = Resources.DrillWater, FluidGroup = lWBs, _SpecificGravity = 1, _ThermalConductivity = 0.34, _SpecificHeatCapacity = 4195.1736 },
                new Fluid { _Name = Resources.FreshWater, FluidGroup = lWBs, _SpecificGravity = 1, _ThermalConductivity = 0.34, _SpecificHeatCapacity = 4195.1736 },

                // Fluidos de perfuração.
                new Fluid { _Name = Resources.InhibitedSodiumChlorideBrine, FluidGroup = lOBDFT, _SpecificGravity = 1, _ThermalConductivity = 0.34, _SpecificHeatCapacity = 4195.1736 },
                new Fluid { _Name = Resources.FormateMud, FluidGroup = lWBDFT, _SpecificGravity = 1.57 },
                new Fluid { _Name = Resources.KClPolymerMud, FluidGroup = lWBDFT, _SpecificGravity = 1.0 },

                // Brines.
                new Fluid { _Name = Resources.SodiumChloride, FluidGroup = lBrines, _SpecificGravity = 2.16, _SystemId = 1000 },
                new Fluid { _Name = Resources.CalciumChloride, FluidGroup = lBrines, _SpecificGravity = 2.15, _SystemId = 2000 },
                new Fluid { _Name = Resources.PotassiumChloride, FluidGroup = lBrines, _SpecificGravity = 1.99, _SystemId = 3000 },
                new Fluid { _Name = Resources.PotassiumFormat, FluidGroup = lBrines, _SpecificGravity = 1.57, _SystemId = 4000 });

            // This runs only when the database lookup for _SystemId 1000 found nothing, which
            // means the sodium chloride brine was first added in this run. On later runs the
            // lookup returns the stored fluid and the whole table is skipped, so the rows are
            // never re-added.
            if (lWBDFTSystemtGroup == null)
            {
                // The fluid is not saved yet, so it can be found only in Local, where the fluid
                // AddOrUpdate just put it. ExpansionFactors is read on this tracked instance, so
                // the collection must be non-null there.
                lWBDFTSystemtGroup = context.Set<Fluid>().Local.FirstOrDefault(t => t._SystemId == 1000);

                // Brines.
                if (lWBDFTSystemtGroup.ExpansionFactors.Count == 0)
                {
                    // No identifier expression is given, so matching falls back to the entity key.
                    // Each row pairs a specific gravity with nine coefficients, _A through _I.
                    // Note that D and G are written without the underscore. There are 26 rows,
                    // listed in rising specific gravity from 1.006590773 to 1.203115638, all owned
                    // by the _SystemId 1000 brine.
                    context.Set<FluidExpansionFactors>().AddOrUpdate(
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.006590773, _A = 1.003973382, _B = -7.42739E-05, _C = -3.90875E-06, D = 1.14876E-06, _E = 1.04928E-11, _F = 1.29759E-08, G = -3.83833E-11, _H = -3.87165E-13, _I = 1.25658E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.013780707, _A = 1.003647683, _B = -6.84264E-05, _C = 3.89397E-06, D = 1.13752E-06, _E = 1.04809E-11, _F = 1.25147E-08, G = -3.73263E-11, _H = -3.77079E-13, _I = 1.23147E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.020970641, _A = 1.003469398, _B = -6.76958E-05, _C = -3.85188E-06, D = 1.13847E-06, _E = 8.86799E-12, _F = 1.22598E-08, G = -3.70784E-11, _H = -3.65935E-13, _I = 1.21745E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.028160575, _A = 1.003109259, _B = -6.21823E-05, _C = -3.84709E-06, D = 1.12813E-06, _E = 8.95362E-12, _F = 1.18932E-08, G = -3.6274E-11, _H = -3.58811E-13, _I = 1.20132E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.035350509, _A = 1.003613386, _B = -6.81945E-05, _C = -3.92571E-06, D = 1.13851E-06, _E = 1.12873E-11, _F = 1.27043E-08, G = -3.76579E-11, _H = -3.8243E-13, _I = 1.24247E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.043738766, _A = 1.00467001, _B = -6.94911E-05, _C = -3.93462E-06, D = 1.14482E-06, _E = 1.13961E-11, _F = 1.2906E-08, G = -3.83012E-11, _H = -3.88202E-13, _I = 1.26052E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.0509287, _A = 1.003825932, _B = -6.46737E-05, _C = -3.85416E-06, D = 1.13835E-06, _E = 8.87829E-12, _F = 1.22735E-08, G = -3.72393E-11, _H = -3.66755E-13, _I = 1.22161E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.058118634, _A = 1.003661834, _B = -6.42989E-05, _C = -3.88063E-06, D = 1.13679E-06, _E = 9.73301E-12, _F = 1.23258E-08, G = -3.71011E-11, _H = -3.68155E-13, _I = 1.21789E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.065308568, _A = 1.003296198, _B = -6.26715E-05, _C = -3.89336E-06, D = 1.13301E-06, _E = 1.00772E-11, _F = 1.24105E-08, G = -3.71574E-11, _H = -3.70985E-13, _I = 1.22158E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.073696824, _A = 1.00387249, _B = -6.13862E-05, _C = -3.87518E-06, D = 1.1325E-06, _E = 9.66247E-12, _F = 1.22521E-08, G = -3.68181E-11, _H = -3.67484E-13, _I = 1.21158E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.080886759, _A = 1.00369172, _B = -6.19657E-05, _C = -3.91029E-06, D = 1.13426E-06, _E = 1.06761E-11, _F = 1.25248E-08, G = -3.74943E-11, _H = -3.7694E-13, _I = 1.23611E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.089275015, _A = 1.004083032, _B = -6.12119E-05, _C = -3.88228E-06, D = 1.13595E-06, _E = 9.55929E-12, _F = 1.25524E-08, G = -3.7806E-11, _H = -3.75442E-13, _I = 1.24147E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.096464949, _A = 1.00342662, _B = -5.84177E-05, _C = -3.85381E-06, D = 1.13059E-06, _E = 8.66604E-12, _F = 1.20965E-08, G = -3.67784E-11, _H = -3.5995E-13, _I = 1.2057E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.104853206, _A = 1.003830423, _B = -5.62007E-05, _C = -3.8747E-06, D = 1.12782E-06, _E = 9.75102E-12, _F = 1.21345E-08, G = -3.68071E-11, _H = -3.66566E-13, _I = 1.21671E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.11204314, _A = 1.003203149, _B = -5.65348E-05, _C = -3.89307E-06, D = 1.1287E-06, _E = 1.05747E-11, _F = 1.24896E-08, G = -3.74738E-11, _H = -3.7899E-13, _I = 1.23958E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.120431396, _A = 1.003472387, _B = -5.57583E-05, _C = -3.84562E-06, D = 1.12988E-06, _E = 8.55464E-12, _F = 1.21255E-08, G = -3.69558E-11, _H = -3.62393E-13, _I = 1.21349E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.12762133, _A = 1.002827459, _B = -5.57047E-05, _C = -3.87419E-06, D = 1.1292E-06, _E = 9.73408E-12, _F = 1.23262E-08, G = -3.72524E-11, _H = -3.69581E-13, _I = 1.22457E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.136009587, _A = 1.003390369, _B = -5.54965E-05, _C = -3.92469E-06, D = 1.12749E-06, _E = 1.11336E-11, _F = 1.25811E-08, G = -3.74001E-11, _H = -3.78762E-13, _I = 1.23304E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.144397843, _A = 1.003378314, _B = -5.32382E-05, _C = -3.89007E-06, D = 1.126E-06, _E = 1.00486E-11, _F = 1.23613E-08, G = -3.7217E-11, _H = -3.72189E-13, _I = 1.22764E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.152786099, _A = 1.003662271, _B = -5.4975E-05, _C = -3.91211E-06, D = 1.13004E-06, _E = 1.07507E-11, _F = 1.271E-08, G = -3.7761E-11, _H = -3.81878E-13, _I = 1.24154E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.161174356, _A = 1.003463167, _B = -5.11541E-05, _C = -3.86333E-06, D = 1.12489E-06, _E = 9.40144E-12, _F = 1.21919E-08, G = -3.69144E-11, _H = -3.67096E-13, _I = 1.21726E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.169562612, _A = 1.003574707, _B = -5.18753E-05, _C = -3.89908E-06, D = 1.12792E-06, _E = 1.07007E-11, _F = 1.27112E-08, G = -3.80041E-11, _H = -3.85486E-13, _I = 1.25533E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.176752546, _A = 1.002204776, _B = -4.62034E-05, _C = -3.8092E-06, D = 1.11692E-06, _E = 7.51341E-12, _F = 1.16971E-08, G = -3.60958E-11, _H = -3.50238E-13, _I = 1.1904E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.185140803, _A = 1.002685287, _B = -5.0457E-05, _C = -3.90274E-06, D = 1.12577E-06, _E = 1.07942E-11, _F = 1.25632E-08, G = -3.76133E-11, _H = -3.79583E-13, _I = 1.23977E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.194727382, _A = 1.003487408, _B = -4.766E-05, _C = -3.8822E-06, D = 1.1209E-06, _E = 1.01842E-11, _F = 1.23186E-08, G = -3.70508E-11, _H = -3.73836E-13, _I = 1.22692E-15 },
                        new FluidExpansionFactors { Owner = lWBDFTSystemtGroup, _SpecificGravity = 1.203115638, _A = 1.00331454, _B = -4.63236E-05, _C = -3.91085E-06, D = 1.12076E-06, _E = 1.11598E-11, _F = 1.24679E-08, G = -3.74985E-11, _H = -3.79952E-13, _I = 1.24261E-15 });
                }
            }

            // This follows the same pattern as the first table, but for _SystemId 2000. It runs
            // only when that brine was absent from the database before this run.
            if (lOBDFTSystemGroup == null)
            {
                // Looks up the CalciumChloride brine that was just added, found in Local by
                // _SystemId 2000.
                lOBDFTSystemGroup = context.Set<Fluid>().Local.FirstOrDefault(t => t._SystemId == 2000);

                // Brines.
                if (lOBDFTSystemGroup.ExpansionFactors.Count == 0)
                {
                    // There are 40 rows in two rising runs, not one. The first 18 rows go from
                    // 1.211503895 to 1.396045536, and the next 22 go from 1.007789095 to
                    // 1.201917316. Rows are added in the order listed, so any code that needs them
                    // sorted by specific gravity has to sort them itself.
                    context.Set<FluidExpansionFactors>().AddOrUpdate(
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.211503895, _A = 1.00400204, _B = -6.69622E-05, _C = -3.89067E-06, D = 1.10902E-06, _E = 1.02776E-11, _F = 1.23191E-08, G = -3.6842E-11, _H = -3.69091E-13, _I = 1.21393E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.221090473, _A = 1.002921449, _B = -6.21043E-05, _C = -3.82397E-06, D = 1.09969E-06, _E = 8.41522E-12, _F = 1.19061E-08, G = -3.62796E-11, _H = -3.59209E-13, _I = 1.20263E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.231875374, _A = 1.004183324, _B = -6.60181E-05, _C = -3.93917E-06, D = 1.10381E-06, _E = 1.12525E-11, _F = 1.25092E-08, G = -3.70679E-11, _H = -3.73889E-13, _I = 1.22175E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.242660276, _A = 1.004551981, _B = -6.97785E-05, _C = -3.91191E-06, D = 1.11214E-06, _E = 1.02393E-11, _F = 1.278E-08, G = -3.78533E-11, _H = -3.78464E-13, _I = 1.23718E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.252246854, _A = 1.003288329, _B = -6.46973E-05, _C = -3.82183E-06, D = 1.10097E-06, _E = 7.98927E-12, _F = 1.20643E-08, G = -3.65363E-11, _H = -3.61455E-13, _I = 1.206E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.263031756, _A = 1.003904521, _B = -6.66459E-05, _C = -3.90651E-06, D = 1.10403E-06, _E = 1.03251E-11, _F = 1.24624E-08, G = -3.71617E-11, _H = -3.70525E-13, _I = 1.21877E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.273816657, _A = 1.003729202, _B = -6.29412E-05, _C = -3.86527E-06, D = 1.09479E-06, _E = 9.40905E-12, _F = 1.22289E-08, G = -3.66422E-11, _H = -3.68905E-13, _I = 1.21462E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.284601558, _A = 1.003948588, _B = -6.40444E-05, _C = -3.91345E-06, D = 1.0965E-06, _E = 1.10459E-11, _F = 1.24567E-08, G = -3.71318E-11, _H = -3.75162E-13, _I = 1.22791E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.295386459, _A = 1.003968788, _B = -6.56165E-05, _C = -3.88838E-06, D = 1.09836E-06, _E = 1.01097E-11, _F = 1.24367E-08, G = -3.70841E-11, _H = -3.72533E-13, _I = 1.222E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.30617136, _A = 1.00388945, _B = -6.28592E-05, _C = -3.88461E-06, D = 1.09143E-06, _E = 9.81533E-12, _F = 1.21015E-08, G = -3.63636E-11, _H = -3.61765E-13, _I = 1.20058E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.316956261, _A = 1.003686704, _B = -6.34021E-05, _C = -3.88658E-06, D = 1.09106E-06, _E = 1.01091E-11, _F = 1.23499E-08, G = -3.68124E-11, _H = -3.70941E-13, _I = 1.21606E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.327741162, _A = 1.003605094, _B = -6.34249E-05, _C = -3.87384E-06, D = 1.09071E-06, _E = 9.25614E-12, _F = 1.22106E-08, G = -3.67115E-11, _H = -3.63899E-13, _I = 1.20918E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.339724386, _A = 1.004206906, _B = -6.44836E-05, _C = -3.91396E-06, D = 1.09294E-06, _E = 1.0929E-11, _F = 1.267E-08, G = -3.75653E-11, _H = -3.80654E-13, _I = 1.23845E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.350509287, _A = 1.003852031, _B = -6.37473E-05, _C = -6.37473E-05, D = 1.08842E-06, _E = 9.11867E-12, _F = 1.22298E-08, G = -3.66049E-11, _H = -3.6358E-13, _I = 1.20427E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.361294188, _A = 1.003422362, _B = -6.32193E-05, _C = -3.87577E-06, D = 1.0872E-06, _E = 9.59859E-12, _F = 1.2266E-08, G = -3.67956E-11, _H = -3.67898E-13, _I = 1.21635E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.373277412, _A = 1.003569459, _B = -6.07837E-05, _C = -3.84593E-06, D = 1.08192E-06, _E = 8.75153E-12, _F = 1.20019E-08, G = -3.63141E-11, _H = -3.60156E-13, _I = 1.20162E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.385260635, _A = 1.00425433, _B = -6.32903E-05, _C = -3.91183E-06, D = 1.08473E-06, _E = 1.08974E-11, _F = 1.24342E-08, G = -3.68757E-11, _H = -3.74196E-13, _I = 1.22065E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.396045536, _A = 1.003501635, _B = -6.14196E-05, _C = -3.88995E-06, D = 1.07994E-06, _E = 1.03695E-11, _F = 1.22207E-08, G = -3.65378E-11, _H = -3.67852E-13, _I = 1.21E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.007789095, _A = 1.003667559, _B = -6.94771E-05, _C = -3.87306E-06, D = 1.13657E-06, _E = 9.53528E-12, _F = 1.21862E-08, G = -3.67221E-11, _H = -3.64215E-13, _I = 1.2081E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.016177352, _A = 1.003519248, _B = -6.82612E-05, _C = -3.83438E-06, D = 1.1334E-06, _E = 8.27205E-12, _F = 1.18765E-08, G = -3.62514E-11, _H = -3.55921E-13, _I = 1.19663E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.024565608, _A = 1.003567582, _B = -6.90632E-05, _C = -3.88418E-06, D = 1.13201E-06, _E = 9.9791E-12, _F = 1.2227E-08, G = -3.65728E-11, _H = -3.6688E-13, _I = 1.20657E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.034152187, _A = 1.00471227, _B = -7.29331E-05, _C = -3.94973E-06, D = 1.14078E-06, _E = 1.20166E-11, _F = 1.30935E-08, G = -3.84805E-11, _H = -3.93974E-13, _I = 1.26595E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.042540443, _A = 1.004233433, _B = -7.23092E-05, _C = -3.88723E-06, D = 1.13961E-06, _E = 9.882E-12, _F = 1.27207E-08, G = -3.8041E-11, _H = -3.80714E-13, _I = 1.25006E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.0509287, _A = 1.003853351, _B = -7.05108E-05, _C = -3.86617E-06, D = 1.13512E-06, _E = 9.04239E-12, _F = 1.23488E-08, G = -3.72117E-11, _H = -3.66855E-13, _I = 1.21868E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.060515279, _A = 1.004575142, _B = -6.95093E-05, _C = -3.87583E-06, D = 1.13072E-06, _E = 9.48646E-12, _F = 1.22224E-08, G = -3.67495E-11, _H = -3.65126E-13, _I = 1.20965E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.068903535, _A = 1.004016903, _B = -6.98638E-05, _C = -3.86238E-06, D = 1.13145E-06, _E = 9.18549E-12, _F = 1.2375E-08, G = -3.72329E-11, _H = -3.70365E-13, _I = 1.22425E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.077291791, _A = 1.003511969, _B = -6.71318E-05, _C = -3.87326E-06, D = 1.12328E-06, _E = 9.48429E-12, _F = 1.20276E-08, G = -3.63467E-11, _H = -3.59455E-13, _I = 1.19776E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.08687837, _A = 1.003766927, _B = -6.59644E-05, _C = -3.86791E-06, D = 1.12143E-06, _E = 9.80519E-12, _F = 1.22125E-08, G = -3.69219E-11, _H = -3.69985E-13, _I = 1.22407E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.096464949, _A = 1.004399142, _B = -6.82919E-05, _C = -3.87404E-06, D = 1.1245E-06, _E = 9.43584E-12, _F = 1.2224E-08, G = -3.6744E-11, _H = -3.63886E-13, _I = 1.20648E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.104853206, _A = 1.003850782, _B = -6.91099E-05, _C = -3.9054E-06, D = 1.124E-06, _E = 1.04924E-11, _F = 1.2539E-08, G = -3.73023E-11, _H = -3.75391E-13, _I = 1.22822E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.114439784, _A = 1.003623629, _B = -6.37826E-05, _C = -3.83892E-06, D = 1.11354E-06, _E = 8.67003E-12, _F = 1.18351E-08, G = -3.60746E-11, _H = -3.567E-13, _I = 1.19632E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.124026363, _A = 1.003992403, _B = -6.70086E-05, _C = -3.86556E-06, D = 1.11991E-06, _E = 9.42298E-12, _F = 1.22669E-08, G = -3.69183E-11, _H = -3.67609E-13, _I = 1.21574E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.133612942, _A = 1.003952606, _B = -6.43812E-05, _C = -3.86205E-06, D = 1.11566E-06, _E = 9.42323E-12, _F = 1.21735E-08, G = -3.69695E-11, _H = -3.66738E-13, _I = 1.22103E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.143199521, _A = 1.004021833, _B = -6.56707E-05, _C = -3.8241E-06, D = 1.11533E-06, _E = 7.83743E-12, _F = 1.20784E-08, G = -3.66698E-11, _H = -3.60297E-13, _I = 1.20718E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.152786099, _A = 1.004165016, _B = -6.74033E-05, _C = -3.84416E-06, D = 1.11897E-06, _E = 8.5119E-12, _F = 1.22884E-08, G = -3.72439E-11, _H = -3.66621E-13, _I = 1.22376E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.162372678, _A = 1.003997287, _B = -6.36592E-05, _C = -3.84926E-06, D = 1.10773E-06, _E = 8.8445E-12, _F = 1.19645E-08, G = -3.61645E-11, _H = -3.59075E-13, _I = 1.19581E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.171959257, _A = 1.004255524, _B = -6.62293E-05, _C = -3.88175E-06, D = 1.11009E-06, _E = 9.36979E-12, _F = 1.21702E-08, G = -3.6464E-11, _H = -3.62434E-13, _I = 1.20159E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.181545836, _A = 1.003913964, _B = -6.44477E-05, _C = -3.85479E-06, D = 1.10713E-06, _E = 8.35137E-12, _F = 1.1879E-08, G = -3.61425E-11, _H = -3.52116E-13, _I = 1.18884E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.191132415, _A = 1.003323117, _B = -6.30436E-05, _C = -3.83394E-06, D = 1.10373E-06, _E = 8.17484E-12, _F = 1.18858E-08, G = -3.61658E-11, _H = -3.54582E-13, _I = 1.1923E-15 },
                        new FluidExpansionFactors { Owner = lOBDFTSystemGroup, _SpecificGravity = 1.201917316, _A = 1.004288817, _B = -6.55277E-05, _C = -3.87461E-06, D = 1.10658E-06, _E = 9.55538E-12, _F = 1.21858E-08, G = -3.65471E-11, _H = -3.65374E-13, _I = 1.20705E-15 });
                }
            }

            // Same guard for _SystemId 3000. The table is seeded only on the run that first adds
            // this brine.
            if (lWBsSystemGroup == null)
            {
                // Picks up the PotassiumChloride brine from Local, where the fluid upsert placed
                // it under _SystemId 3000.
                lWBsSystemGroup = context.Set<Fluid>().Local.FirstOrDefault(t => t._SystemId == 3000);

                // Brines.
                if (lWBsSystemGroup.ExpansionFactors.Count == 0)
                {
                    // There are 24 rows, again in two rising runs. The first 16 go from
                    // 1.058118634 to 1.163571001, and the last 8 go from 1.006590773 to
                    // 1.052127022. Several gravities here also appear in the _SystemId 1000 table,
                    // but with different coefficients. They do not clash, because each row is tied
                    // to its own Owner.
                    context.Set<FluidExpansionFactors>().AddOrUpdate(
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.058118634, _A = 1.004028647, _B = -7.03668E-05, _C = -3.93269E-06, D = 1.14083E-06, _E = 1.14003E-11, _F = 1.28825E-08, G = -3.824E-11, _H = -3.86048E-13, _I = 1.25515E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.065308568, _A = 1.003901167, _B = -6.40446E-05, _C = -3.85574E-06, D = 1.12782E-06, _E = 8.84323E-12, _F = 1.2058E-08, G = -3.64517E-11, _H = -3.60556E-13, _I = 1.20147E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.07130018, _A = 1.003432206, _B = -6.57238E-05, _C = -3.88089E-06, D = 1.13031E-06, _E = 9.56354E-12, _F = 1.23529E-08, G = -3.70928E-11, _H = -3.68144E-13, _I = 1.21807E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.078490114, _A = 1.003438294, _B = -6.28421E-05, _C = -3.85033E-06, D = 1.1266E-06, _E = 9.16225E-12, _F = 1.20431E-08, G = -3.65896E-11, _H = -3.63097E-13, _I = 1.20894E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.085680048, _A = 1.003814085, _B = -6.30667E-05, _C = -3.86855E-06, D = 1.12661E-06, _E = 9.35369E-12, _F = 1.22081E-08, G = -3.67594E-11, _H = -3.654E-13, _I = 1.20921E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.092869982, _A = 1.004092288, _B = -6.33306E-05, _C = -3.8685E-06, D = 1.12852E-06, _E = 9.44342E-12, _F = 1.22332E-08, G = -3.70183E-11, _H = -3.66424E-13, _I = 1.21833E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.098861594, _A = 1.003218977, _B = -6.10881E-05, _C = -3.85821E-06, D = 1.12141E-06, _E = 9.0967E-12, _F = 1.20108E-08, G = -3.63674E-11, _H = -3.60298E-13, _I = 1.2001E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.106051528, _A = 1.003771523, _B = -6.5953E-05, _C = -3.9137E-06, D = 1.13184E-06, _E = 1.07751E-11, _F = 1.27124E-08, G = -3.78534E-11, _H = -3.81597E-13, _I = 1.24531E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.113241462, _A = 1.00357702, _B = -6.08927E-05, _C = -3.8726E-06, D = 1.12191E-06, _E = 9.4495E-12, _F = 1.22099E-08, G = -3.68536E-11, _H = -3.66166E-13, _I = 1.2152E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.120431396, _A = 1.003603371, _B = -6.07574E-05, _C = -3.87621E-06, D = 1.1221E-06, _E = 9.89169E-12, _F = 1.22929E-08, G = -3.70344E-11, _H = -3.71435E-13, _I = 1.22608E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.12762133, _A = 1.003624647, _B = -6.07662E-05, _C = -3.85555E-06, D = 1.12398E-06, _E = 8.91047E-12, _F = 1.22137E-08, G = -3.71519E-11, _H = -3.65749E-13, _I = 1.22192E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.134811264, _A = 1.003710519, _B = -5.94239E-05, _C = -3.88135E-06, D = 1.12063E-06, _E = 9.85012E-12, _F = 1.20898E-08, G = -3.66374E-11, _H = -3.63043E-13, _I = 1.20757E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.142001198, _A = 1.00384949, _B = -6.15796E-05, _C = -3.90231E-06, D = 1.12332E-06, _E = 1.03254E-11, _F = 1.25226E-08, G = -3.73475E-11, _H = -3.74305E-13, _I = 1.2268E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.149191132, _A = 1.003437127, _B = -5.76045E-05, _C = -3.85681E-06, D = 1.11677E-06, _E = 8.94953E-12, _F = 1.20553E-08, G = -3.66523E-11, _H = -3.60885E-13, _I = 1.208E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.156381067, _A = 1.003985962, _B = -6.28871E-05, _C = -3.94908E-06, D = 1.12573E-06, _E = 1.18386E-11, _F = 1.28447E-08, G = -3.7951E-11, _H = -3.8478E-13, _I = 1.24623E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.163571001, _A = 1.003451893, _B = -6.02048E-05, _C = -3.91453E-06, D = 1.12224E-06, _E = 1.1057E-11, _F = 1.27261E-08, G = -3.78867E-11, _H = -3.83678E-13, _I = 1.24737E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.006590773, _A = 1.004573099, _B = -6.92706E-05, _C = -3.89124E-06, D = 1.13751E-06, _E = 9.84968E-12, _F = 1.2301E-08, G = -3.70242E-11, _H = -3.66376E-13, _I = 1.21542E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.012582385, _A = 1.004249255, _B = -7.11894E-05, _C = -3.89252E-06, D = 1.14198E-06, _E = 1.00262E-11, _F = 1.25428E-08, G = -3.74785E-11, _H = -3.74978E-13, _I = 1.22997E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.018573996, _A = 1.003551621, _B = -6.78375E-05, _C = -3.8567E-06, D = 1.13502E-06, _E = 8.89148E-12, _F = 1.21297E-08, G = -3.67789E-11, _H = -3.61661E-13, _I = 1.20847E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.02576393, _A = 1.004482903, _B = -7.09612E-05, _C = -3.88339E-06, D = 1.14281E-06, _E = 9.73627E-12, _F = 1.25096E-08, G = -3.76221E-11, _H = -3.73872E-13, _I = 1.2353E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.031755542, _A = 1.003863037, _B = -6.70828E-05, _C = -3.90565E-06, D = 1.13323E-06, _E = 1.06169E-11, _F = 1.24086E-08, G = -3.71657E-11, _H = -3.73207E-13, _I = 1.22602E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.038945476, _A = 1.004287933, _B = -6.48608E-05, _C = -3.8512E-06, D = 1.13009E-06, _E = 8.73423E-12, _F = 1.18134E-08, G = -3.60495E-11, _H = -3.52932E-13, _I = 1.18768E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.044937088, _A = 1.003739622, _B = -6.78814E-05, _C = -3.87548E-06, D = 1.13722E-06, _E = 9.95966E-12, _F = 1.25194E-08, G = -3.76757E-11, _H = -3.77816E-13, _I = 1.2422E-15 },
                        new FluidExpansionFactors { Owner = lWBsSystemGroup, _SpecificGravity = 1.052127022, _A = 1.004391518, _B = -6.65084E-05, _C = -3.91835E-06, D = 1.13245E-06, _E = 1.11302E-11, _F = 1.26616E-08, G = -3.77111E-11, _H = -3.82756E-13, _I = 1.2473E-15 });
                }
            }

            // Same guard for _SystemId 4000, the last of the brine fluids that carry a system id.
            if (lOBsSystemGroup == null)
            {
                // Finds the PotassiumFormat brine in Local under _SystemId 4000.
                lOBsSystemGroup = context.Set<Fluid>().Local.FirstOrDefault(t => t._SystemId == 4000);

                // Brines.
                if (lOBsSystemGroup.ExpansionFactors.Count == 0)
                {
                    // There are nine rows, in rising specific gravity from 1.101 to 2.286. Their
                    // coefficients differ in scale from the other three tables: _A is below 1 and
                    // _B is positive in every row. Several rows set _I to exactly 0, so whatever
                    // uses these coefficients must handle a zero highest term.
                    context.Set<FluidExpansionFactors>().AddOrUpdate(
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.101, _A = 0.990621066, _B = 0.000121559, _C = -2.31111E-06, D = 5.66352E-07, _E = 1.667E-11, _F = 1.96762E-09, G = -1.0335E-11, _H = -1.51E-13, _I = 0 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.201, _A = 0.98636027, _B = 0.000158241, _C = -2.88036E-06, D = 4.17133E-07, _E = 5.5138E-11, _F = 1.25067E-08, G = -3.6987E-11, _H = -5.56E-13, _I = 2E-15 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.301, _A = 0.985009274, _B = 0.000335292, _C = -4.59763E-07, D = -1.31115E-07, _E = 1.4818E-11, _F = -1.8256E-08, G = 4.9085E-11, _H = -1.02E-13, _I = 0 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.4, _A = 0.989843345, _B = 0.00026078, _C = -2.34306E-07, D = 9.10232E-08, _E = 1.7361E-11, _F = -1.62016E-08, G = 4.1607E-11, _H = -1.97E-13, _I = 1E-15 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.572, _A = 0.986963742, _B = 0.000202471, _C = -1.64037E-06, D = 1.22748E-07, _E = 9.836E-12, _F = 3.95146E-10, G = -1.596E-12, _H = -3.2E-14, _I = 0 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.58, _A = 0.982815581, _B = 0.000234209, _C = -1.60081E-06, D = 1.85778E-07, _E = 1.4311E-11, _F = 1.31785E-09, G = -8.644E-12, _H = -8.4E-14, _I = 0 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 1.88, _A = 0.987476754, _B = 0.000217682, _C = -9.67055E-07, D = 1.52514E-07, _E = 3.18E-13, _F = -5.26272E-09, G = -5.154E-12, _H = 2.01E-13, _I = 0 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 2.1, _A = 0.977836257, _B = 0.000244533, _C = 7.09375E-07, D = 8.75278E-08, _E = -5.0784E-11, _F = -2.66492E-08, G = 6.1728E-11, _H = 7.82E-13, _I = -2E-15 },
                        new FluidExpansionFactors { Owner = lOBsSystemGroup, _SpecificGravity = 2.286, _A = 0.982324281, _B = 0.000265627, _C = -2.77981E-06, D = 5.18998E-08, _E = 4.2178E-11, _F = 1.78238E-08, G = -4.5019E-11, _H = -4.8E-13, _I = 1E-15 });
                }
            }

            // The remaining factor rows belong to fluids found by name. These queries hit the
            // database, not Local, so a fluid upserted earlier in this run and not yet saved is
            // not found. In that case the variable is null and the block is skipped until a later
            // run, when the fluid is stored.
            var lOil = context.Set<Fluid>().FirstOrDefault(t => t._Name == Resources.InfluxOil);

            // Adds a row only when the fluid exists and no FluidExpansionFactors row in the
            // database has its Id as OwnerId. Because of this check, each of these four fluids
            // gets at most one seeded row, and reruns add nothing.
            if (lOil != null && context.Set<FluidExpansionFactors>().FirstOrDefault(t => t.OwnerId == lOil.Id) == null)
            {
                // This is a single factor set, at specific gravity 0.84, which matches the
                // _SpecificGravity of the InfluxOil fluid. Its coefficients are written in
                // scientific notation with ten significant digits.
                context.Set<FluidExpansionFactors>().AddOrUpdate(
                    new FluidExpansionFactors
                    {
                        Owner = lOil,
                        _SpecificGravity = 0.84,
                        _A = 9.802606391E-01,
                        _B = 7.507855683E-04,
                        _C = -6.033329109E-05,
                        D = 1.202862033E-06,
                        _E = 1.061041021E-08,
                        _F = -2.799647341E-07,
                        G = -1.90721634E-09,
                        _H = 9.063532364E-11,
                        _I = 7.066569376E-13
                    });
            }

            // lOil is reused for each remaining fluid, including FreshWater, so after this point
            // the variable's name says nothing about its contents. Each lookup overwrites it
            // before the same two-part check runs again.
            lOil = context.Set<Fluid>().FirstOrDefault(t => t._Name == Resources.Diesel);
            // The Diesel fluid seeds with the same specific gravity, thermal conductivity and heat
            // capacity as InfluxOil, but it gets its own expansion coefficients. The duplicate
            // check is therefore done per fluid Id, not per gravity.
            if (lOil != null && context.Set<FluidExpansionFactors>().FirstOrDefault(t => t.OwnerId == lOil.Id) == null)
            {
                // This row's gravity of 0.84 matches Diesel's. Its coefficients are smaller than
                // the InfluxOil set above at every order; for example, _C is -3.6673E-06 here
                // against -6.033E-05 there.
                context.Set<FluidExpansionFactors>().AddOrUpdate(
                    new FluidExpansionFactors
                    {
                        Owner = lOil,
                        _SpecificGravity = 0.84,
                        _A = 9.81427669E-01,
                        _B = 3.69734E-04,
                        _C = -3.6673E-06,
                        D = 2.127451784E-07,
                        _E = 1.009525594E-11,
                        _F = -3.13946E-09,
                        G = -1.62349E-12,
                        _H = 3.269218255E-14,
                        _I = -2.58375E-17
                    });
            }

            // This looks up Saraline185V by name, the only oil-based fluid seeded with a specific
            // gravity of 0.78.
            lOil = context.Set<Fluid>().FirstOrDefault(t => t._Name == Resources.Saraline185V);
            // This is the same guard as before: the fluid must exist in the database and have no
            // factor row yet.
            if (lOil != null && context.Set<FluidExpansionFactors>().FirstOrDefault(t => t.OwnerId == lOil.Id) == null)
            {
                // The row's gravity of 0.78 matches the fluid's. _H and _I are set to 0, so only
                // _A through G contribute to this fluid's set.
                context.Set<FluidExpansionFactors>().AddOrUpdate(
                    new FluidExpansionFactors
                    {
                        Owner = lOil,
                        _SpecificGravity = 0.78,
                        _A = 0.997756240831086,
                        _B = 0.000367453282826876,
                        _C = -0.00000797854897576785,
                        D = 0.000000462725239842448,
                        _E = 0.000000000458194184260678,
                        _F = -0.00000000243939347690922,
                        G = -0.0000000000657346293174451,
                        _H = 0,
                        _I = 0
                    });
            }

            // FreshWater is the only water-based fluid that gets its own factor row here.
            // DrillWater, which seeds with identical properties, does not get one.
            lOil = context.Set<Fluid>().FirstOrDefault(t => t._Name == Resources.FreshWater);
            // This is the same existence check, keyed on FreshWater's Id through OwnerId.
            if (lOil != null && context.Set<FluidExpansionFactors>().FirstOrDefault(t => t.OwnerId == lOil.Id) == null)
            {
                // This is one row at specific gravity 1, which matches FreshWater. _A is close to
                // 1 (1.00013654683814), and _H and _I are 0, just as in the Saraline185V row.
                context.Set<FluidExpansionFactors>().AddOrUpdate(
                    new FluidExpansionFactors
                    {
                        Owner = lOil,
                        _SpecificGravity = 1,
                        _A = 1.00013654683814,
                        _B = -0.0000379265026707786,
                        _C = -0.00000366331934644536,
                        D = 0.00000117051764441286,
                        _E = 0.000000000032411942290421,
                        _F = 0.00000001074359600084,
                        G = -0.0000000000464955393328242,
                        _H = 0,
                        _I = 0
                    });
            }
        }
    }
}
