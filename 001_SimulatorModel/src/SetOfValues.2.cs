/*
 * Complex type holding four optional numbers that share one domain id for unit conversion; the id
 * is set only by the constructor and is not stored with the values. Each ValueN getter converts
 * its raw _ValueN field. Its setter goes through SetMeasured when a value is given and the domain
 * id is positive, and otherwise through SetValue. GetValue returns one value by 1-based index, raw
 * or converted.
 */
using EFCore;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [ComplexType]
    public class SetOfValues : CustomEFObject
    {
        /// <summary>
        /// Stays zero with the parameterless constructor, which sends every setter down the plain
        /// SetValue path.
        /// </summary>
        private long domainId;

        public SetOfValues() { }
        public SetOfValues(long domainId)
        {
            this.domainId = domainId;
        }

        #region EFCore

        [Browsable(false)]
        public double? _Value1 { get; set; }
        [NotMapped]
        public double? Value1
        {
            get { return GetMeasured(_Value1, domainId); }
            set 
            {
                // With nothing stored yet, value - 1 is passed as the old value, so it always
                // differs from the new one; e.g. setting 5 on null passes 4 and 5.
                if(value != null && domainId > 0)
                    SetMeasured(_Value1 == null ? value.Value - 1 : _Value1.Value, value.Value, v => _Value1 = v, domainId);
                else
                    SetValue(value, Value1, v => _Value1 = v);
            }
        }

        [Browsable(false)]
        public double? _Value2 { get; set; }
        [NotMapped]
        public double? Value2
        {
            get { return GetMeasured(_Value2, domainId); }
            set
            {
                if (value != null && domainId > 0)
                    SetMeasured(_Value2 == null ? value.Value - 1 : _Value2.Value, value.Value, v => _Value2 = v, domainId);
                else
                    SetValue(value, Value2, v => _Value2 = v);
            }
        }

        [Browsable(false)]
        public double? _Value3 { get; set; }
        [NotMapped]
        public double? Value3
        {
            get { return GetMeasured(_Value3, domainId); }
            set
            {
                if (value != null && domainId > 0)
                    SetMeasured(_Value3 == null ? value.Value - 1 : _Value3.Value, value.Value, v => _Value3 = v, domainId);
                else
                    SetValue(value, Value3, v => _Value3 = v);
            }
        }

        [Browsable(false)]
        public double? _Value4 { get; set; }
        [NotMapped]
        public double? Value4
        {
            get { return GetMeasured(_Value4, domainId); }
            set
            {
                if (value != null && domainId > 0)
                    SetMeasured(_Value4 == null ? value.Value - 1 : _Value4.Value, value.Value, v => _Value4 = v, domainId);
                else
                    SetValue(value, Value4, v => _Value4 = v);
            }
        }
        #endregion

        /// <summary>
        /// Reached from the setters when the value is null or the domain id is not positive, so the
        /// base SetValue branch is the one taken from there.
        /// </summary>
        void SetValue(double? newValue, double? currentValue, Action<double?> setter)
        {
            if(newValue != null && domainId > 0)
                SetMeasured(currentValue != null ? currentValue.Value : newValue.Value - 1, newValue.Value, v => setter(v), domainId);
            else
                base.SetValue(currentValue, newValue, v => setter(v));

        }
        /// <summary>
        /// index runs 1 to 4; other values throw IndexOutOfRangeException. source true returns raw
        /// fields and false converted ones, and all four are evaluated either way.
        /// </summary>
        public double? GetValue(int index, bool source= true)
        {
            return new double?[] { source ? _Value1 : Value1, 
                                   source ? _Value2 : Value2,
                                   source ? _Value3 : Value3, 
                                   source ? _Value4 : Value4 }[index - 1];
        }
    }
}
