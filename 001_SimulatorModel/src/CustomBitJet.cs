/*
 * Holds a jet's nozzle size and count as raw backing values, with measured wrappers for display
 * and editing. Flow area is never stored: it is computed on each read as the disk area for _Size
 * times _Quantity. ToString renders the jet as count by measured size.
 */
using System;
using EFCore;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using CalcLibrary;
using CalcLibrary.Math;
using Tools;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "BitJet")]
    public class CustomBitJet : CustomEFObject
    {
        [NotMapped]
        [Browsable(false)]
        public Double _FlowArea
        {
            // Example: _Quantity 0 gives area 0; since nothing is cached, the value always follows
            // the current _Size and _Quantity.
            get { return CalcLibrary.Area.Disk(_Size) * _Quantity; }
        }

        [DisplayNameRes(typeof(Resources), "FlowArea")]
        [NotMapped]
        public Double FlowArea { get { return GetMeasured(() => _FlowArea, 15000); } }

        [Browsable(false)]
        public Double _Size { get; set; }

        [RangeAttribute(0, Double.MaxValue, ErrorMessageResourceName = "ValueMustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Size")]
        public Double Size { get { return GetMeasured(() => _Size, 14000); } set { SetMeasured(Size, value, v => _Size = v, 14000); } }

        [Browsable(false)]
        public Int32 _Quantity { get; set; }

        [DisplayNameRes(typeof(Resources), "Quantity")]
        [RangeAttribute(0, Double.MaxValue, ErrorMessageResourceName = "ValueMustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        [NotMapped]
        public Int32 Quantity { get { return _Quantity; } set { SetValue(Quantity, value, v => _Quantity = v); } }

        public override string ToString()
        {
            // Uses the measured Size; with Quantity 3 the text is "3 x " followed by the formatted
            // size.
            return string.Format("{0} x {1}", Quantity, GetMeasuredAsString(Size, 14000));
        }
    }
}
