/*
 * Describes a rock by name, thermal conductivity, specific heat capacity, specific gravity and a
 * picture stored as bytes. Each public property wraps a mapped underscore field. The two thermal
 * values pass through GetMeasured and SetMeasured with a numeric code, while name, picture and
 * specific gravity are stored and returned as given.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

using EFCore;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "Rock")]
    public class Rock : CustomEFObject
    {
        /// <summary>
        /// Unique index: saving two rocks with the same name fails.
        /// </summary>
        [Browsable(false), MaxLength(450), Index("IX_Rock_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set { SetValue(Name, value, v => _Name = v); }
        }

        [Browsable(false)]
        public double _ThermalConductivity { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "ThermalConductivity")]
        public double ThermalConductivity
        {
            // Uses the same code, 21000, as PhysicalProperties.ThermalConductivity, so both are
            // read and written the same way.
            get { return GetMeasured(() => _ThermalConductivity, 21000); }
            set { SetMeasured(ThermalConductivity, value, v => _ThermalConductivity = v, 21000); }
        }

        [Browsable(false)]
        public double _SpecificHeatCapacity { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "SpecificHeatCapacity")]
        public double SpecificHeatCapacity
        {
            get { return GetMeasured(() => _SpecificHeatCapacity, 20000); }
            set { SetMeasured(SpecificHeatCapacity, value, v => _SpecificHeatCapacity = v, 20000); }
        }

        [Browsable(false)]
        public byte[] _Picture { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Symbol")]
        public byte[] Picture
        {
            get { return _Picture; }
            set { SetValue(_Picture, value, v => _Picture = v); }
        }

        [Browsable(false)]
        public double _SpecificGravity { get; set; }
        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "SpecificGravity")]
        public double SpecificGravity
        {
            // No GetMeasured here, unlike the thermal values, so the stored number is returned
            // unchanged.
            get { return _SpecificGravity; }
            set { SetValue(SpecificGravity, value, v => _SpecificGravity = v); }
        }
    }
}
