/*
 * Describes one piece of surface equipment in a well construction, owned through EFOwnership in
 * the owner's SurfaceEquipment list. Diameter and Length are stored raw and shown through
 * GetMeasured, and Volume is derived from them as a cylinder. Each section carries its own
 * hydraulics results, created empty in the constructor.
 */
using CalcLibrary;
using EFCore;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class SESection : CustomEFObject
    {
        public SESection()
        {
            _WellConstruction = new EFOwnership<WellConstruction, SESection>(this, ownerProperty, t => t.SurfaceEquipment);
            // Hydraulics is created here because it has only a private setter; callers fill it
            // through its Read methods.
            Hydraulics = new ComplexHydraulicsData();
        }

        public EFOwnership<WellConstruction, SESection> _WellConstruction { get; private set; }
        public long? WellConstructionId { get => _WellConstruction.OwnerId; set => _WellConstruction.OwnerId = value; }
        public WellConstruction WellConstruction { get => _WellConstruction.Owner; set => _WellConstruction.Owner = value; }

        [Browsable(false)]
        public SurfaceSection _SectionType { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SectionType")]
        public SurfaceSection SectionType
        {
            get => _SectionType;
            set => SetValue(SectionType, value, (v) => _SectionType = v);
        }

        private static Expression<Func<SESection, WellConstruction>> ownerProperty = t => t.WellConstruction;

        [Browsable(false)]
        public double _Diameter { get; set; }
        [NotMapped]
        public double Diameter
        {
            // This uses MeasureType.Diameter, not the HoleDiameter type that HoleSection uses.
            get => GetMeasured(() => _Diameter, MeasureType.Diameter);
            set => SetMeasured(Diameter, value, (v) => _Diameter = v, MeasureType.Diameter);
        }

        [Browsable(false)]
        public double _Length { get; set; }
        [NotMapped]
        public double Length
        {
            get => GetMeasured(() => _Length, MeasureType.Length);
            set => SetMeasured(Length, value, (v) => _Length = v, MeasureType.Length);
        }

        [Browsable(false)]
        public double _Volume => CalcLibrary.Volume.Cilinder(_Diameter / 1e3, _Length);

        public double Volume => GetMeasured(() => _Volume, MeasureType.Volume);

        public ComplexHydraulicsData Hydraulics { get; private set; }
    }
}
