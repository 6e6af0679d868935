/*
 * Persists a bit size whose raw stored diameter must be unique across rows, because of the unique
 * index on _Diameter. Diameter converts that raw number with GetMeasured in the hole-size domain
 * for display, and its setter writes back through SetMeasured. Radius and ToString are built on
 * the same value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public class BitSize : EFCore.CustomEFObject
    {
        [Browsable(false)]
        [Index("IX_BitSize_Diameter", 1, IsUnique = true)]
        public double _Diameter
        {
            get;
            set;
        }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Diameter")]
        public double Diameter
        {
            get
            {
                return GetMeasured(() => _Diameter, SimulatorContext.DomainIds.HoleSize);
            }
            set
            {
                SetMeasured(Diameter, value, v => _Diameter = v, SimulatorContext.DomainIds.HoleSize);
            }
        }

        /// <summary>
        /// Halves the raw diameter before converting it, so a stored 200 gives the converted value
        /// of 100.
        /// </summary>
        [NotMapped]
        public double Radius { get { return GetMeasured(_Diameter / 2, SimulatorContext.DomainIds.HoleSize); } }

        public override string ToString()
        {
            return Diameter.ToString();
        }
    }
}
