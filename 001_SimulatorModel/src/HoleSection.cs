/*
 * Models one hole section of a well construction. Depths and diameter are stored raw in underscore
 * properties, and the public Diameter, Top, Bottom, Length and Volume pass them through
 * GetMeasured and SetMeasured with a measure type. The constructor links each section into its
 * owner's HoleSections list through EFOwnership. The IWCDetail members expose the raw values to
 * code that works on generic well details.
 */
using CalcLibrary;
using CalcLibrary.WellDesign;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class HoleSection : CustomEFObject, IWCDetail
    {
        public HoleSection()
        {
            // The static ownerProperty field is initialised before any instance is built, so it is
            // ready here; the lambda names the owner collection the section belongs to.
            _WellConstruction = new EFOwnership<WellConstruction, HoleSection>(this, ownerProperty, t => t.HoleSections);
        }

        [NotMapped] public EFOwnership<WellConstruction, HoleSection> _WellConstruction { get; private set; }
        public long? WellConstructionId { get => _WellConstruction.OwnerId; set => _WellConstruction.OwnerId = value; }
        public WellConstruction WellConstruction { get => _WellConstruction.Owner; set => _WellConstruction.Owner = value; }

        [Browsable(false)]
        public double _Diameter { get; set; }
        [NotMapped]
        public double Diameter
        {
            get => GetMeasured(() => _Diameter, MeasureType.HoleDiameter);
            set => SetMeasured(Diameter, value, (v) => _Diameter = v, MeasureType.HoleDiameter);
        }

        [Browsable(false)]
        public double _Top { get; set; }
        [NotMapped]
        public double Top
        {
            get => GetMeasured(() => _Top, MeasureType.Length);
            set => SetMeasured(Top, value, (v) => _Top = v, MeasureType.Length);
        }

        [Browsable(false)]
        public double _Bottom { get; set; }
        [NotMapped]
        public double Bottom
        {
            get => GetMeasured(() => _Bottom, MeasureType.Length);
            set => SetMeasured(Bottom, value, (v) => _Bottom = v, MeasureType.Length);
        }

        [NotMapped]
        [Browsable(false)]
        public double _Length => _Bottom - _Top;
        public double Length => GetMeasured(_Length, MeasureType.Length);

        [Browsable(false)]
        public double _Volume => CalcLibrary.Volume.Cilinder(_Diameter / 1e3, _Bottom - _Top);

        public double Volume => GetMeasured(() => _Volume, MeasureType.Volume);

        [Browsable(false)]
        public WCDetailType _SectionType { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SectionType")]
        public WCDetailType SectionType
        {
            get => _SectionType;
            set => SetValue(SectionType, value, (v) => _SectionType = v);
        }

        private static Expression<Func<HoleSection, WellConstruction>> ownerProperty = t => t.WellConstruction;

        double IWCDetail.Top => _Top;

        double IWCDetail.Bottom => _Bottom;

        double IWCDetail.ID => _Diameter;

        /// <summary>
        /// A hole section stores no outer diameter, so double.MaxValue is returned in its place.
        /// </summary>
        double IWCDetail.OD => double.MaxValue;

        WCDetailType IWCDetail.DetailType => _SectionType;
    }
}
