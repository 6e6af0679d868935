/*
 * Holds the properties of drilled solids as a complex type, so its values are stored inside the
 * owning entity's row rather than in a table of their own. Each public property wraps a mapped
 * backing field, and setters go through SetValue or SetMeasured; Size and Sphericity pass the same
 * number to both GetMeasured and SetMeasured.
 */
using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using System.ComponentModel;

namespace SimulatorModel
{
    [DisplayNameRes("DrillingSolids", ResType = typeof(Resources))]
    [ComplexType]
    public class Cuttings : CustomEFObject
    {
        [Browsable(false)]
        public double _SpGravity { get; set; }

        [DisplayNameRes("SpecificGravity", ResType = typeof(Resources))]
        [NotMapped]
        [RangeAttributeExt(1, 10, -1, false)]
        public double SpGravity
        {
            get { return _SpGravity; }
            set { SetValue(SpGravity, value, v => _SpGravity = v); }
        }


        [Browsable(false)]
        public double _Size { get; set; }

        [DisplayNameRes("Size", ResType = typeof(Resources))]
        [NotMapped]
        [GreaterThan(0d)] 
        public double Size { get { return GetMeasured(_Size, 7000); } set { SetMeasured(Size, value, v => _Size = v, 7000); } }

        [Browsable(false)]
        public double _Sphericity { get; set; }

        /// <summary>
        /// Shown under the ReposeAngle name and limited to values from 30 to 50.
        /// </summary>
        [DisplayNameRes("ReposeAngle", ResType = typeof(Resources))]
        [NotMapped]
        [RangeAttributeExt(30, 50, 25000, true)]
        public double Sphericity { get { return GetMeasured(_Sphericity, 25000); } set { SetMeasured(Sphericity, value, v => _Sphericity = v, 25000); } }
    }
}
