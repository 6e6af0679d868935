/*
 * Persists a bit diameter, kept unique across rows by the index on _Diameter, and shows it and a
 * derived radius through GetMeasured and SetMeasured with the BitSize dimension.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel {
    public class BitSize : CustomEFObject {
        [Browsable(false)]
        [Index("IX_BitSize_Diameter", 1, IsUnique = true)]
        public double _Diameter { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(SimulatorModel.Properties.Resources), "Diameter")]
        public double Diameter { get { return GetMeasured(() => _Diameter, (long)Dimensions.BitSize); } set { SetMeasured(Diameter, value, v => _Diameter = v, (long)Dimensions.BitSize); } }

        /// <summary>
        /// Radius halves the raw diameter before measuring it, so 215.9 gives 107.95; it has no
        /// setter.
        /// </summary>
        [NotMapped]
        public double Radius { get { return GetMeasured(_Diameter / 2.0, (long) Dimensions.BitSize); } }

        public override string ToString() {
            return Diameter.ToString();
        }
    }
}
