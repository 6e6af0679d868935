/*
 * CustomBitJet describes a group of identical bit nozzles by a stored size and a count, and
 * derives their combined flow area from the two. Size is read and written through the JetSize
 * measured domain. Quantity is a plain integer set through SetValue, and ToString joins both
 * values for display.
 */
using CalcLibrary;
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "BitJet")]
    public class CustomBitJet : CustomEFObject
    {
        public CustomBitJet()
        {
        }

        [NotMapped, Browsable(false)]
        public double _FlowArea
        {
            get
            {
                // The area of one jet of this size is multiplied by the count. For example, 3 jets
                // each of area a give 3a, and a count of 0 gives 0.
                return Area.Disk(_Size) * _Quantity;
            }
        }
        [DisplayNameRes(typeof(Resources), "FlowArea")]
        [NotMapped]
        public double FlowArea
        {
            get
            {
                return GetMeasured(() => _FlowArea, SimulatorContext.DomainIds.FlowArea);
            }
        }

        [Browsable(false)]
        public double _Size { get; set; }
        [DisplayNameRes(typeof(Resources), "Size")]
        [Range(0.0, double.MaxValue, ErrorMessageResourceName = "ValueMustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        [NotMapped]
        public double Size
        {
            get
            {
                return GetMeasured(() => _Size, SimulatorContext.DomainIds.JetSize);
            }
            set
            {
                // The current converted Size is passed along with the new value, and the lambda
                // stores the result in _Size.
                SetMeasured(Size, value, (v) => _Size = v, SimulatorContext.DomainIds.JetSize);
            }
        }

        [Browsable(false)]
        public int _Quantity { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Quantity"), Range(0.0, double.MaxValue, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "ValueMustBeGreaterThanZero")]
        public int Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                SetValue(Quantity, value, (v) => _Quantity = v);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} x {1}", Quantity, GetMeasuredAsString(Size, 14000L));
        }
    }
}
