/*
 * Seeds reference data for a simulator database through Entity Framework migrations: a list of
 * hole diameters, a list of bit diameters, and a set of rock types with thermal and gravity
 * properties and a bitmap picture each. Every seeding method hands its rows to AddOrUpdate keyed
 * on a single column, so running the seed again updates rows whose key already exists and inserts
 * the rest instead of creating duplicates. AddRocks builds the path to an image folder beside the
 * executing assembly and uses GetFileData to load each picture as raw bytes. None of these methods
 * calls SaveChanges, so their additions reach the database only when the caller saves the context.
 */
using System;
using System.Data.Entity.Migrations;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace SimulatorModel.Migrations
{
    public sealed partial class Configuration : DbMigrationsConfiguration<SimulatorContext>
    {
        /// <summary>
        /// Создает исходные данные для размера скважины
        /// </summary>
        /// <param name="context">Контекст БД</param>
        private void AddHoleSizes(SimulatorContext context)
        {
            // Rows are matched on _Diameter alone, by exact equality on a floating-point value, so
            // changing a value here (for example 95.25 to 95.26) inserts a new row and leaves the
            // old one in place. Stored rows whose diameter is absent from this list are neither
            // updated nor deleted. The 34 values are kept in ascending order.
            context.Set<HoleSize>()
                .AddOrUpdate(t => t._Diameter,
                    new HoleSize
                    {
                        _Diameter = 95.25
                    },
                    new HoleSize
                    {
                        _Diameter = 98.552
                    },
                    new HoleSize
                    {
                        _Diameter = 107.95
                    },
                    new HoleSize
                    {
                        _Diameter = 114.3
                    },
                    new HoleSize
                    {
                        _Diameter = 120.65
                    },
                    new HoleSize
                    {
                        _Diameter = 149.098
                    },
                    new HoleSize
                    {
                        _Diameter = 152.4
                    },
                    new HoleSize
                    {
                        _Diameter = 155.575
                    },
                    new HoleSize
                    {
                        _Diameter = 158.75
                    },
                    new HoleSize
                    {
                        _Diameter = 165.1
                    },
                    new HoleSize
                    {
                        _Diameter = 171.45
                    },
                    new HoleSize
                    {
                        _Diameter = 199.898
                    },
                    new HoleSize
                    {
                        _Diameter = 212.852
                    },
                    new HoleSize
                    {
                        _Diameter = 215.9
                    },
                    new HoleSize()
                    {
                        _Diameter = 222.25
                    },
                    new HoleSize
                    {
                        _Diameter = 241.3
                    },
                    new HoleSize
                    {
                        _Diameter = 250.698
                    },
                    new HoleSize
                    {
                        _Diameter = 273.05
                    },
                    new HoleSize
                    {
                        _Diameter = 279.4
                    },
                    new HoleSize
                    {
                        _Diameter = 311.15
                    },
                    new HoleSize
                    {
                        _Diameter = 342.9
                    },
                    new HoleSize
                    {
                        _Diameter = 374.65
                    },
                    new HoleSize
                    {
                        _Diameter = 406.4
                    },
                    new HoleSize
                    {
                        _Diameter = 444.5

                    },
                    new HoleSize
                    {
                        _Diameter = 508.0
                    },
                    new HoleSize
                    {
                        _Diameter = 558.8
                    },
                    new HoleSize
                    {
                        _Diameter = 584.2
                    },
                    new HoleSize
                    {
                        _Diameter = 609.6
                    },
                    new HoleSize
                    {
                        _Diameter = 660.4
                    },
                    new HoleSize
                    {
                        _Diameter = 762
                    },
                    new HoleSize
                    {
                        _Diameter = 812.8
                    },
                    new HoleSize
                    {
                        _Diameter = 863.6
                    },
                    new HoleSize
                    {
                        _Diameter = 914.4
                    },
                    new HoleSize
                    {
                        _Diameter = 1066.8
                    }
                    );
        }

        /// <summary>
        /// Создает исходные данные для долот
        /// </summary>
        /// <param name="context">Контекст БД</param>
        private void AddBitSizes(SimulatorContext context)
        {
            // Same key-on-diameter scheme as the hole sizes, with 35 values. This list differs
            // from the hole list in three places: 155.448 in place of 155.575, 200.152 in place of
            // 199.898, and an extra 209.55. Code that pairs bits with holes by equal diameter will
            // therefore find no partner for those entries.
            context.Set<BitSize>()
                .AddOrUpdate(t => t._Diameter,
                    new BitSize
                    {
                        _Diameter = 95.25
                    },
                    new BitSize
                    {
                        _Diameter = 98.552
                    },
                    new BitSize
                    {
                        _Diameter = 107.95
                    },
                    new BitSize
                    {
                        _Diameter = 114.3
                    },
                    new BitSize
                    {
                        _Diameter = 120.65
                    },
                    new BitSize
                    {
                        _Diameter = 149.098
                    },
                    new BitSize
                    {
                        _Diameter = 152.4
                    },
                    new BitSize
                    {
                        _Diameter = 155.448
                    },
                    new BitSize
                    {
                        _Diameter = 158.75
                    },
                    new BitSize
                    {
                        _Diameter = 165.1
                    },
                    new BitSize
                    {
                        _Diameter = 171.45
                    },
                    new BitSize
                    {
                        _Diameter = 200.152
                    },
                    new BitSize
                    {
                        _Diameter = 209.55
                    },
                    new BitSize
                    {
                        _Diameter = 212.852
                    },
                    new BitSize
                    {
                        _Diameter = 215.9
                    },
                    new BitSize
                    {
                        _Diameter = 222.25
                    },
                    new BitSize
                    {
                        _Diameter = 241.3
                    },
                    new BitSize
                    {
                        _Diameter = 250.698
                    },
                    new BitSize
                    {
                        _Diameter = 273.05
                    },
                    new BitSize
                    {
                        _Diameter = 279.4
                    },
                    new BitSize
                    {
                        _Diameter = 311.15
                    },
                    new BitSize
                    {
                        _Diameter = 342.9
                    },
                    new BitSize
                    {
                        _Diameter = 374.65
                    },
                    new BitSize
                    {
                        _Diameter = 406.4
                    },
                    new BitSize
                    {
                        _Diameter = 444.5

                    },
                    new BitSize
                    {
                        _Diameter = 508
                    },
                    new BitSize
                    {
                        _Diameter = 558.8
                    },
                    new BitSize
                    {
                        _Diameter = 584.2
                    },
                    new BitSize
                    {
                        _Diameter = 609.6
                    },
                    new BitSize
                    {
                        _Diameter = 660.4
                    },
                    new BitSize
                    {
                        _Diameter = 762
                    },
                    new BitSize
                    {
                        _Diameter = 812.8
                    },
                    new BitSize
                    {
                        _Diameter = 863.6
                    },
                    new BitSize
                    {
                        _Diameter = 914.4
                    },
                    new BitSize
                    {
                        _Diameter = 1066.8
                    }
                    );
        }

        /// <summary>
        /// Возвращает байтовый массив данных из файла изображения, по указанному имени файла.
        /// </summary>
        /// <param name="aFile">Полное имя файла</param>
        /// <returns>Байтовый массив данных из файла изображения</returns>
        private byte[] GetFileData(string aFile)
        {
            //Массив байтов и содержит обрабатываемые данные
            using (var stream = new FileStream(aFile, FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized from the stream length, so an empty file yields a
                // zero-length array rather than null. The cast on the next line limits the
                // requested count to the int range.
                var br = new byte[stream.Length];
                // The whole length is requested in a single call starting at offset 0, and the
                // returned count is not used. If the file does not exist, the FileStream
                // constructor throws and the exception propagates to the caller. In AddRocks that
                // stops the method before any rock is added.
                stream.Read(br, 0, (int)stream.Length);

                // Returning from inside the using block still disposes the stream, so the file
                // handle is released while the caller keeps the filled array.
                return br;
            }
        }

        /// <summary>
        /// Создает исходные данные горных пород
        /// </summary>
        /// <param name="context">Контекст БД</param>
        private void AddRocks(SimulatorContext context)
        {
            // CodeBase gives the assembly's original location as a URI string. Unlike Location, it
            // is not the shadow-copied path when shadow copying is in use, so the image folder is
            // looked up where the assembly was deployed.
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            // UriBuilder splits the URI so that only its path part is taken on the next line. For
            // a local file that path begins with a slash before the drive letter and uses forward
            // slashes.
            UriBuilder uri = new UriBuilder(codeBase);
            // The URI path keeps percent-escapes, such as %20 for a space. UnescapeDataString
            // turns them back into the real characters; without it, a folder name containing
            // spaces would not be found on disk.
            string imagePath = Uri.UnescapeDataString(uri.Path);
            // GetDirectoryName accepts the leading slash and forward slashes, giving
            // "C:\Tools\bin" for the example. The images are therefore read from a "Lithology
            // Images" folder next to the assembly, and the file names below must match the files
            // in it. The trailing separator lets each file name be appended directly.
            string dir = Path.Combine(Path.GetDirectoryName(imagePath), "Lithology Images") + Path.DirectorySeparatorChar;

            // Every picture is read from disk while this array is being built, before anything is
            // passed to the context. A single missing or unreadable bitmap among the 18 therefore
            // aborts the whole rock seed, and none of the rocks is added.
            var rocks = new Rock[]
            {
                new Rock
                {
                    // The name comes from the localized resource strings and also serves as the
                    // AddOrUpdate key. If the resource text changes, or seeding runs under a
                    // different resource culture, existing rows no longer match, and a second set
                    // of rocks is inserted instead of updated.
                    _Name = Resources.Anhydrite, 
                    _Picture = GetFileData(dir + "Anhydrite.bmp"), 
                    _SpecificHeatCapacity = 732.69, 
                    _ThermalConductivity = 3.228,
                    _SpecificGravity = 2.98
                },
                new Rock
                {
                    _Name = Resources.ClayStone, 
                    _Picture =GetFileData(dir + "Clay stone.bmp"), 
                    _SpecificHeatCapacity = 749.4372, 
                    _ThermalConductivity = 0.462, 
                    _SpecificGravity = 2.55
                },
                new Rock
                {
                    _Name = Resources.Clay, 
                    _Picture =GetFileData(dir + "Clay.bmp"), 
                    _SpecificHeatCapacity = 919.83996, 
                    _ThermalConductivity = 0.592, 
                    _SpecificGravity = 2.75
                },
                new Rock
                {
                    _Name = Resources.Dolomite, 
                    _Picture = GetFileData(dir + "Dolomite.bmp"), 
                    _SpecificHeatCapacity = 925.2828, 
                    _ThermalConductivity = 2.794, 
                    _SpecificGravity = 2.87
                },
                new Rock
                {
                    _Name = Resources.Granite, 
                    _Picture = GetFileData(dir + "Granite.bmp"), 
                    _SpecificHeatCapacity = 749.4372, 
                    _ThermalConductivity = 1.647, 
                    _SpecificGravity = 2.69
                },
                new Rock
                {
                    _Name = Resources.Gypsum, 
                    _Picture = GetFileData(dir + "Gypsum.bmp"), 
                    _SpecificHeatCapacity = 1088.568,
                    _ThermalConductivity = 0.098, 
                    _SpecificGravity = 2.35
                },
                new Rock
                {
                    _Name = Resources.Limestone, 
                    _Picture = GetFileData(dir + "Limestone.bmp"), 
                    _SpecificHeatCapacity = 866.6676, 
                    _ThermalConductivity = 0.748, 
                    _SpecificGravity = 2.71
                },
                new Rock
                {
                    _Name = Resources.Marble, 
                    _Picture = GetFileData(dir + "Marble.bmp"), 
                    _SpecificHeatCapacity = 879.2280, 
                    _ThermalConductivity = 1.451, 
                    _SpecificGravity = 2.55
                },
                new Rock
                {
                    _Name = Resources.Quartz, 
                    _Picture = GetFileData(dir + "Quartz.bmp"), 
                    _SpecificHeatCapacity = 795.492, 
                    _ThermalConductivity = 0.982, 
                    _SpecificGravity = 2.7
                },
                new Rock
                {
                    _Name = Resources.Salt, 
                    _Picture = GetFileData(dir + "Salt.bmp"), 
                    _SpecificHeatCapacity = 883.4148, 
                    _ThermalConductivity = 4.162, 
                    _SpecificGravity = 2.16
                },
                new Rock
                {
                    _Name = Resources.Sand, 
                    _Picture = GetFileData(dir + "Sand.bmp"), 
                    _SpecificHeatCapacity = 795.492, 
                    _ThermalConductivity = 0.982, 
                    _SpecificGravity = 2.65
                },
                new Rock
                {
                    _Name = Resources.SandstoneShaly, 
                    _Picture = GetFileData(dir + "Sandstone (Shaly).bmp"), 
                    _SpecificHeatCapacity = 1193.238, 
                    _ThermalConductivity = 0.998, 
                    _SpecificGravity = 2.55
                },
                new Rock
                {
                    _Name = Resources.Sandstone, 
                    _Picture = GetFileData(dir + "Sandstone.bmp"), 
                    _SpecificHeatCapacity = 921.096, 
                    _ThermalConductivity = 0.982, 
                    _SpecificGravity = 2.55
                },
                new Rock
                {
                    _Name = Resources.ShaleDolomitic, 
                    _Picture = GetFileData(dir + "Shale (Dolomitic).bmp"), 
                    _SpecificHeatCapacity = 1080.1944, 
                    _ThermalConductivity = 2.121, 
                    _SpecificGravity = 2.61
                },
                new Rock
                {
                    _Name = Resources.ShaleSandy, 
                    _Picture = GetFileData(dir + "Shale (Sandy).bmp"), 
                    _SpecificHeatCapacity = 1193.238, 
                    _ThermalConductivity = 0.998, 
                    _SpecificGravity = 2.61
                },
                new Rock
                {
                    _Name = Resources.ShaleSilty, 
                    _Picture = GetFileData(dir + "Shale (Silty).bmp"), 
                    _SpecificHeatCapacity = 732.69, 
                    _ThermalConductivity = 0.621,
                    _SpecificGravity = 2.61
                },
                new Rock
                {
                    _Name = Resources.Shale, 
                    _Picture = GetFileData(dir + "Shale.bmp"), 
                    _SpecificHeatCapacity = 1637.0388, 
                    _ThermalConductivity = 1.016, 
                    _SpecificGravity = 2.5
                },
                new Rock
                {
                    _Name = Resources.Siltstone, _Picture = GetFileData(dir + "Siltstone.bmp"), 
                    _SpecificHeatCapacity = 782.9316, 
                    _ThermalConductivity = 0.592, 
                    _SpecificGravity = 2.65
                },
            };

            // Because matching is by _Name, each rerun overwrites the stored picture, heat
            // capacity, conductivity and gravity of a rock with the same name using the values
            // above and the current bitmap file. Rocks stored under other names are left
            // untouched.
            context.Set<Rock>()
                .AddOrUpdate(t => t._Name,
                    rocks
                    );
        }
    }
}
