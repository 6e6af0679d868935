/*
 * Holds up to four optional values of one property as a complex type inside its owner's table.
 * Each value has a mapped base-unit field and an unmapped property that converts with the domain
 * number given at construction. Setters go through SetMeasured when a value is given and the
 * domain number is positive; otherwise they fall back to the base class's SetValue. GetValue reads
 * the four slots by a one-based index.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;


namespace SimulatorModel
{
    /// <summary>
    /// Класс для хранения множественных базовых значений свойства
    /// </summary>
    [ComplexType]
    public class SetOfValues : CustomEFObject
    {
        /// <summary>
        /// This is zero when the parameterless constructor is used, which makes the setters skip
        /// the SetMeasured path.
        /// </summary>
        long domainId;

        public SetOfValues() { }
        public SetOfValues(long domainId) { this.domainId = domainId; }

        void SetValue(Nullable<Double> newValue, Nullable<Double> currentValue, Action<Nullable<Double>> setter)
        {
            // With nothing stored yet, the old value passed is newValue - 1, so it differs from
            // the new one, e.g. a new 5 gives an old 4.
            if (newValue.HasValue && domainId > 0)
            {
                SetMeasured(currentValue.HasValue ? currentValue.Value : newValue.Value - 1, newValue.Value, v => { setter(v); }, domainId);
                return;
            }

            // A null new value or a domain number of zero or less goes to the base class SetValue
            // instead.
            base.SetValue(currentValue, newValue, v => { setter(v); });
        }

        [Browsable(false)]
        public Nullable<Double> _Value1 { get; set; }
        [NotMapped]
        public Nullable<Double> Value1
        {
            get
            {
                return GetMeasured(_Value1, domainId);
            }
            set
            {
                // Follows the same rule as the private SetValue, written inline; the other cases
                // are handed to it.
                if (value.HasValue && domainId > 0)
                {
                    SetMeasured(_Value1.HasValue ? _Value1.Value : value.Value - 1, value.Value, 
                        v => { _Value1 = v; }, 
                        domainId);
                    return;
                }

              SetValue(value, Value1, v => { _Value1 = v; });
            }
        }

        [Browsable(false)]
        public Nullable<Double> _Value2 { get; set; }
        [NotMapped]
        public Nullable<Double> Value2
        {
            get
            {
                return GetMeasured(_Value2, domainId);
            }
            set
            {
                if (value.HasValue && domainId > 0)
                {
                    SetMeasured(_Value2.HasValue ? _Value2.Value : value.Value - 1, value.Value, v => { _Value2 = v; }, domainId);
                    return;
                }

                SetValue(value, Value2, v => { _Value2 = v; });
            }
        }

        [Browsable(false)]
        public Nullable<Double> _Value3 { get; set; }
        [NotMapped]
        public Nullable<Double> Value3
        {
            get
            {
                return GetMeasured(_Value3, domainId);
            }
            set
            {
                if (value.HasValue && domainId > 0)
                {
                    SetMeasured(_Value3.HasValue ? _Value3.Value : value.Value - 1, value.Value, v => { _Value3 = v; }, domainId);
                    return;
                }

                SetValue(value, Value3, v => { _Value3 = v; });
            }
        }

        [Browsable(false)]
        public Nullable<Double> _Value4 { get; set; }
        [NotMapped]
        public Nullable<Double> Value4
        {
            get
            {
                return GetMeasured(_Value4, domainId);
            }
            set
            {
                if (value.HasValue && domainId > 0)
                {
                    SetMeasured(_Value4.HasValue ? _Value4.Value : value.Value - 1, value.Value, v => { _Value4 = v; }, domainId);
                    return;
                }

                SetValue(value, Value4, v => { _Value4 = v; });
            }
        }

        /// <summary>
        /// Index runs from 1 to 4, and anything else throws IndexOutOfRangeException. With source
        /// true it returns the stored base-unit values, otherwise the converted ones, and every
        /// call reads all four slots.
        /// </summary>
        public Nullable<Double> GetValue(int index, bool source = true)
        {
            Nullable<Double>[] vals = new Nullable<Double>[] { source ? _Value1 : Value1, 
                                                               source ? _Value2 : Value2, 
                                                               source ? _Value3 : Value3, 
                                                               source ? _Value4 : Value4 };
            return vals[index - 1];
        }
    }
}
